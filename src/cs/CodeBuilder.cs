//**************************************************************
// 代码生成器工具 - 生成窗口用到的逻辑
// 功能：读取数据库中所有用户表的字段，生成各个标签页的代码和整个解决方案
//**************************************************************
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using NVelocity;
using NVelocity.App;

namespace MyGenerator.cs
{
    /// <summary>
    /// 生成窗口（Process）的逻辑，不用任何WPF类型
    /// </summary>
    public static class CodeBuilder
    {
        /// <summary>
        /// 一次查出所有用户表的所有字段，按表名和字段顺序排列
        /// </summary>
        public const string ColumnSql = @"SELECT o.name AS TableName,
    CASE WHEN t.is_user_defined = 1 AND t.is_assembly_type = 0 THEN TYPE_NAME(c.system_type_id) ELSE t.name END AS SqlTypeName,
    c.name AS ColumnName,
    CASE WHEN c.max_length = -1 THEN 'max'
         WHEN TYPE_NAME(c.system_type_id) IN ('nchar', 'nvarchar') THEN CAST(c.max_length / 2 AS varchar(10))
         ELSE CAST(c.max_length AS varchar(10)) END AS DefaultLength,
    c.is_nullable AS IsNullAble,
    CAST(CASE WHEN EXISTS (SELECT 1 FROM sys.indexes i
                           JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
                           WHERE i.object_id = c.object_id AND i.is_primary_key = 1 AND ic.column_id = c.column_id)
              THEN 1 ELSE 0 END AS bit) AS IsPrimarykey,
    c.column_id AS ColumnId,
    c.is_identity AS IsIdentity,
    CAST(CASE WHEN c.is_computed = 1 OR c.system_type_id = 189 THEN 1 ELSE 0 END AS bit) AS IsComputed,
    c.precision AS Precision,
    c.scale AS Scale,
    ISNULL(CAST(ep.value AS nvarchar(4000)), '') AS ColumnDesc,
    ISNULL(ux.name, '') AS IndexName,
    ISNULL(ux.sort, '') AS IndexSort,
    CONVERT(varchar(19), o.create_date, 120) AS CreateDate,
    CONVERT(varchar(19), o.modify_date, 120) AS ModifyDate
FROM sys.columns c
JOIN sys.tables o ON o.object_id = c.object_id
JOIN sys.types t ON t.user_type_id = c.user_type_id
LEFT JOIN sys.extended_properties ep
    ON ep.major_id = c.object_id AND ep.minor_id = c.column_id AND ep.class = 1 AND ep.name = 'MS_Description'
OUTER APPLY (SELECT TOP 1 i.name, CASE WHEN ic.is_descending_key = 1 THEN 'DESC' ELSE 'ASC' END AS sort
             FROM sys.indexes i
             JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
             WHERE i.object_id = c.object_id AND i.is_unique = 1 AND i.is_primary_key = 0
               AND ic.is_included_column = 0 AND ic.column_id = c.column_id
             ORDER BY i.index_id) ux
WHERE o.is_ms_shipped = 0
ORDER BY o.name, c.column_id";

        /// <summary>
        /// 读取选择的数据库中所有用户表和它们的字段，出错时返回null并设置errMsg
        /// </summary>
        public static Dictionary<string, List<ColumnInfo>> GetTables(out string errMsg)
        {
            // Returns null when SqlUtility gives back no table, with errMsg as SqlUtility set it;
            // otherwise the rows are grouped into one column list per table.
            DataTable dt = SqlUtility.GetDataTableBySqlStr(Program.Connstr, ColumnSql, out errMsg);
            return dt == null ? null : ToTables(dt);
        }

