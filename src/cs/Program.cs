/*
 * Keeps the generator's shared state in static fields: the connection choices set by MainWindow,
 * the output location, and one GUID per assembly and per project. It also reads tables from
 * Config.xml, caches a map from SQL type name to ColumnInfo built from the "type" table, and
 * rebuilds a ColumnInfo from a pipe-separated string.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;

namespace MyGenerator.cs
{
    static class Program
    {
        /// <summary>
        /// 选择的数据库链接字符串
        /// </summary>
        public static string Connstr;
        public static string SelectedDbServer;

        public static string SelectedDb;

        /// <summary>
        /// 命名空间
        /// </summary>
        public static string NameSpace;


        /// <summary>
        /// 到解决方案文件到目录路径
        /// </summary>
        public static string SolutionFolderPath;

        /// <summary>
        /// 解决方案文件名
        /// </summary>
        public static string SolutionFileName;

        //各个Assembly和各个项目的Guid
        public static string GuidBLLAss = Guid.NewGuid().ToString();
        public static string GuidDALAss = Guid.NewGuid().ToString();
        public static string GuidUtilityAss = Guid.NewGuid().ToString();
        public static string GuidWebUIAss = Guid.NewGuid().ToString();
        public static string GuidModelAss = Guid.NewGuid().ToString();
        public static string GuidBLLProj = Guid.NewGuid().ToString();
        public static string GuidDALProj = Guid.NewGuid().ToString();
        public static string GuidUtilityProj = Guid.NewGuid().ToString();
        public static string GuidWebUIProj = Guid.NewGuid().ToString();
        public static string GuidModelProj = Guid.NewGuid().ToString();

        /// <summary>
        /// Captured once, when the static fields are initialised. Relative paths such as
        /// "Config.xml" still resolve against whatever the current directory is when they are used.
        /// </summary>
        public static string AppFolder = Directory.GetCurrentDirectory();

        /// <summary>
        /// Filled lazily by GetColumnInfo and shared by all callers. Each type name maps to a
        /// single ColumnInfo instance, so a caller that changes the returned object changes it for
        /// later callers too.
        /// </summary>
        public static IDictionary<string, ColumnInfo> TypeDic=null;
        public static ColumnInfo GetColumnInfo(string dataType)
        {
            // A key missing from the cache triggers a full reload that replaces the dictionary. If
            // the key is still absent after that, the indexer throws KeyNotFoundException.
            if (TypeDic == null || !TypeDic.ContainsKey(dataType))
            {
                DataTable dt = GetDt("type");
                // With no "type" rows, null is returned and TypeDic keeps its earlier value.
                if (dt == null)
                {
                    return null;
                }

                TypeDic = new Dictionary<string, ColumnInfo>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // Columns are read by position: 0 is the SQL name, 1 the SQL default, 2 the
                    // .NET default and 3 the .NET type, which passes through ChangeVsType.
                    ColumnInfo ci = new ColumnInfo
                                        {
                                            SqlTypeName = dt.Rows[i][0].ToString(),
                                            ColumnName = "",
                                            DefaultLength = "",
                                            IsNullAble = false,
                                            IsPrimarykey = false,
                                            SQLDefaultValue = dt.Rows[i][1].ToString(),
                                            NetDefaultValue = dt.Rows[i][2].ToString(),
                                            NetTypeName = ChangeVsType(dt.Rows[i][3].ToString())
                                        };
                    // When a type name appears more than once, the first row is kept.
                    if (!TypeDic.ContainsKey(dt.Rows[i][0].ToString()))
                    {
                        TypeDic.Add(dt.Rows[i][0].ToString(), ci);
                    }
                }
            }

            return TypeDic[dataType];
        }

        public static DataTable GetDt(string cName)
        {
            // Config.xml is read again on every call. A missing table, or one with no rows, gives
            // null rather than an empty table.
            string fileName = "Config.xml";
            DataSet ds = new DataSet();
            ds.ReadXml(fileName);
            if (ds.Tables[cName]==null||ds.Tables[cName].Rows.Count <= 0)
            {
                

                return null;
            }

            return ds.Tables[cName];
        }


       
        /// <summary>
        /// 把数据库类型对应的C#类型，转换为.Net平台对应的类型
        /// </summary>

        private static string ChangeVsType(string dataType)
        {
            // These are prefix matches, so "Int32" and "Int32?" both give "int", and "Byte[]"
            // gives "byte[]". "Single" gives "double". Other names pass through unchanged, so
            // "String" stays "String".
            if (dataType.StartsWith("Int32")) return "int";
            if (dataType.StartsWith("Int64")) return "long";
            if (dataType.StartsWith("Byte[]")) return "byte[]";
            if (dataType.StartsWith("Byte")) return "byte";
            if (dataType.StartsWith("Bool")) return "bool";
            if (dataType.StartsWith("Double")) return "double";
            if (dataType.StartsWith("Single")) return "double";
            if (dataType.StartsWith("Decimal")) return "decimal";

            return dataType;
        }
        public static string GetConfig(string node)
        {
            // Returns "" when AppSettings is null, and null when the key is absent.
            if (ConfigurationSettings.AppSettings == null)
            {
             return "";
            }

            return ConfigurationSettings.AppSettings[node];

        }
      
        public static ColumnInfo  ChangeModelTypes( string p)
        {
            // Expects at least 18 fields in a fixed order; for example, field 3 "True" sets
            // IsNullAble. Fewer fields throw IndexOutOfRangeException, and a non-boolean text in
            // field 3, 4, 8 or 9 makes Convert.ToBoolean throw FormatException. A '|' inside any
            // field shifts every field after it. NetTypeName is used as given, without
            // ChangeVsType.
            string[] param = p.Split('|');


            ColumnInfo item = new ColumnInfo()
                                  {
                                      SqlTypeName = param[0], ColumnName = param[1], DefaultLength = param[2],
                                      IsNullAble = Convert.ToBoolean(param[3]),
                                      IsPrimarykey = Convert.ToBoolean(param[4]), SQLDefaultValue = param[5],
                                      NetTypeName = param[6],
                                      ColumnId = param[7], IsIdentity = Convert.ToBoolean(param[8]),
                                      IsComputed = Convert.ToBoolean(param[9]),
                                      Precision = param[10], Scale = param[11], ColumnDesc = param[12],
                                      IndexName = param[13],
                                      IndexSort = param[14], CreateDate = param[15], ModifyDate = param[16],
                                      NetDefaultValue = param[17],
                                  };
            return item;
        }
    }
}
