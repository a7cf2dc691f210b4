/*
 * Runs SQL through ADO.NET objects made by the shared Provider, opening a new connection with
 * DBConfig.DBConnectionString for each call. Provider must be assigned before the first call,
 * since CreateConnection, PrepareCommand and ExecuteTable all use it. Every execute method builds
 * its command through PrepareCommand and clears the command's parameters afterwards, so the same
 * DbParameter objects can be added to another command later.
 */
using System;
using System.Data;
using System.Data.Common;

namespace OBNERIO.DALHelper
{
    /// <summary>
    /// 通用数据库助手类：通过 Provider 创建的对象执行 SQL，连接字符串取自 DBConfig。
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// 数据库代理对象（DbBase 构造时设置）
        /// </summary>
        public static IDbBase Provider;

        #region 执行方法
        /// <summary>
        /// 执行语句，返回影响记录数
        /// </summary>
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            using (DbConnection conn = CreateConnection())
            {
                DbCommand cmd = PrepareCommand(conn, cmdType, cmdText, cmdParms);
                int val = cmd.ExecuteNonQuery();
                // A DbParameter can belong to only one parameter collection; clearing it here lets
                // callers reuse the parameter array.
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// 执行语句，返回第一行第一列
        /// </summary>
        public static object ExecuteScalar(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            using (DbConnection conn = CreateConnection())
            {
                DbCommand cmd = PrepareCommand(conn, cmdType, cmdText, cmdParms);
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// 执行查询，返回 DataReader（关闭 DataReader 时同时关闭连接）
        /// </summary>
        public static IDataReader ExecuteReader(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            DbConnection conn = CreateConnection();
            try
            {
                DbCommand cmd = PrepareCommand(conn, cmdType, cmdText, cmdParms);
                // CloseConnection ties the connection's life to the reader, so the connection is
                // not disposed here; the caller must close the reader or the connection stays
                // open.
                IDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return rdr;
            }
            catch
            {
                // If preparing or executing fails, no reader exists to close the connection, so it
                // is closed before the exception is rethrown.
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// 执行查询，返回 DataTable
        /// </summary>
        public static DataTable ExecuteTable(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            using (DbConnection conn = CreateConnection())
            {
                DbDataAdapter da = Provider.CreateDataAdapter();
                da.SelectCommand = PrepareCommand(conn, cmdType, cmdText, cmdParms);
                DataTable dt = new DataTable();
                da.Fill(dt);
                da.SelectCommand.Parameters.Clear();
                return dt;
            }
        }

        /// <summary>
        /// 执行已分页的查询语句，并由记录总数与每页行数计算总页数
        /// </summary>
        public static DataTable ExecutePage(string sql, int PageIndex, int PageSize, int RecordCount, ref int PageCount, params DbParameter[] cmdParms)
        {
            // Ceiling division: 25 records at 10 per page give (25 + 9) / 10 = 3 pages; zero
            // records give 0, raised to 1 below, and a non-positive PageSize gives 1.
            PageCount = PageSize > 0 ? (RecordCount + PageSize - 1) / PageSize : 1;
            if (PageCount < 1) PageCount = 1;
            return ExecuteTable(CommandType.Text, sql, cmdParms);
        }
        #endregion

        #region 私有方法
        private static DbConnection CreateConnection()
        {
            DbConnection conn = Provider.CreateConnection();
            conn.ConnectionString = OBNERIO.Config.DBConfig.DBConnectionString;
            // Returned already open; each caller disposes it through using, except ExecuteReader,
            // which hands that duty to the reader.
            conn.Open();
            return conn;
        }

        private static DbCommand PrepareCommand(DbConnection conn, CommandType cmdType, string cmdText, DbParameter[] cmdParms)
        {
            DbCommand cmd = Provider.CreateCommand();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandType = cmdType;
            if (cmdParms != null)
            {
                foreach (DbParameter parm in cmdParms)
                {
                    // Null entries are skipped, so callers may leave unused slots in the params
                    // array as null.
                    if (parm != null) cmd.Parameters.Add(parm);
                }
            }
            return cmd;
        }
        #endregion
    }
}