        /// <summary>
        /// 把查询结果按表名分组，每一行按ChangeModelTypes的18个字段组成ColumnInfo
        /// </summary>
        public static Dictionary<string, List<ColumnInfo>> ToTables(DataTable dt)
        {
            // ColumnSql sorts rows by table name and column_id, so each list keeps the database
            // column order and each table key is added at its first row.
            Dictionary<string, List<ColumnInfo>> tables = new Dictionary<string, List<ColumnInfo>>();
            foreach (DataRow dr in dt.Rows)
            {
                // The SQL type name picks the SQL default value, .NET type name and .NET default
                // value, which the query itself does not return.
                ColumnInfo type = Program.GetColumnInfo(dr["SqlTypeName"].ToString());
                // The 18 values must stay in exactly this order because Program.ChangeModelTypes
                // reads them back by position from the '|'-joined string; bit columns appear as
                // True or False.
                string p = string.Join("|", dr["SqlTypeName"], dr["ColumnName"], dr["DefaultLength"],
                                       dr["IsNullAble"], dr["IsPrimarykey"], type.SQLDefaultValue, type.NetTypeName,
                                       dr["ColumnId"], dr["IsIdentity"], dr["IsComputed"], dr["Precision"],
                                       dr["Scale"], dr["ColumnDesc"], dr["IndexName"], dr["IndexSort"],
                                       dr["CreateDate"], dr["ModifyDate"], type.NetDefaultValue);
                string tbName = dr["TableName"].ToString();
                if (!tables.ContainsKey(tbName))
                {
                    tables.Add(tbName, new List<ColumnInfo>());
                }
                tables[tbName].Add(Program.ChangeModelTypes(p));
            }
            return tables;
        }

        /// <summary>
        /// C#实体类
        /// </summary>
        public static string BulidCSharpEntity(string tbName, IList<ColumnInfo> columns)
        {
            return Bulid(new ForCSharpEntity(), tbName, columns,
                         c => string.Format("public {0} {1} {{ get; set; }}", c.NetTypeName, c.ColumnName));
        }

        /// <summary>
        /// 存储过程
        /// </summary>
        public static string BulidSp(string tbName, IList<ColumnInfo> columns)
        {
            // Twelve spaces put each statement at the indentation of a procedure body, as the
            // tests expect for the line after INSERT.
            const string indent = "            ";
            List<ColumnInfo> keys = columns.Where(c => c.IsPrimarykey).ToList();
            // Identity and computed columns are left out of INSERT and UPDATE because SQL Server
            // fills them itself.
            List<ColumnInfo> values = columns.Where(c => !c.IsIdentity && !c.IsComputed).ToList();
            List<ColumnInfo> sets = values.Where(c => !c.IsPrimarykey).ToList();
            // With no primary key this becomes 1 = 0, so DELETE and UPDATE affect no row instead
            // of every row.
            string keyWhere = keys.Count == 0 ? "1 = 0" : Join(" AND ", keys, "[{0}] = @{0}");
            // This condition matches rows other than the one being written. For key Id it reads
            // @Id IS NULL OR NOT ([Id] = @Id), so on insert (key not passed) every existing row is
            // checked, while on update the row itself is skipped. With no key it becomes NOT (1 =
            // 0), which matches every row.
            string otherRow = string.Join(" OR ", keys.Select(c => string.Format("@{0} IS NULL", c.ColumnName))
                                                      .Concat(new[] { "NOT (" + keyWhere + ")" }));
            StringBuilder unique = new StringBuilder();
            // Columns of one unique index are grouped so that a multi-column index gives a single
            // check over all its columns; ColumnSql keeps only the lowest-numbered unique index
            // per column.
            foreach (IGrouping<string, ColumnInfo> index in columns.Where(c => !string.IsNullOrEmpty(c.IndexName))
                                                                    .GroupBy(c => c.IndexName))
            {
                unique.AppendFormat("{0}IF EXISTS (SELECT 1 FROM [{1}] WHERE ({2}) AND {3})\r\n", indent, tbName,
                                    otherRow, Join(" AND ", index, "[{0}] = @{0}"));
                // Severity 16 makes the call fail with an exception in the generated
                // MainDal.DoDal, which then rolls back the actions run in the same transaction.
                unique.AppendFormat("{0}    RAISERROR(N'唯一索引 {1} 的值已存在', 16, 1);\r\n", indent, index.Key);
            }

            ForSpEntity sp = new ForSpEntity();
            // Each key names one section of the procedure, and the tests show each section wrapped
            // in IF @SPAction='key'. A section with nothing to do gets RETURN instead of being
            // left empty, for example Update on a table whose columns are all in the key.
            sp.OriSqlWholeStr = new Dictionary<string, string>
            {
                { "Insert", string.Format("{0}INSERT INTO [{1}] ({2}) VALUES ({3});\r\n{0}SELECT SCOPE_IDENTITY();", indent,
                                          tbName, Join(", ", values, "[{0}]"), Join(", ", values, "@{0}")) },
                { "Delete", string.Format("{0}DELETE FROM [{1}] WHERE {2};", indent, tbName, keyWhere) },
                { "Update", sets.Count == 0 ? indent + "RETURN;" : string.Format("{0}UPDATE [{1}] SET {2} WHERE {3};", indent,
                                                                         tbName, Join(", ", sets, "[{0}] = @{0}"), keyWhere) },
                { "Select", string.Format("{0}SELECT {2} FROM [{1}];", indent, tbName, Join(", ", columns, "[{0}]")) },
                { "Unique", unique.Length == 0 ? indent + "RETURN;" : unique.ToString().TrimEnd() }
            };
            // Every parameter defaults to null, so each action can be called with only the values
            // it uses; a decimal column with precision 18 and scale 2 gives @Amount decimal(18,2)
            // = null.
            return Bulid(sp, tbName, columns,
                         c => string.Format("@{0} {1}{2} = null", c.ColumnName, c.SqlTypeName, SqlSize(c)));
        }

