namespace OBNERIO.DALOleDbServer
{
    /// <summary>
    /// 过滤助手类
    /// </summary>
    public class DBFilters
    {
        #region 字段
        /// <summary>
        /// Static, so one filter is shared by every caller in the process until a method consumes
        /// and clears it.
        /// </summary>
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
