/*
 * Abstract serializable base for IFilter that leaves both the SQL-extending method and its
 * matching parameter list to subclasses.
 */
using System;
using System.Data.OleDb;
using OBNERIO.DALFactory;

namespace OBNERIO.DALOleDbServer
{
    /// <summary>
    /// 过滤器适配器
    /// </summary>
    [Serializable]
    public abstract class FilterAdapter : IFilter
    {
        #region IFilter Member

        public abstract string GetFilter(string sql);

        public abstract OleDbParameter[] GetParamenters();
        #endregion
    }
}