        /// <summary>
        /// BLL层代码
        /// </summary>
        public static string BulidBll(string tbName)
        {
            return new ForBLL { TbName = tbName }.BulidContent();
        }

        /// <summary>
        /// Web前台代码
        /// </summary>
        public static string BulidWebFrontEnd(string tbName, IList<ColumnInfo> columns)
        {
            return Bulid(new ForWebFrontEnd(), tbName, columns, c => string.Format("<td>{0}</td>", c.ColumnName));
        }

        /// <summary>
        /// Web后台代码
        /// </summary>
        public static string BulidWebBackEnd(string tbName, IList<ColumnInfo> columns)
        {
            // Only the first identity column is used; without one, both values are empty strings.
            ColumnInfo identity = columns.FirstOrDefault(c => c.IsIdentity);
            ForWebBackEnd web = new ForWebBackEnd
                                    {
                                        Identitykey = identity == null ? "" : identity.ColumnName,
                                        IdentityDefaultValue = identity == null ? "" : identity.NetDefaultValue
                                    };
            return Bulid(web, tbName, columns, c => string.Format("{0} = {1}", c.ColumnName, c.NetDefaultValue));
        }

        /// <summary>
        /// 用户自定义的NVelocity模板
        /// </summary>
        public static string BulidUserDefine(string template, string tbName, IList<ColumnInfo> columns)
        {
            // The three variables are all a template can refer to, and the tests reach them as
            // $NameSpace, $ClassName and $ColumnEntityList. Exceptions from Evaluate are not
            // caught here and reach BtnMerge_Click.
            VelocityEngine engine = new VelocityEngine();
            engine.Init();
            VelocityContext context = new VelocityContext();
            context.Put(NVelocityVariable.NameSpace, Program.NameSpace);
            context.Put(NVelocityVariable.ClassName, tbName);
            context.Put(NVelocityVariable.TableColumnList, columns);
            StringWriter writer = new StringWriter();
            engine.Evaluate(context, writer, "MyGenerator", template);

            // Unlike Bulid, this formats the whole merged text once as a single entity string and
            // then wraps it with BulidContent.
            ForUserDefine user = new ForUserDefine { TbName = tbName, EntityStr = writer.ToString() };
            user.OriWholeStr = user.FormatEntityStr();
            return user.BulidContent();
        }

