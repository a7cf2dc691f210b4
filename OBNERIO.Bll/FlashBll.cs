using System.Data;
using OBNERIO.DALFactory;
using OBNERIO.Model;

namespace OBNERIO.Bll
{
    /// <summary>
    /// 首页图片业务逻辑类
    /// </summary>
    public class FlashBll
    {
        /// <summary>
        /// 数据层对象（创建时登记 DbHelper.Provider）
        /// </summary>
        private readonly IFlash dal = DataAccess.CreateFlash();

        #region SQL语句
        /// <summary>
        /// 查询
        /// </summary>
        public const string SQL_QUERY = "SELECT * FROM Flash";
        /// <summary>
        /// 新增
        /// </summary>
        public const string SQL_ADD = "INSERT INTO Flash (DescriptionCN, DescriptionUS, LinkUrl, MaxPic) VALUES (@DescriptionCN, @DescriptionUS, @LinkUrl, @MaxPic)";
        /// <summary>
        /// 修改
        /// </summary>
        public const string SQL_UPDATE = "UPDATE Flash SET DescriptionCN = @DescriptionCN, DescriptionUS = @DescriptionUS, LinkUrl = @LinkUrl, MaxPic = @MaxPic";
        /// <summary>
        /// 删除
        /// </summary>
        public const string SQL_DEL = "DELETE FROM Flash";
        #endregion

        #region 方法
        /// <summary>
        /// 新增
        /// </summary>
        public int Add(FlashModel model, string sql)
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
        public int Update(FlashModel model, string sql)
        {
            return dal.Update(model, sql);
        }

        /// <summary>
        /// 取单条记录
        /// </summary>
        public FlashModel GetInfo(string sql)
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
