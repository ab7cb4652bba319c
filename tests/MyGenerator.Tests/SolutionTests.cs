/*
 * Writes a complete generated solution for two tables into a fresh temporary folder, checks its
 * files and GUID wiring, then compiles it with xbuild. One table is Tables.User(). The other,
 * AllTypes, has one column per row of the type table. Program's static settings (namespace,
 * database, connection string, output folder and solution name) are all set before WriteSolution
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MyGenerator.cs;
using Xunit;

namespace MyGenerator.Tests
{
    public class SolutionTests
    {
        [Fact]
        public void WholeSolutionIsWrittenAndBuilds()
        {
            // A GUID-named folder keeps runs apart; the trailing slash is needed because paths
            // below are built by plain concatenation, e.g. folder + "Shop.sln".
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            // Ensures the Tables static constructor has set the current directory before Program
            // reads Config.xml.
            Tables.User();
            Program.NameSpace = "Shop";
            Program.SelectedDb = "ShopDb";
            Program.Connstr = @"Data Source=.\SQLEXPRESS;Initial Catalog=ShopDb;Trusted_Connection=SSPI";
            Program.SolutionFolderPath = folder;
            Program.SolutionFileName = "Shop";
            // Every SQL type of Config.xml, so each .Net default has to compile as its property.
            List<ColumnInfo> all = Program.GetDt("type").Rows.Cast<System.Data.DataRow>()
                .Select(dr => Program.GetColumnInfo(dr[0].ToString()))
                .Select((t, i) => Program.ChangeModelTypes(string.Join("|", t.SqlTypeName, "C" + i, "10", "True",
                    (i == 0).ToString(), t.SQLDefaultValue, t.NetTypeName, i + 1, i == 0, false, 10, 0, "", "", "",
                    "", "", t.NetDefaultValue))).ToList();

            // AllTypes strings follow the User layout: column i is named C{i}, only C0 is primary
            // key and identity, and the description, index and date fields are empty.
            CodeBuilder.WriteSolution(new Dictionary<string, List<ColumnInfo>> { { "User", Tables.User() }, { "AllTypes", all } });

            string sln = File.ReadAllText(folder + "Shop.sln");
            // Only lowercase hex GUIDs in braces are collected, and the set must hold five
            // distinct values, matching the five projects checked below.
            HashSet<string> guids = new HashSet<string>(Regex.Matches(sln, @"\{([0-9a-f-]{36})\}").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Equal(5, guids.Count);
            foreach (string project in new[] { "BLL", "DAL", "Model", "Utility", "Shop" })
            {
                string csproj = File.ReadAllText(folder + project + "/" + project + ".csproj");
                // After removing MSBuild "$(" property references, no "$" may remain in the
                // solution, project or AssemblyInfo text.
                Assert.DoesNotContain("$", sln + csproj.Replace("$(", "") + File.ReadAllText(folder + project + "/Properties/AssemblyInfo.cs"));
                // Every ProjectGuid and Project reference GUID in a .csproj must also appear in
                // the solution file.
                Assert.All(Regex.Matches(csproj, @"<Project(?:Guid)?>\{([0-9a-f-]{36})\}").Cast<Match>(),
                           m => Assert.Contains(m.Groups[1].Value, guids));
            }
            // The DAL must embed the same connection string that was set above.
            Assert.Contains(Program.Connstr, File.ReadAllText(folder + "DAL/MainDal.cs"));
            foreach (string table in new[] { "User", "AllTypes" })
            {
                Assert.True(File.Exists(folder + "Shop/" + table + ".aspx"));
                Assert.True(File.Exists(folder + "SQL Scripts/Table" + table + ".sql"));
            }

            // 像用户一样编译写出的解决方案：每个项目用它自己的引用和项目引用
            ProcessStartInfo xbuild = new ProcessStartInfo("xbuild", "/nologo /v:minimal Shop.sln")
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Both streams are read to the end before waiting, and the combined text becomes the
            // assertion message if the exit code is not zero.
            using (System.Diagnostics.Process build = System.Diagnostics.Process.Start(xbuild))
            {
                string output = build.StandardOutput.ReadToEnd() + build.StandardError.ReadToEnd();
                build.WaitForExit();
                Assert.True(build.ExitCode == 0, output);
            }
            // Reached only when every assertion passes, since a failed Assert throws.
            Directory.Delete(folder, true);
        }
    }
}