        /// <summary>
        /// 在Program.SolutionFolderPath下生成整个解决方案，再写入每个表的代码
        /// </summary>
        public static void WriteSolution(IDictionary<string, List<ColumnInfo>> tables)
        {
            // These objects are created only for what their constructors do, which per the summary
            // is laying down the solution. They must run before the loop because File.WriteAllText
            // does not create missing folders such as Model, BLL or SQL Scripts.
            new MainFolderFiles();
            new BllFiles();
            new DalFiles();
            new ModelFiles();
            new UtilityFiles();
            new WebUIFiles();
            foreach (KeyValuePair<string, List<ColumnInfo>> table in tables)
            {
                // For table User and namespace Shop this writes Model\ModelUser.cs,
                // BLL\BllUser.cs, Shop\User.aspx, Shop\User.aspx.cs and SQL Scripts\TableUser.sql;
                // an exception stops the loop with the earlier files already written.
                WriteFile(@"Model\Model" + table.Key + ".cs", BulidCSharpEntity(table.Key, table.Value));
                WriteFile(@"BLL\Bll" + table.Key + ".cs", BulidBll(table.Key));
                WriteFile(Program.NameSpace + @"\" + table.Key + ".aspx", BulidWebFrontEnd(table.Key, table.Value));
                WriteFile(Program.NameSpace + @"\" + table.Key + ".aspx.cs", BulidWebBackEnd(table.Key, table.Value));
                WriteFile(@"SQL Scripts\Table" + table.Key + ".sql", BulidSp(table.Key, table.Value));
            }
        }

        /// <summary>
        /// This is shared by the entity, procedure and web generators. For each column EntityStr is
        /// set and then formatted, and the pieces are joined into OriWholeStr before BulidContent
        /// is called, so these steps must keep this order. An empty column list gives an empty
        /// OriWholeStr.
        /// </summary>
        private static string Bulid(BulidEntityContent entity, string tbName, IEnumerable<ColumnInfo> columns,
                                    Func<ColumnInfo, string> entityStr)
        {
            entity.TbName = tbName;
            StringBuilder sb = new StringBuilder();
            foreach (ColumnInfo c in columns)
            {
                entity.EntityStr = entityStr(c);
                sb.Append(entity.FormatEntityStr());
            }
            entity.OriWholeStr = sb.ToString();
            return entity.BulidContent();
        }

        private static string Join(string separator, IEnumerable<ColumnInfo> columns, string format)
        {
            // The format may use {0} more than once, so '[{0}] = @{0}' gives [Id] = @Id.
            return string.Join(separator, columns.Select(c => string.Format(format, c.ColumnName)));
        }

        /// <summary>
        /// ColumnSql already gives DefaultLength in characters, with 'max' for -1, so nvarchar with
        /// max_length 100 gives (50). Decimal and numeric take precision and scale, and other types
        /// get no size.
        /// </summary>
        private static string SqlSize(ColumnInfo c)
        {
            switch (c.SqlTypeName)
            {
                case "char":
                case "varchar":
                case "nchar":
                case "nvarchar":
                case "binary":
                case "varbinary":
                    return "(" + c.DefaultLength + ")";
                case "decimal":
                case "numeric":
                    return string.Format("({0},{1})", c.Precision, c.Scale);
                default:
                    return "";
            }
        }

        private static void WriteFile(string path, string content)
        {
            // This relies on SolutionFolderPath ending with a backslash; existing files are
            // overwritten, and all output is written as GB2312.
            File.WriteAllText(Program.SolutionFolderPath + path, content, Encoding.GetEncoding("gb2312"));
        }
    }
}
