/*
 * Builds stored procedure parameters from an object's public properties. Each SqlDbType comes from
 * a table keyed by .NET type name, read once from SqlParasMap.xml in the application base
 * directory and kept in _map.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Utility
{
    /// <summary>
    /// 按实体类的公共属性设置存储过程的参数
    /// </summary>
    public static class SetSqlParameters
    {
        private static Dictionary<string, SqlDbType> _map;

        /// <summary>
        /// 每个公共属性加一个同名的@参数，枚举按名字传入，null按DBNull传入
        /// </summary>
        public static void SetParameters(SqlCommand cmd, object obj)
        {
            foreach (PropertyInfo pi in obj.GetType().GetProperties())
            {
                // int? and int both look up Int32, since the Nullable wrapper is removed first.
                Type type = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                object value = pi.GetValue(obj, null);
                // Enums are sent as their name under the String mapping, so SPReturnTypes.Null is
                // sent as Null; a type name missing from the map throws KeyNotFoundException.
                SqlParameter para = cmd.Parameters.Add("@" + pi.Name, GetMap()[type.IsEnum ? "String" : type.Name]);
                para.Value = value == null ? DBNull.Value : (type.IsEnum ? value.ToString() : value);
            }
        }

        /// <summary>
        /// 读取Web程序目录下的SqlParasMap.xml：.Net类型名对应SqlDbType名
        /// </summary>
        private static Dictionary<string, SqlDbType> GetMap()
        {
            if (_map == null)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlParasMap.xml"));
                Dictionary<string, SqlDbType> map = new Dictionary<string, SqlDbType>();
                foreach (XmlElement item in doc.DocumentElement.SelectNodes("Map"))
                {
                    map[item.GetAttribute("NetType")] =
                        (SqlDbType)Enum.Parse(typeof(SqlDbType), item.GetAttribute("SqlDbType"));
                }
                // _map is set only after every entry is read, so a failed load leaves it null and
                // the next call loads the file again.
                _map = map;
            }
            return _map;
        }
    }
}
