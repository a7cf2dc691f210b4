/*
 * Supplies OleDb commands, connections, adapters and parameters through the IDbBase factory
 * methods. On construction it installs itself as the static DbHelper.Provider, so creating any
 * subclass, such as TypesObj, points the shared DbHelper calls at OleDb.
 */
using System.Data.OleDb;
using OBNERIO.DALHelper;

namespace OBNERIO.DALOleDbServer
{
    /// <summary>
    /// OleDB 数据库代理对象类。
    /// </summary>
	public class DbBase : OBNERIO.DALHelper.IDbBase
    {
        #region IDbBase 成员

        System.Data.Common.DbCommand IDbBase.CreateCommand()
        {
            return new OleDbCommand();
        }

        System.Data.Common.DbConnection IDbBase.CreateConnection()
        {
            return new OleDbConnection();
        }

        System.Data.Common.DbDataAdapter IDbBase.CreateDataAdapter()
        {
            return new OleDbDataAdapter();
        }

        System.Data.Common.DbParameter IDbBase.CreateParameter()
        {
            return new OleDbParameter();
        }
        #endregion

        /// <summary>
        /// 构造函数。
        /// </summary>
        public DbBase()
        {
            // This is a static assignment, so the most recently constructed instance replaces any
            // earlier provider.
            OBNERIO.DALHelper.DbHelper.Provider = this;
        }
    }
}
