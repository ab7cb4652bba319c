/*
 * Checks the exact text of CodeBuilder's generators, including indentation and \r\n line ends,
 * using column lists from Tables. Each row string follows the 18-field order that ToTables builds:
 * type, name, length, nullable, key, SQL default, .NET type, column id, identity, computed,
 * precision, scale, description, index name, index sort, two dates and .NET default. The
 * constructor sets the static Program.NameSpace and Program.SelectedDb before every test because
 * the generated text embeds them.
 */
using System.Collections.Generic;
using MyGenerator.cs;
using Xunit;

namespace MyGenerator.Tests
{
    public class GeneratorTests
    {
        /// <summary>
        /// The assertions below show that Id is an int identity primary key, Name is an
        /// nvarchar(50) with unique index UX_User_Name, and Added is a nullable datetime.
        /// </summary>
        private readonly List<ColumnInfo> _user = Tables.User();

        public GeneratorTests()
        {
            Program.NameSpace = "Shop";
            Program.SelectedDb = "ShopDb";
        }

        [Fact]
        public void CSharpEntityHasOnePropertyPerColumn()
        {
            string code = CodeBuilder.BulidCSharpEntity("User", _user);

            Assert.Contains("public class ModelUser", code);
            Assert.Contains("        public int Id { get; set; }\r\n", code);
            Assert.Contains("        public String Name { get; set; }\r\n", code);
            Assert.Contains("        public DateTime? Added { get; set; }\r\n", code);

            // 字段名里含DateTime：只有类型变为可空
            string log = CodeBuilder.BulidCSharpEntity("Log", Tables.Columns(
                "datetime|DateTimeAdded|8|True|False|getdate()|DateTime|1|False|False|23|3||||2026|2026|null"));

            Assert.Contains("        public DateTime? DateTimeAdded { get; set; }\r\n", log);
        }

        [Fact]
        public void StoredProcedureHasAllFiveActions()
        {
            string sql = CodeBuilder.BulidSp("User", _user);

            // USE ShopDb comes from Program.SelectedDb, set in the constructor.
            Assert.StartsWith("USE ShopDb\r\n", sql);
            Assert.Contains("CREATE PROCEDURE TableUser\r\n        @Id int = null, \r\n        @Name nvarchar(50) = null, \r\n" +
                            "        @Added datetime = null, \r\n", sql);
            Assert.Contains("INSERT INTO [User] ([Name], [Added]) VALUES (@Name, @Added);\r\n            SELECT SCOPE_IDENTITY();", sql);
            Assert.Contains("DELETE FROM [User] WHERE [Id] = @Id;", sql);
            Assert.Contains("UPDATE [User] SET [Name] = @Name, [Added] = @Added WHERE [Id] = @Id;", sql);
            Assert.Contains("SELECT [Id], [Name], [Added] FROM [User];", sql);
            // This is otherRow for key Id, followed by the unique index's own condition on Name.
            Assert.Contains("IF EXISTS (SELECT 1 FROM [User] WHERE (@Id IS NULL OR NOT ([Id] = @Id)) AND [Name] = @Name)\r\n" +
                            "                RAISERROR(N'唯一索引 UX_User_Name 的值已存在', 16, 1);", sql);
        }

        [Fact]
        public void StoredProcedureOfATableWithoutKeyOrUniqueIndexStaysValid()
        {
            // Total is computed, so it is left out of INSERT, and neither column is a key or in a
            // unique index.
            List<ColumnInfo> log = Tables.Columns(
                "decimal|Amount|9|False|False|0|decimal|1|False|False|18|2||||2026|2026|0",
                "int|Total|4|True|False|0|int|2|False|True|10|0||||2026|2026|0");

            string sql = CodeBuilder.BulidSp("Log", log);

            Assert.Contains("@Amount decimal(18,2) = null, ", sql);
            Assert.Contains("INSERT INTO [Log] ([Amount]) VALUES (@Amount);", sql);
            Assert.Contains("DELETE FROM [Log] WHERE 1 = 0;", sql);
            Assert.Contains("IF @SPAction='Unique'\r\n        BEGIN            \r\n            RETURN;\r\n        END", sql);

            // 字段全在主键里的关联表：Update没有可设置的字段
            string link = CodeBuilder.BulidSp("ProductTag", Tables.Columns(
                "int|ProductId|4|False|False|0|int|1|True|False|10|0||||2026|2026|0",
                "int|TagId|4|False|False|0|int|2|True|False|10|0||||2026|2026|0"));

            Assert.Contains("IF @SPAction='Update'\r\n        BEGIN            \r\n            RETURN;\r\n        END", link);
            Assert.DoesNotContain("UPDATE", link);
        }

