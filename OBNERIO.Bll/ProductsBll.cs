/*
 * Forwards each Products operation to an IProducts object from DataAccess.CreateProducts and holds
 * the SQL text used with it. SQL_VIEW_QUERY left-joins Classify on ClassId and wraps the result as
 * ProductsView, so callers can filter or sort on ClassNameCN, ClassNameUS or ClassList by
 * appending a clause. SQL_UPDATE, SQL_DEL, SQL_UPDATE_SORT and SQL_UPDATE_NUMBER have no WHERE
 * clause, so the condition the caller appends decides which rows change.
 */
using System.Data;
using OBNERIO.DALFactory;
using OBNERIO.Model;

namespace OBNERIO.Bll
{
    /// <summary>
    /// 产品业务逻辑类
    /// </summary>
    public class ProductsBll
    {
        /// <summary>
        /// 数据层对象（创建时登记 DbHelper.Provider）
        /// </summary>
        private readonly IProducts dal = DataAccess.CreateProducts();

        #region SQL语句
        /// <summary>
        /// 查询
        /// </summary>
        public const string SQL_QUERY = "SELECT * FROM Products";
        /// <summary>
        /// 查询（含分类名称与分类路径）
        /// </summary>
        public const string SQL_VIEW_QUERY = "SELECT * FROM (SELECT Products.*, Classify.ClassNameCN, Classify.ClassNameUS, Classify.ClassList FROM Products LEFT JOIN Classify ON Products.ClassId = Classify.ClassId) AS ProductsView";
        /// <summary>
        /// 新增
        /// </summary>
        public const string SQL_ADD = "INSERT INTO Products (ClassId, ClickNumber, ContentCN, ContentUS, MakerCN, MakerUS, MaxPic, MinPic, PriceCN, PriceUS, ProductModelCN, ProductModelUS, ProductNameCN, ProductNameUS, ProductNo) VALUES (@ClassId, @ClickNumber, @ContentCN, @ContentUS, @MakerCN, @MakerUS, @MaxPic, @MinPic, @PriceCN, @PriceUS, @ProductModelCN, @ProductModelUS, @ProductNameCN, @ProductNameUS, @ProductNo)";
        /// <summary>
        /// 修改
        /// </summary>
        public const string SQL_UPDATE = "UPDATE Products SET ClassId = @ClassId, ClickNumber = @ClickNumber, ContentCN = @ContentCN, ContentUS = @ContentUS, MakerCN = @MakerCN, MakerUS = @MakerUS, MaxPic = @MaxPic, MinPic = @MinPic, PriceCN = @PriceCN, PriceUS = @PriceUS, ProductModelCN = @ProductModelCN, ProductModelUS = @ProductModelUS, ProductNameCN = @ProductNameCN, ProductNameUS = @ProductNameUS, ProductNo = @ProductNo";
        /// <summary>
        /// 删除
        /// </summary>
        public const string SQL_DEL = "DELETE FROM Products";
        /// <summary>
        /// 更新排序
        /// </summary>
        public const string SQL_UPDATE_SORT = "UPDATE Products SET OrderSort = @OrderSort";
        /// <summary>
        /// 更新点击量
        /// </summary>
        public const string SQL_UPDATE_NUMBER = "UPDATE Products SET ClickNumber = @ClickNumber";
        #endregion

        #region 方法
        /// <summary>
        /// 新增
        /// </summary>
        public int Add(ProductsModel model, string sql)
        {
            return dal.Add(model, sql);
        }

        /// <summary>
        /// 删除（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Del(string sql)
        {
            // Without an appended condition SQL_DEL removes every product.
            return dal.Del(sql);
        }

        /// <summary>
        /// 修改（条件取自 DBFilters.IFilter）
        /// </summary>
        public int Update(ProductsModel model, string sql)
        {
            // SQL_UPDATE also writes ClickNumber from the model, so a model holding an older count
            // replaces the stored one; SQL_UPDATE_NUMBER changes that column alone.
            return dal.Update(model, sql);
        }

        /// <summary>
        /// 取单条记录
        /// </summary>
        public ProductsModel GetInfo(string sql)
        {
            return dal.GetInfo(sql);
        }

        /// <summary>
        /// 取列表
        /// </summary>
        public DataTable GetList(string sql)
        {
            // With SQL_VIEW_QUERY, a product whose ClassId matches no category still appears with
            // its class columns DBNull; ClassList here comes from Classify, not Products.
            return dal.GetList(sql);
        }
        #endregion
    }
}
