using System.Data.OleDb;
namespace OBNERIO.DALOleDbServer
{
    #region 实现SQL接口定义
    /// <summary>
    /// 过滤条件 IFilter接口
    /// </summary>
    public interface IFilter
    {
        /// <summary>
        /// SQL动态WHERE
        /// </summary>
        string GetFilter(string sql);

        /// <summary>
        /// WHERE后面的条件值
        /// </summary>
        OleDbParameter[] GetParamenters();
    }
	
	#endregion
}
