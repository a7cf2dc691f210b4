using System.Data;
using OBNERIO.Model;

namespace OBNERIO.DALFactory
{
	/// <summary>
	/// Flash 的摘要说明。
	/// </summary>
	public interface IFlash
	{
        /// <summary>
        /// The model supplies values while sql carries the statement text, so the implementation
        /// decides how the two are combined. Returns an int result.
        /// </summary>
        int Add(FlashModel model, string sql);
        int Del(string sql);
        int Update(FlashModel model, string sql);

        int GetCount(string sql);
        DataTable GetList(string sql);
        FlashModel GetInfo(string sql);

        #region 统计查询累计法 & 百万数据检索
        /// <summary>
        /// 统计查询累计法(百万数据检索)
        /// 指定列页显示法,有返回总页数的值,可用输出参数的定义来获取页数
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <param name="sqlcount">统计语句</param>
        /// <param name="PageIndex">当前页面值</param>
        /// <param name="PageSize">每页显示数据</param>
        /// <param name="RecordCount">解析返回总记录数</param>
        /// <param name="PageCount">解析返回多少页</param>
        /// <returns>DataTable</returns>
        DataTable GetList(string sql, string sqlcount, int PageIndex, int PageSize, out int RecordCount, out int PageCount);
        #endregion
    }
}
