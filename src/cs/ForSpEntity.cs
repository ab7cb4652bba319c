/*
 * Generates a T-SQL script that creates one stored procedure, TableX, in database DbName. Its
 * parameters are OriWholeStr plus two optional varchar parameters, and its body runs one of five
 * SQL blocks from OriSqlWholeStr, chosen by the value of @SPAction.
 */
using System.Linq;
using System.Text;

namespace MyGenerator.cs
{
    /// <summary>
    /// 生成SQL脚本时用到的实体内容
    /// </summary>
    public class ForSpEntity : BulidEntityContent
    {
        /// <summary>
        /// 建造实体的内容
        /// </summary>
        /// <returns></returns>
        public override string BulidContent()
        {
            StringBuilder sb = new StringBuilder();
            // The GO separators split the script into batches, which SQL Server needs because
            // CREATE PROCEDURE must be the first statement in its batch.
            sb.Append(string.Format("USE {0}\r\n", this.DbName));
            sb.Append("GO\r\n");
            sb.Append("SET ANSI_NULLS ON\r\n");
            sb.Append("GO\r\n");
            sb.Append("SET QUOTED_IDENTIFIER ON\r\n");
            sb.Append("GO\r\n");
            // With TbName "User", this emits "CREATE PROCEDURE TableUser", the name the generated
            // BLL code passes to DoDal.
            sb.Append(string.Format("CREATE PROCEDURE Table{0}", this.TbName));
            // The fixed parameters follow OriWholeStr with no separator added, so that text must
            // end in a comma, as each FormatEntityStr line does.
            sb.Append("\r\n" + this.OriWholeStr + "\r\n");
            sb.Append(' ', 8);
            // Both parameters default to null. When @SPAction is null or matches none of the five
            // names, no block runs.
            sb.Append("@SPReturnType varchar(100) = null, \r\n");
            sb.Append(' ', 8);
            sb.Append("@SPAction varchar(100) = null \r\n");
            sb.Append("AS\r\n");
            sb.Append("BEGIN\r\n");
            sb.Append(' ', 4);
            sb.Append("SET NOCOUNT ON;\r\n");
            sb.Append(' ', 4);
            sb.Append("IF @SPAction='Insert'\r\n");
            sb.Append(' ', 8);
            // The twelve spaces fall after BEGIN, before the line break, so each SQL block's
            // indentation comes from its own text.
            sb.Append("BEGIN");
            sb.Append(' ', 12);
            // The indexer throws KeyNotFoundException if OriSqlWholeStr lacks any of the keys
            // Insert, Delete, Update, Select or Unique.
            sb.Append("\r\n" + this.OriSqlWholeStr["Insert"] + "\r\n");
            sb.Append(' ', 8);
            sb.Append("END\r\n");
            sb.Append(' ', 4);
            sb.Append("IF @SPAction='Delete'\r\n");
            sb.Append(' ', 8);
            sb.Append("BEGIN");
            sb.Append(' ', 12);
            sb.Append("\r\n" + this.OriSqlWholeStr["Delete"] + "\r\n");
            sb.Append(' ', 8);
            sb.Append("END\r\n");
            sb.Append(' ', 4);
            sb.Append("IF @SPAction='Update'\r\n");
            sb.Append(' ', 8);
            sb.Append("BEGIN");
            sb.Append(' ', 12);
            sb.Append("\r\n" + this.OriSqlWholeStr["Update"] + "\r\n");
            sb.Append(' ', 8);
            sb.Append("END\r\n");
            sb.Append(' ', 4);
            sb.Append("IF @SPAction='Select'\r\n");
            sb.Append(' ', 8);
            sb.Append("BEGIN");
            sb.Append(' ', 12);
            sb.Append("\r\n" + this.OriSqlWholeStr["Select"] + "\r\n");
            sb.Append(' ', 8);
            sb.Append("END\r\n");
            sb.Append(' ', 4);
            sb.Append("IF @SPAction='Unique'\r\n");
            sb.Append(' ', 8);
            sb.Append("BEGIN");
            sb.Append(' ', 12);
            sb.Append("\r\n" + this.OriSqlWholeStr["Unique"] + "\r\n");
            sb.Append(' ', 8);
            sb.Append("END\r\n");
            sb.Append("END\r\n");
            sb.Append("GO\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// 格式化实体类的内容
        /// </summary>
        /// <returns>Formated Content</returns>
        public override string FormatEntityStr()
        {
            // For example, EntityStr "@Id int" becomes "        @Id int, \r\n".
            StringBuilder sb = new StringBuilder();
            sb.Append(' ', 8);
            sb.Append(this.EntityStr);
            sb.Append(", \r\n");
            return sb.ToString();
        }
    }
}
