/*
 * Generates the model source for one table. It emits an enum SPActionsX holding the five action
 * names, then a class ModelX whose body is OriWholeStr followed by the SPReturnType and SPAction
 * properties. FormatEntityStr prepares a single property line and makes DateTime properties
 * nullable.
 */
using System;
using System.Linq;
using System.Text;

namespace MyGenerator.cs
{
    /// <summary>
    /// C#代码实体类
    /// </summary>
    public class ForCSharpEntity : BulidEntityContent
    {
        /// <summary>
        /// 建造实体的内容
        /// </summary>
        /// <returns></returns>
        public override string BulidContent()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("using System;\r\n");
            sb.Append("using Utility;\r\n");
            sb.Append("using System.Web.UI.WebControls;\r\n");
            sb.Append("\r\n");
            sb.Append("namespace Model\r\n");
            sb.Append("{ \r\n");
            sb.Append(' ', 4);
            // These five member names match the @SPAction tests in the procedure that ForSpEntity
            // generates and the SPActionsX values used by ForBLL.
            sb.Append(string.Format("public enum SPActions{0} \r\n", this.TbName));
            sb.Append(' ', 4);
            sb.Append("{\r\n");
            sb.Append(' ', 8);
            sb.Append("Insert,\r\n");
            sb.Append(' ', 8);
            sb.Append("Update,\r\n");
            sb.Append(' ', 8);
            sb.Append("Delete,\r\n");
            sb.Append(' ', 8);
            sb.Append("Select,\r\n");
            sb.Append(' ', 8);
            sb.Append("Unique\r\n");
            sb.Append(' ', 4);
            sb.Append("}\r\n");
            sb.Append("\r\n");
            sb.Append(' ', 4);
            sb.Append(string.Format("public class Model{0} \r\n", this.TbName));
            sb.Append(' ', 4);
            sb.Append("{ \r\n");
            // OriWholeStr is inserted unchanged with no indentation added, so its own spacing
            // fixes the layout of the property block.
            sb.Append(this.OriWholeStr + "\r\n");
            sb.Append(' ', 8);
            sb.Append("/// <summary>\r\n");
            sb.Append(' ', 8);
            sb.Append("/// 存储过程返回值类型\r\n");
            sb.Append(' ', 8);
            sb.Append("/// </summary>\r\n");
            sb.Append(' ', 8);
            // The two trailing properties correspond to the @SPReturnType and @SPAction parameters
            // that ForSpEntity appends to every procedure.
            sb.Append("public SPReturnTypes SPReturnType { get; set; }\r\n\r\n");
            sb.Append(' ', 8);
            sb.Append("/// <summary>\r\n");
            sb.Append(' ', 8);
            sb.Append("/// 存储过程动作\r\n");
            sb.Append(' ', 8);
            sb.Append("/// </summary>\r\n");
            sb.Append(' ', 8);
            sb.Append("public string SPAction {get; set;}\r\n");
            sb.Append(' ', 4);
            sb.Append("}\r\n");
            sb.Append("} \r\n");

            return sb.ToString();
        }

        /// <summary>
        /// 格式化实体类的内容
        /// </summary>
        /// <returns>Formated Content</returns>
        public override string FormatEntityStr()
        {
            // Only the property type "DateTime" becomes "DateTime?", so a column named e.g.
            // "DateTimeAdded" keeps its name. For example, "public DateTime Added { get; set; }"
            // becomes "public DateTime? Added { get; set; }".
            this.EntityStr = this.EntityStr.Replace("public DateTime ", "public DateTime? ");
            // EntityStr is overwritten as well as returned. Calling this twice is harmless,
            // because "public DateTime? " no longer matches the search text.
            StringBuilder sb = new StringBuilder();
            sb.Append(' ', 8);
            sb.Append(this.EntityStr + "\r\n");
            return sb.ToString();
        }
    }
}
