namespace OBNERIO.DALOleDbServer
{
    /// <summary>
    /// 过滤助手类
    /// </summary>
    public class DBFilters
    {
        #region 字段
        /// <summary>
        /// One per thread: a request sets the filter and the data call it makes next, on the same
        /// thread, consumes and clears it, so concurrent requests do not see each other's filter.
        /// </summary>
        [System.ThreadStatic]
        private static OBNERIO.DALOleDbServer.IFilter _IFilter = null;
        #endregion

        #region 公共属性
        /// <summary>
        /// 过滤对象
        /// </summary>
        public static OBNERIO.DALOleDbServer.IFilter IFilter
        {
            get { return _IFilter; }
            set { _IFilter = value; }
        }
        #endregion
    }
}
