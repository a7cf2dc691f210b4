/*
 * Forwards each Classify operation to an IClassify object from DataAccess.CreateClassify and holds
 * the SQL text used with it. SQL_ADD writes ClassId, but SQL_UPDATE leaves it out of its SET list,
 * so an update never changes a category's ClassId. The products view in ProductsBll joins on that
 * column, so existing products keep pointing at the same category after an update.
 */
using System.Data;
using OBNERIO.DALFactory;
using OBNERIO.Model;

namespace OBNERIO.Bll
{
    /// <summary>
    /// 产品分类业务逻辑类
    /// </summary>
    public class ClassifyBll
    {
        /// <summary>
        /// 数据层对象（创建时登记 DbHelper.Provider）
        /// </summary>
        private readonly IClassify dal = DataAccess.CreateClassify();

        #region SQL语句
        /// <summary>
        /// 查询
        /// </summary>
        public const string SQL_QUERY = "SELECT * FROM Classify";
        /// <summary>
        /// 新增
        /// </summary>
        public const string SQL_ADD = "INSERT INTO Classify (ClassId, ClassList, ClassNameCN, ClassNameUS, ClassPre, ClassTj, Working) VALUES (@ClassId, @ClassList, @ClassNameCN, @ClassNameUS, @ClassPre, @ClassTj, @Working)";
        /// <summary>
        /// 修改
        /// </summary>
        public const string SQL_UPDATE = "UPDATE Classify SET ClassList = @ClassList, ClassNameCN = @ClassNameCN, ClassNameUS = @ClassNameUS, ClassPre = @ClassPre, ClassTj = @ClassTj, Working = @Working";
        /// <summary>
        /// 删除
        /// </summary>
        public const string SQL_DEL = "DELETE FROM Classify";
        #endregion

        #region 方法
        /// <summary>
        /// 新增
        /// </summary>
        public int Add(ClassifyModel model, string sql)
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
        public int Update(ClassifyModel model, string sql)
        {
            // SQL_UPDATE has no WHERE clause, so unless a condition is appended every category
            // receives the model's values.
            return dal.Update(model, sql);
        }

        /// <summary>
        /// 取单条记录
        /// </summary>
        public ClassifyModel GetInfo(string sql)
        {
            return dal.GetInfo(sql);
        }

        /// <summary>
        /// 取列表
        /// </summary>
        public DataTable GetList(string sql)
        {
            // The DataTable from the data layer comes back unchanged; the sql alone decides
            // columns, order and filtering.
            return dal.GetList(sql);
        }
        #endregion
    }
}
