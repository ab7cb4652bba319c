/*
 * Unit tests for the static Program and CodeBuilder helpers. They cover reading named tables from
 * the configuration, mapping SQL type names to .Net types, and parsing '|'-separated column
 * strings. They also cover listing database tables and grouping query rows into per-table column
 * lists. Each test instance first calls Tables.User(), so the Tables static constructor has set
 * the current directory to the output folder before Program reads its files. Program.Connstr is
 * shared static state that the connection test overwrites.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using MyGenerator.cs;
using Xunit;

namespace MyGenerator.Tests
{
    public class ProgramTests
    {
        public ProgramTests()
        {
            // Called only for its side effect; the returned list is discarded.
            Tables.User();
        }

        [Fact]
        public void ServerTableHasAnAliasPointingAtThisMachine()
        {
            DataTable dt = Program.GetDt("server");

            Assert.NotEmpty(dt.Rows);
            foreach (DataRow dr in dt.Rows)
            {
                Assert.NotEmpty(dr["Alias"].ToString());
                // Address must be a host name, never a dotted-quad number such as 127.0.0.1.
                Assert.DoesNotMatch(new Regex(@"\d+\.\d+\.\d+\.\d+"), dr["Address"].ToString());
                Assert.NotNull(dr["Id"]);
                Assert.NotNull(dr["Pwd"]);
            }
            // An unknown table name gives null rather than an exception.
            Assert.Null(Program.GetDt("nothing"));
        }

        [Fact]
        public void TypeTableGivesNetTypesAndUnknownTypesThrow()
        {
            ColumnInfo ci = Program.GetColumnInfo("int");
            Assert.Equal("int", ci.NetTypeName);
            Assert.Equal("0", ci.NetDefaultValue);
            Assert.Equal("byte[]", Program.GetColumnInfo("varbinary").NetTypeName);
            Assert.Equal("DateTime", Program.GetColumnInfo("datetime").NetTypeName);
            Assert.Equal("bool", Program.GetColumnInfo("bit").NetTypeName);

            // Unlike GetDt, an unknown key throws instead of returning null.
            Assert.Throws<KeyNotFoundException>(() => Program.GetColumnInfo("nosuchtype"));
        }

        [Fact]
        public void ChangeModelTypesRejectsShortAndNonBooleanStrings()
        {
            // A full column string has 18 fields, as in Tables.User; five fields make the parse
            // index out of range.
            Assert.Throws<IndexOutOfRangeException>(() => Program.ChangeModelTypes("int|Id|4|False|True"));
            // "yes" sits in the fourth field, where True or False is expected, so parsing fails
            // with FormatException.
            Assert.Throws<FormatException>(
                () => Program.ChangeModelTypes("int|Id|4|yes|True|0|int|1|True|False|10|0||||||0"));
        }

        [Fact]
        public void ListingTablesOnAClosedPortGivesTheErrorAndClearsTheConnection()
        {
            // Port 1 on localhost is expected to refuse the connection, and the two-second timeout
            // keeps the failure quick.
            Program.Connstr = "Data Source=tcp:localhost,1;Initial Catalog=Shop;User ID=sa;Password=x;Connect Timeout=2";
            string errMsg;

            // GetTables reports failure by returning null and filling errMsg, and it also resets
            // Program.Connstr to an empty string.
            Assert.Null(CodeBuilder.GetTables(out errMsg));
            Assert.NotEmpty(errMsg);
            Assert.Equal("", Program.Connstr);
        }

        [Fact]
        public void QueryRowsBecomeColumnsGroupedByTable()
        {
            DataTable dt = new DataTable();
            foreach (string name in new[] { "TableName", "SqlTypeName", "ColumnName", "DefaultLength", "IsNullAble",
                                            "IsPrimarykey", "ColumnId", "IsIdentity", "IsComputed", "Precision",
                                            "Scale", "ColumnDesc", "IndexName", "IndexSort", "CreateDate", "ModifyDate" })
            {
                // Only the Is* columns are typed bool; all others, even ColumnId and Precision,
                // are strings.
                dt.Columns.Add(name, name.StartsWith("Is") ? typeof(bool) : typeof(string));
            }
            dt.Rows.Add("Order", "int", "Id", "4", false, true, "1", true, false, "10", "0", "", "", "", "2026", "2026");
            // Second Order row: a nullable varchar with length "max", a description and a
            // descending unique index.
            dt.Rows.Add("Order", "varchar", "Code", "max", true, false, "2", false, false, "0", "0", "编号",
                        "UX_Code", "DESC", "2026", "2026");
            dt.Rows.Add("User", "datetime", "Added", "8", true, false, "1", false, false, "23", "3", "", "", "", "2026", "2026");

            Dictionary<string, List<ColumnInfo>> tables = CodeBuilder.ToTables(dt);

            // The test expects keys in first-appearance order, with both Order rows under one key
            // before User.
            Assert.Equal(new[] { "Order", "User" }, tables.Keys);
            ColumnInfo code = tables["Order"][1];
            Assert.Equal("Code", code.ColumnName);
            Assert.Equal("max", code.DefaultLength);
            // varchar maps to String with an empty-string literal as its default, while the
            // datetime column below gets the text null.
            Assert.Equal("String", code.NetTypeName);
            Assert.Equal("\"\"", code.NetDefaultValue);
            Assert.True(code.IsNullAble);
            Assert.Equal("UX_Code", code.IndexName);
            Assert.Equal("DESC", code.IndexSort);
            Assert.True(tables["Order"][0].IsIdentity);
            Assert.Equal("null", tables["User"][0].NetDefaultValue);
        }
    }
}
