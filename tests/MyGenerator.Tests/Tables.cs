/*
 * Builds the column lists that tests feed to Program and CodeBuilder, parsing each '|' string with
 * Program.ChangeModelTypes. Test parallelization is disabled for the assembly because tests share
 * Program's static settings and the process's current directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MyGenerator;
using MyGenerator.cs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyGenerator.Tests
{
    /// <summary>
    /// 测试用的数据表：字段是查询给出的'|'字符串，程序从输出目录读取Config.xml等文件
    /// </summary>
    internal static class Tables
    {
        /// <summary>
        /// Runs once, before the first use of User or Columns, which is why test code calls User()
        /// before touching Program.
        /// </summary>
        static Tables()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// User表：自增主键Id，带唯一索引的Name，可空的Added
        /// </summary>
        public static List<ColumnInfo> User()
        {
            // Three 18-field strings in the layout ChangeModelTypes expects; the last field is the
            // .Net default literal.
            return Columns("int|Id|4|False|True|0|int|1|True|False|10|0||||2026-01-01|2026-01-01|0",
                           "nvarchar|Name|50|False|False|''|String|2|False|False|0|0|名称|UX_User_Name|ASC|2026-01-01|2026-01-01|\"\"",
                           "datetime|Added|8|True|False|getdate()|DateTime|3|False|False|23|3||||2026-01-01|2026-01-01|null");
        }

        /// <summary>
        /// Returns columns in argument order; a malformed string throws from ChangeModelTypes and
        /// no list is returned.
        /// </summary>
        public static List<ColumnInfo> Columns(params string[] fields)
        {
            List<ColumnInfo> columns = new List<ColumnInfo>();
            foreach (string p in fields)
            {
                columns.Add(Program.ChangeModelTypes(p));
            }
            return columns;
        }
    }
}
