/*
 * Forwards every Abouts operation to an IAbouts object that DataAccess.CreateAbouts returns when
 * the instance is built, and publishes the SQL text that callers pass back in. No method alters or
 * checks the sql; the data layer runs it as given. SQL_UPDATE, SQL_DEL, SQL_UPDATE_SORT and
 * SQL_UPDATE_NUMBER carry no WHERE clause, so unless the caller appends a condition they touch
 * every row of Abouts.
 */
using System.Data;
using OBNERIO.DALFactory;
using OBNERIO.Model;

namespace OBNERIO.Bll
{
    /// <summary>
    /// 关于我们业务逻辑类
    /// </summary>
    public class AboutsBll
    {
        /// <summary>
        /// 数据层对象（创建时登记 DbHelper.Provider）
        /// </summary>
        private readonly IAbouts dal = DataAccess.CreateAbouts();

        #region SQL语句
        /// <summary>
        /// 查询
        /// </summary>
        public const string SQL_QUERY = "SELECT * FROM Abouts";
        /// <summary>
        /// 新增
        /// </summary>
        public const string SQL_ADD = "INSERT INTO Abouts (AboutContentCN, AboutContentUS, AboutIndex, AboutNameCN, AboutNameUS, UpdateTime) VALUES (@AboutContentCN, @AboutContentUS, @AboutIndex, @AboutNameCN, @AboutNameUS, @UpdateTime)";
        /// <summary>
        /// 修改
        /// </summary>
        public const string SQL_UPDATE = "UPDATE Abouts SET AboutContentCN = @AboutContentCN, AboutContentUS = @AboutContentUS, AboutIndex = @AboutIndex, AboutNameCN = @AboutNameCN, AboutNameUS = @AboutNameUS, UpdateTime = @UpdateTime";
        /// <summary>
        /// 删除
        /// </summary>
        public const string SQL_DEL = "DELETE FROM Abouts";
        /// <summary>
        /// 更新排序
        /// </summary>
        public const string SQL_UPDATE_SORT = "UPDATE Abouts SET OrderSort = @OrderSort";
        /// <summary>
        /// 更新点击量
        /// </summary>
        public const string SQL_UPDATE_NUMBER = "UPDATE Abouts SET ClickNumber = @ClickNumber";
        #endregion

        #region 方法
        /// <summary>
        /// 新增
        /// </summary>
        public int Add(AboutsModel model, string sql)
        {
            // The model is handed over with sql so the data layer can work with the @-named values
            // of SQL_ADD; the int it returns is passed back unchanged.
            return dal.Add(model, sql);
        }

        /// <summary>
        /// 删除（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Del(string sql)
        {
            // Running SQL_DEL without an appended condition empties the whole table.
            return dal.Del(sql);
        }

        /// <summary>
        /// 修改（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Update(AboutsModel model, string sql)
        {
            return dal.Update(model, sql);
        }

        /// <summary>
        /// 取单条记录
        /// </summary>
        public AboutsModel GetInfo(string sql)
        {
            // Whatever the data layer returns for a query that matches no row is passed back as
            // is.
            return dal.GetInfo(sql);
        }

        /// <summary>
        /// 取列表
        /// </summary>
        public DataTable GetList(string sql)
        {
            return dal.GetList(sql);
        }
        #endregion
    }
}
