/*
 * Runs one stored procedure once per action inside a single transaction, sending the entity's
 * public properties as parameters through SetSqlParameters. The entity must expose SPReturnType,
 * which is read once, and SPAction, which is overwritten before each call. If any call throws, all
 * earlier calls are rolled back and null is returned with the message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Utility;

namespace DAL
{
    /// <summary>
    /// 所有数据表共用的数据库访问类
    /// </summary>
    public static class MainDal
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private const string ConnStr = @"$ConnStr$";

        /// <summary>
        /// 在一个事务中按顺序执行spActions中的每个动作，返回最后一个动作的结果；出错时回滚，返回null
        /// </summary>
        public static object DoDal(object obj, string spName, List<object> spActions, out string errMsg)
        {
            errMsg = "";
            SPReturnTypes returnType = (SPReturnTypes)obj.GetType().GetProperty("SPReturnType").GetValue(obj, null);
            using (SqlConnection conn = new SqlConnection(ConnStr))
            {
                SqlTransaction tran = null;
                try
                {
                    conn.Open();
                    tran = conn.BeginTransaction();
                    object result = null;
                    foreach (object action in spActions)
                    {
                        // SPAction is set before the parameters are built so that it goes out as
                        // @SPAction. For actions Unique then Insert, a duplicate raises an error
                        // in the first call and nothing is inserted.
                        obj.GetType().GetProperty("SPAction").SetValue(obj, action.ToString(), null);
                        SqlCommand cmd = new SqlCommand(spName, conn, tran);
                        cmd.CommandType = CommandType.StoredProcedure;
                        SetSqlParameters.SetParameters(cmd, obj);
                        // Only the last action's result is returned.
                        result = Execute(cmd, returnType);
                    }
                    tran.Commit();
                    return result;
                }
                catch (Exception err)
                {
                    // tran is still null when opening the connection or starting the transaction
                    // failed.
                    if (tran != null)
                    {
                        tran.Rollback();
                    }
                    errMsg = err.Message;
                    return null;
                }
            }
        }

        private static object Execute(SqlCommand cmd, SPReturnTypes returnType)
        {
            switch (returnType)
            {
                case SPReturnTypes.DataSet:
                    DataSet ds = new DataSet();
                    new SqlDataAdapter(cmd).Fill(ds);
                    return ds;
                case SPReturnTypes.Object:
                    object scalar = cmd.ExecuteScalar();
                    // A database NULL comes back as null, while SELECT SCOPE_IDENTITY() after an
                    // insert gives the new identity value.
                    return scalar == DBNull.Value ? null : scalar;
                default:
                    cmd.ExecuteNonQuery();
                    return null;
            }
        }
    }
}
