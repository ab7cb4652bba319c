/*
 * Passes user-defined content through: BulidContent returns OriWholeStr unchanged.
 */
using System.Linq;
using System.Text;

namespace MyGenerator.cs
{
    /// <summary>
    /// 用户自定义扩展类型
    /// </summary>
    public class ForUserDefine : BulidEntityContent
    {
        /// <summary>
        /// 建造实体的内容
        /// </summary>
        /// <returns></returns>
        public override string BulidContent()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(OriWholeStr);
            return sb.ToString();
        }

        /// <summary>
        /// 格式化实体类的内容
        /// </summary>
        /// <returns>Formated Content</returns>
        public override string FormatEntityStr()
        {
            // The suffix is stored back into EntityStr, so each further call appends another "
            // \r\n".
            EntityStr = EntityStr + " \r\n";
            return EntityStr;
        }
    }
}
