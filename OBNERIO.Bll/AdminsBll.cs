/*
 * Passes operations on the Admins table straight through to an IAdmins data object, which
 * DataAccess.CreateAdmins creates with each instance. Callers supply the SQL text, usually one of
 * the public constants here with a condition appended. Results come back from the data object
 * unchanged.
 */
using System.Data;
using OBNERIO.DALFactory;
using OBNERIO.Model;

namespace OBNERIO.Bll
{
    /// <summary>
    /// 管理员业务逻辑类
    /// </summary>
    public class AdminsBll
    {
        /// <summary>
        /// 数据层对象（创建时登记 DbHelper.Provider）
        /// </summary>
        private readonly IAdmins dal = DataAccess.CreateAdmins();

        #region SQL语句
        /// <summary>
        /// 查询
        /// </summary>
        public const string SQL_QUERY = "SELECT * FROM Admins";
        /// <summary>
        /// 新增
        /// </summary>
        public const string SQL_ADD = "INSERT INTO Admins (AdminName, AdminPurview, AdminPwd, UserName, Working) VALUES (@AdminName, @AdminPurview, @AdminPwd, @UserName, @Working)";
        /// <summary>
        /// 修改
        /// </summary>
        public const string SQL_UPDATE = "UPDATE Admins SET AdminName = @AdminName, AdminPurview = @AdminPurview, AdminPwd = @AdminPwd, UserName = @UserName, Working = @Working";
        /// <summary>
        /// 删除
        /// </summary>
        public const string SQL_DEL = "DELETE FROM Admins";
        #endregion

        #region 方法
        /// <summary>
        /// 新增
        /// </summary>
        public int Add(AdminsModel model, string sql)
        {
            // The model and sql go to the data object as given, and its int result is returned as
            // is.
            return dal.Add(model, sql);
        }

        /// <summary>
        /// 删除（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Del(string sql)
        {
            // SQL_DEL has no WHERE clause, so the caller appends any condition to sql.
            return dal.Del(sql);
        }

        /// <summary>
        /// 修改（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Update(AdminsModel model, string sql)
        {
            // SQL_UPDATE has no WHERE clause either, so the caller appends the condition to sql.
            return dal.Update(model, sql);
        }

        /// <summary>
        /// 取单条记录
        /// </summary>
        public AdminsModel GetInfo(string sql)
        {
            // The AdminsModel comes straight from the data object, with no check here.
            return dal.GetInfo(sql);
        }

        /// <summary>
        /// 取列表
        /// </summary>
        public DataTable GetList(string sql)
        {
            // The DataTable comes straight from dal.GetList for the caller's sql.
            return dal.GetList(sql);
        }
        #endregion
    }
}
