/*
 * Generates an ASP.NET Web Forms page for one table. BulidContent wraps OriWholeStr in a table
 * inside a server form. The Page directive points at code-behind X.aspx.cs and class NameSpace.X.
 * FormatEntityStr turns one EntityStr into a table row: the entity text sits on its own line,
 * followed by an empty cell.
 */
using System.Linq;
using System.Text;

namespace MyGenerator.cs
{
    /// <summary>
    /// 前台代码实体类
    /// </summary>
    public class ForWebFrontEnd : BulidEntityContent
    {
        /// <summary>
        /// 建造实体的内容
        /// </summary>
        /// <returns></returns>
        public override string BulidContent()
        {
            StringBuilder sb = new StringBuilder();
            // With TbName "User" and NameSpace "Shop", this emits CodeBehind="User.aspx.cs"
            // Inherits="Shop.User".
            sb.Append(string.Format("<%@ Page Language=\"C#\" AutoEventWireup=\"true\" CodeBehind=\"{0}.aspx.cs\" Inherits=\"{1}.{0}\" %> \r\n", this.TbName, Program.NameSpace));
            sb.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"> \r\n");
            sb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\"> \r\n");
            sb.Append("<head runat=\"server\"> \r\n");
            sb.Append(' ', 4);
            sb.Append(string.Format("<title>{0}</title> \r\n", Program.NameSpace));
            sb.Append("</head> \r\n");
            sb.Append("<body> \r\n");
            sb.Append(' ', 4);
            sb.Append("<form id=\"form1\" runat=\"server\"> \r\n");
            sb.Append(' ', 4);
            sb.Append("<div> \r\n");
            sb.Append(' ', 8);
            sb.Append("<table> \r\n");
            // OriWholeStr is appended without indentation or a line break, so it must end in \r\n
            // or the closing table tag joins its last line; rows from FormatEntityStr do end that
            // way.
            sb.Append(this.OriWholeStr);
            sb.Append(' ', 8);
            sb.Append("</table> \r\n");
            sb.Append(' ', 4);
            sb.Append("</div> \r\n");
            sb.Append(' ', 4);
            sb.Append("</form> \r\n");
            sb.Append("</body> \r\n");
            sb.Append("</html> \r\n");

            return sb.ToString();
        }

        /// <summary>
        /// 格式化实体类的内容
        /// </summary>
        /// <returns>Formated Content</returns>
        public override string FormatEntityStr()
        {
            // For example, EntityStr "Name" yields a tr at twelve spaces, containing "Name" and
            // then an empty td, each at sixteen spaces.
            StringBuilder sb = new StringBuilder();
            sb.Append(' ', 12);
            sb.Append("<tr> \r\n");
            sb.Append(' ', 16);
            sb.Append(this.EntityStr + " \r\n");
            sb.Append(' ', 16);
            sb.Append("<td></td> \r\n");
            sb.Append(' ', 12);
            sb.Append("</tr> \r\n");

            return sb.ToString();
        }
    }
}
