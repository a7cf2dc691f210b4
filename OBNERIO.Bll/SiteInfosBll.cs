/*
 * Reads and updates site settings through an ISiteInfos object from DataAccess.CreateSiteInfos; it
 * offers no add or delete, so the SiteInfos rows must already exist. SQL_QUERY_TOP1 reads only the
 * first row the database returns, and SQL_UPDATE has no WHERE clause, so without an appended
 * condition it writes the model's values to every row.
 */
using System.Data;
using OBNERIO.DALFactory;
using OBNERIO.Model;

namespace OBNERIO.Bll
{
    /// <summary>
    /// 网站设置业务逻辑类
    /// </summary>
    public class SiteInfosBll
    {
        /// <summary>
        /// 数据层对象（创建时登记 DbHelper.Provider）
        /// </summary>
        private readonly ISiteInfos dal = DataAccess.CreateSiteInfos();

        #region SQL语句
        /// <summary>
        /// 查询
        /// </summary>
        public const string SQL_QUERY = "SELECT * FROM SiteInfos";
        /// <summary>
        /// 查询第一条
        /// </summary>
        public const string SQL_QUERY_TOP1 = "SELECT TOP 1 * FROM SiteInfos";
        /// <summary>
        /// 修改（序列号不在表单中）
        /// </summary>
        public const string SQL_UPDATE = "UPDATE SiteInfos SET AddressCN = @AddressCN, AddressUS = @AddressUS, CheckMessages = @CheckMessages, CompanyNameCN = @CompanyNameCN, CompanyNameUS = @CompanyNameUS, Email = @Email, Fax = @Fax, IcpNumber = @IcpNumber, SiteDescriptionCN = @SiteDescriptionCN, SiteDescriptionUS = @SiteDescriptionUS, SiteKeyCN = @SiteKeyCN, SiteKeyUS = @SiteKeyUS, SiteTitleCN = @SiteTitleCN, SiteTitleUS = @SiteTitleUS, SiteUrl = @SiteUrl, Telephone = @Telephone, ViewFlagCN = @ViewFlagCN, ViewFlagUS = @ViewFlagUS, ZipCode = @ZipCode";
        #endregion

        #region 方法
        /// <summary>
        /// 修改（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Update(SiteInfosModel model, string sql)
        {
            return dal.Update(model, sql);
        }

        /// <summary>
        /// 取单条记录
        /// </summary>
        public SiteInfosModel GetInfo(string sql)
        {
            // Pair with SQL_QUERY_TOP1 to get one settings record even if the table holds several
            // rows.
            return dal.GetInfo(sql);
        }
        #endregion
    }
}