        [Fact]
        public void BllCallsTheTableProcedure()
        {
            string code = CodeBuilder.BulidBll("User");

            Assert.Contains("public static class BllUser", code);
            // Unique is listed before Insert so that the duplicate check runs first in the same
            // transaction.
            Assert.Contains("MainDal.DoDal(obj, \"TableUser\", new List<object> { SPActionsUser.Unique, SPActionsUser.Insert }, out errMsg);", code);
        }

        [Fact]
        public void WebFrontEndHasOneRowPerColumn()
        {
            string page = CodeBuilder.BulidWebFrontEnd("User", _user);

            Assert.Contains("CodeBehind=\"User.aspx.cs\" Inherits=\"Shop.User\"", page);
            Assert.Contains("                <td>Id</td> \r\n", page);
            Assert.Contains("                <td>Added</td> \r\n", page);
        }

        [Fact]
        public void WebBackEndFillsTheModelAndDeletesByIdentity()
        {
            string code = CodeBuilder.BulidWebBackEnd("User", _user);

            Assert.Contains("namespace Shop", code);
            Assert.Contains("                    Name = \"\", \r\n                    Added = null, \r\n", code);
            // This fragment comes from Identitykey Id and IdentityDefaultValue 0, set by
            // BulidWebBackEnd.
            Assert.Contains("                    Id = 0, \r\n                    SPReturnType = SPReturnTypes.Null", code);

            // Insert不给自增主键赋值：主键在最后，前面的字段名以主键名结尾
            string category = CodeBuilder.BulidWebBackEnd("Category", Tables.Columns(
                "int|ParentId|4|False|False|0|int|1|False|False|10|0||||2026|2026|0",
                "int|Id|4|False|True|0|int|2|True|False|10|0||||2026|2026|0"));

            // The expected text keeps ParentId = 0, so leaving out the identity assignment must
            // not touch ParentId = 0, whose end also reads Id = 0.
            Assert.Contains("                {\r\n                    ParentId = 0, \r\n                    SPReturnType = SPReturnTypes.Object",
                            category);
        }

        [Fact]
        public void UserTemplateMergesNamespaceTableAndColumns()
        {
            // ${ClassName} is braced because $ClassNameDto would be read as one name, find no such
            // variable and be copied as written.
            const string template = "namespace $NameSpace\r\n{\r\n    class ${ClassName}Dto\r\n    {\r\n" +
                                    "#foreach($c in $ColumnEntityList)\r\n        public $c.NetTypeName $c.ColumnName;\r\n#end\r\n" +
                                    "    }\r\n}";

            string code = CodeBuilder.BulidUserDefine(template, "Item", Tables.Columns(
                "int|Id|4|False|True|0|int|1|True|False|10|0||||2026|2026|0",
                "nvarchar|Title|20|True|False|''|String|2|False|False|0|0||||2026|2026|\"\""));

            // The newlines right after #foreach(...) and #end are swallowed, so no blank lines
            // appear. Title's type String comes from its row, and the final ' \r\n' is added by
            // the formatting in BulidUserDefine, not by the template.
            Assert.Equal("namespace Shop\r\n{\r\n    class ItemDto\r\n    {\r\n        public int Id;\r\n" +
                         "        public String Title;\r\n    }\r\n} \r\n", code);
        }
    }
}
