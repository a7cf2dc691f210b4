/*
 * Forwards each News operation to an INews object from DataAccess.CreateNews and holds the SQL
 * text used with it. SQL_TOP_QUERY contains a {0} placeholder that must be filled before it
 * reaches GetList, for example string.Format with 5 gives SELECT TOP 5 * FROM News. SQL_VIEW_QUERY
 * wraps its join in the derived table NewsView, so a caller can append WHERE or ORDER BY that
 * names the joined TypeNameCN and TypeNameUS columns directly.
 */
using System.Data;
using OBNERIO.DALFactory;
using OBNERIO.Model;

namespace OBNERIO.Bll
{
    /// <summary>
    /// 新闻业务逻辑类
    /// </summary>
    public class NewsBll
    {
        /// <summary>
        /// 数据层对象（创建时登记 DbHelper.Provider）
        /// </summary>
        private readonly INews dal = DataAccess.CreateNews();

        #region SQL语句
        /// <summary>
        /// 查询
        /// </summary>
        public const string SQL_QUERY = "SELECT * FROM News";
        /// <summary>
        /// 查询（含来源类型名称）
        /// </summary>
        public const string SQL_VIEW_QUERY = "SELECT * FROM (SELECT News.*, Types.TypeNameCN, Types.TypeNameUS FROM News LEFT JOIN Types ON News.Source = Types.Id) AS NewsView";
        /// <summary>
        /// 查询最新 {0} 条
        /// </summary>
        public const string SQL_TOP_QUERY = "SELECT TOP {0} * FROM News";
        /// <summary>
        /// 新增
        /// </summary>
        public const string SQL_ADD = "INSERT INTO News (AddTime, ClickNumber, ContentCN, ContentUS, MaxPic, MinPic, NewsNameCN, NewsNameUS, NewsType, Source) VALUES (@AddTime, @ClickNumber, @ContentCN, @ContentUS, @MaxPic, @MinPic, @NewsNameCN, @NewsNameUS, @NewsType, @Source)";
        /// <summary>
        /// 修改
        /// </summary>
        public const string SQL_UPDATE = "UPDATE News SET ClickNumber = @ClickNumber, ContentCN = @ContentCN, ContentUS = @ContentUS, MaxPic = @MaxPic, MinPic = @MinPic, NewsNameCN = @NewsNameCN, NewsNameUS = @NewsNameUS, NewsType = @NewsType, Source = @Source";
        /// <summary>
        /// 删除
        /// </summary>
        public const string SQL_DEL = "DELETE FROM News";
        /// <summary>
        /// 更新排序
        /// </summary>
        public const string SQL_UPDATE_SORT = "UPDATE News SET OrderSort = @OrderSort";
        /// <summary>
        /// 更新点击量
        /// </summary>
        public const string SQL_UPDATE_NUMBER = "UPDATE News SET ClickNumber = @ClickNumber";
        #endregion

        #region 方法
        /// <summary>
        /// 新增
        /// </summary>
        public int Add(NewsModel model, string sql)
        {
            return dal.Add(model, sql);
        }

        /// <summary>
        /// 删除（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Del(string sql)
        {
            // SQL_DEL alone, without an appended condition, deletes every news row.
            return dal.Del(sql);
        }

        /// <summary>
        /// 修改（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Update(NewsModel model, string sql)
        {
            // SQL_UPDATE leaves AddTime out of its SET list, so an update keeps the original add
            // time while overwriting ClickNumber with the model's value.
            return dal.Update(model, sql);
        }

        /// <summary>
        /// 取单条记录
        /// </summary>
        public NewsModel GetInfo(string sql)
        {
            return dal.GetInfo(sql);
        }

        /// <summary>
        /// 取列表
        /// </summary>
        public DataTable GetList(string sql)
        {
            // With SQL_VIEW_QUERY the LEFT JOIN keeps news whose Source matches no Types.Id; for
            // those rows TypeNameCN and TypeNameUS come back as DBNull.
            return dal.GetList(sql);
        }
        #endregion
    }
}
