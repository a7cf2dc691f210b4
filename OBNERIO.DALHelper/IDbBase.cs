/*
 * Contract for creating provider-specific ADO.NET commands, connections, adapters and parameters
 * without naming the provider.
 */
using System.Data.Common;

namespace OBNERIO.DALHelper
{
    /// <summary>
    /// 数据库代理对象接口：由各数据层（如 OBNERIO.DALOleDbServer.DbBase）实现，
    /// 为 DbHelper 创建对应数据库的命令、连接、适配器与参数。
    /// </summary>
    public interface IDbBase
    {
        DbCommand CreateCommand();
        DbConnection CreateConnection();
        DbDataAdapter CreateDataAdapter();
        DbParameter CreateParameter();
    }
}
