using System.Data;
using OBNERIO.DALFactory;
using OBNERIO.Model;

namespace OBNERIO.Bll
{
    /// <summary>
    /// 新闻类型与来源业务逻辑类
    /// </summary>
    public class TypesBll
    {
        /// <summary>
        /// 数据层对象（创建时登记 DbHelper.Provider）
        /// </summary>
        private readonly ITypes dal = DataAccess.CreateTypes();

        #region SQL语句
        /// <summary>
        /// 查询
        /// </summary>
        public const string SQL_QUERY = "SELECT * FROM Types";
        /// <summary>
        /// 新增
        /// </summary>
        public const string SQL_ADD = "INSERT INTO Types (Belong, TypeNameCN, TypeNameUS, UpdateTime) VALUES (@Belong, @TypeNameCN, @TypeNameUS, @UpdateTime)";
        /// <summary>
        /// 修改
        /// </summary>
        public const string SQL_UPDATE = "UPDATE Types SET Belong = @Belong, TypeNameCN = @TypeNameCN, TypeNameUS = @TypeNameUS, UpdateTime = @UpdateTime";
        /// <summary>
        /// 删除
        /// </summary>
        public const string SQL_DEL = "DELETE FROM Types";
        /// <summary>
        /// 更新排序
        /// </summary>
        public const string SQL_UPDATE_SORT = "UPDATE Types SET OrderSort = @OrderSort";
        #endregion

        #region 方法
        /// <summary>
        /// 新增
        /// </summary>
        public int Add(TypesModel model, string sql)
        {
            return dal.Add(model, sql);
        }

        /// <summary>
        /// 删除（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Del(string sql)
        {
            return dal.Del(sql);
        }

        /// <summary>
        /// 修改（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Update(TypesModel model, string sql)
        {
            return dal.Update(model, sql);
        }

        /// <summary>
        /// 取单条记录
        /// </summary>
        public TypesModel GetInfo(string sql)
        {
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
