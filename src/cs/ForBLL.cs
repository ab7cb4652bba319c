/*
 * Generates the source of a static business-layer class for one table. BulidContent writes class
 * BllX, with X = TbName, whose four methods pass the model to MainDal.DoDal along with the
 * procedure name TableX and a list of SPActionsX values. The generated code therefore relies on
 * ModelX and SPActionsX from ForCSharpEntity and on procedure TableX from ForSpEntity. OriWholeStr
 * is not used here. FormatEntityStr indents one EntityStr by eight spaces and follows it with a
 * comma and a line break.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MyGenerator.cs
{
    /// <summary>
    /// BLL层用到的代码实体类
    /// </summary>
    public class ForBLL : BulidEntityContent
    {
        /// <summary>
        /// 建造实体的内容
        /// </summary>
        /// <returns></returns>
        public override string BulidContent()
        {
            // Indentation is built with Append(' ', n) in steps of four spaces, and every emitted
            // line ends in \r\n.
            StringBuilder sb = new StringBuilder();
            sb.Append("using System;\r\n");
            sb.Append("using System.Collections.Generic;\r\n");
            sb.Append("using System.Data;\r\n");
            sb.Append("using DAL;\r\n");
            sb.Append("using Model;\r\n\r\n");
            sb.Append("namespace BLL\r\n");
            sb.Append("{\r\n");
            sb.Append(' ', 4);
            // With TbName "User", this emits "public static class BllUser".
            sb.Append(string.Format("public static class Bll{0} \r\n", this.TbName));
            sb.Append(' ', 4);
            sb.Append("{\r\n");
            sb.Append(' ', 8);
            sb.Append("/// <summary> \r\n");
            sb.Append(' ', 8);
            sb.Append("/// Select All Data \r\n");
            sb.Append(' ', 8);
            sb.Append("/// </summary> \r\n");
            sb.Append(' ', 8);
            sb.Append(string.Format("/// <param name=\"obj\">Table{0} Model</param> \r\n", this.TbName));
            sb.Append(' ', 8);
            sb.Append("/// <param name=\"errMsg\">Error Message</param> \r\n");
            sb.Append(' ', 8);
            sb.Append("/// <returns>DataSet</returns> \r\n");
            sb.Append(' ', 8);
            sb.Append(string.Format("public static DataSet Select(Model{0} obj, out string errMsg) \r\n", this.TbName));
            sb.Append(' ', 8);
            sb.Append("{\r\n");
            sb.Append(' ', 12);
            // The braces are passed as {1} and {2} arguments because literal braces in a format
            // string would be read as placeholders. With TbName "User", the emitted line contains
            // "new List<object> { SPActionsUser.Select }".
            sb.Append(string.Format("object returnObj = MainDal.DoDal(obj, \"Table{0}\", new List<object> {1} SPActions{0}.Select {2}, out errMsg); \r\n", this.TbName, '{', '}' ));
            sb.Append(' ', 12);
            // The generated Select returns null whenever DoDal reports a non-empty errMsg;
            // otherwise it casts the result to DataSet.
            sb.Append("if (!string.IsNullOrEmpty(errMsg)) \r\n");
            sb.Append(' ', 12);
            sb.Append("{\r\n");
            sb.Append(' ', 16);
            sb.Append("return null;\r\n");
            sb.Append(' ', 12);
            sb.Append("}\r\n");
            sb.Append(' ', 12);
            sb.Append("return (DataSet)returnObj;\r\n");
            sb.Append(' ', 8);
            sb.Append("}\r\n\r\n");
            sb.Append(' ', 8);
            sb.Append("/// <summary> \r\n");
            sb.Append(' ', 8);
            sb.Append("/// Insert Unique Data \r\n");
            sb.Append(' ', 8);
            sb.Append("/// </summary> \r\n");
            sb.Append(' ', 8);
            sb.Append(string.Format("/// <param name=\"obj\">Table{0} Model</param> \r\n", this.TbName));
            sb.Append(' ', 8);
            sb.Append("/// <param name=\"errMsg\">Error Message</param> \r\n");
            sb.Append(' ', 8);
            sb.Append("/// <returns>int</returns> \r\n");
            sb.Append(' ', 8);
            sb.Append(string.Format("public static int InsertUnique(Model{0} obj, out string errMsg) \r\n", this.TbName));
            sb.Append(' ', 8);
            sb.Append("{\r\n");
            sb.Append(' ', 12);
            // The action list holds Unique before Insert, so DoDal receives both actions in that
            // order for one call.
            sb.Append(string.Format("object returnObj = MainDal.DoDal(obj, \"Table{0}\", new List<object> {1} SPActions{0}.Unique, SPActions{0}.Insert {2}, out errMsg); \r\n", this.TbName, '{', '}'));
            sb.Append(' ', 12);
            sb.Append("if (!string.IsNullOrEmpty(errMsg)) \r\n");
            sb.Append(' ', 12);
            sb.Append("{\r\n");
            sb.Append(' ', 16);
            // The generated InsertUnique signals an error with -1; otherwise it converts DoDal's
            // result with Convert.ToInt32.
            sb.Append("return -1;\r\n");
            sb.Append(' ', 12);
            sb.Append("}\r\n");
            sb.Append(' ', 12);
            sb.Append("return Convert.ToInt32(returnObj);\r\n");
            sb.Append(' ', 8);
            sb.Append("}\r\n\r\n");
            sb.Append(' ', 8);
            sb.Append("/// <summary> \r\n");
            sb.Append(' ', 8);
            sb.Append("/// Update Unique Data \r\n");
            sb.Append(' ', 8);
            sb.Append("/// </summary> \r\n");
            sb.Append(' ', 8);
            sb.Append(string.Format("/// <param name=\"obj\">Table{0} Model</param> \r\n", this.TbName));
            sb.Append(' ', 8);
            sb.Append("/// <param name=\"errMsg\">Error Message</param> \r\n");
            sb.Append(' ', 8);
            // UpdateUnique and Delete return nothing, so callers of the generated code learn of
            // failure only through errMsg.
            sb.Append(string.Format("public static void UpdateUnique(Model{0} obj, out string errMsg) \r\n", this.TbName));
            sb.Append(' ', 8);
            sb.Append("{\r\n");
            sb.Append(' ', 12);
            // Update uses the same Unique-first action list as InsertUnique, but it ignores
            // DoDal's return value.
            sb.Append(string.Format("MainDal.DoDal(obj, \"Table{0}\", new List<object> {1} SPActions{0}.Unique, SPActions{0}.Update {2}, out errMsg); \r\n", this.TbName, '{', '}'));
            sb.Append(' ', 8);
            sb.Append("}\r\n\r\n");
            sb.Append(' ', 8);
            sb.Append("/// <summary> \r\n");
            sb.Append(' ', 8);
            sb.Append("/// Delete Data \r\n");
            sb.Append(' ', 8);
            sb.Append("/// </summary> \r\n");
            sb.Append(' ', 8);
            sb.Append(string.Format("/// <param name=\"obj\">Table{0} Model</param> \r\n", this.TbName));
            sb.Append(' ', 8);
            sb.Append("/// <param name=\"errMsg\">Error Message</param> \r\n");
            sb.Append(' ', 8);
            sb.Append(string.Format("public static void Delete(Model{0} obj, out string errMsg) \r\n", this.TbName));
            sb.Append(' ', 8);
            sb.Append("{\r\n");
            sb.Append(' ', 12);
            // Delete passes a single action, the same shape as Select.
            sb.Append(string.Format("MainDal.DoDal(obj, \"Table{0}\", new List<object> {1} SPActions{0}.Delete {2}, out errMsg); \r\n", this.TbName, '{', '}'));
            sb.Append(' ', 8);
            sb.Append("}\r\n");
            sb.Append(' ', 4);
            sb.Append("}\r\n");
            // The closing braces unwind the class at four spaces and then the namespace at column
            // zero.
            sb.Append("}\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// 格式化实体类的内容
        /// </summary>
        /// <returns>Formated Content</returns>
        public override string FormatEntityStr()
        {
            // For example, EntityStr "Name" yields "        Name, \r\n".
            StringBuilder sb = new StringBuilder();
            sb.Append(' ', 8);
            sb.Append(this.EntityStr + ", \r\n");
            return sb.ToString();
        }
    }
}
