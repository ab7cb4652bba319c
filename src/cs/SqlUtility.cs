//**************************************************************
// 代码生成器工具 - SQLServer数据库 - 操作帮助类
// 功能：根据连接字符串和SQL语句，获取基本的返回结果，错误消息等
//**************************************************************
using System;
using System.Data.SqlClient;
using System.Data;

namespace MyGenerator.cs
{
    public class SqlUtility
    {
        #region COMMON - 获取返回数据集

        /// <summary>
        /// 作用：根据Sql查询字符串，返回DataTable对象
        /// </summary>
        /// <param name="sqlstr">查询字符串</param>
        /// <returns></returns>
        public static DataTable GetDataTableBySqlStr(string connStr, string sqlstr, out string errMsg)
        {
            // Starts empty so callers can tell success from failure by the message as well as by
            // the return value.
            errMsg = "";
            DataTable dt = new DataTable();
            SqlConnection Conn = new SqlConnection(connStr);
            try
            {
                // A newly built connection is always Closed, so this always opens it.
                if (Conn.State == ConnectionState.Closed) Conn.Open();

                SqlCommand aCommand = new SqlCommand(sqlstr, Conn);
                SqlDataAdapter aAdapter = new SqlDataAdapter(aCommand);

                // Fill creates the table's columns from the result set and adds one row per result
                // row. A query with no rows gives an empty table, not null.
                aAdapter.Fill(dt);

                return dt;
            }
            catch (Exception err)
            {
                // Any failure, including a bad query on a good connection, clears the shared
                // connection string in Program. The method then returns null, which callers must
                // check.
                Program.Connstr = "";
                errMsg = err.Message;
                return null;
            }
            finally
            {
                // Runs after both return paths, so the connection is closed whether the table or
                // null is returned.
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }
        }

        #endregion 
    }
}
