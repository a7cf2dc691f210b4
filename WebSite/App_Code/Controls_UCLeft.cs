/*
 * Builds the left-side menu. On the first request, Page_Load shows one of three panels chosen by
 * Stype and fills two public strings with HTML list items. One string links enabled product
 * categories to ProductList.aspx and the other links news types to NewsList.aspx. On a postback
 * both steps are skipped and the strings keep their empty defaults. Each query hands its filter
 * over through DBFilters.IFilter before GetList runs. A failure appends a localized error item
 * instead of throwing.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using OBNERIO.Bll;
using OBNERIO.Common;
using OBNERIO.DALOleDbServer;

public class Controls_UCLeft : System.Web.UI.UserControl
{
    protected Panel panClassify;
    protected Panel panNews;
    protected Panel panAbout;

    #region ==枚举==

    /// <summary>
    /// Page_Load maps News to panNews, About and ContactUs to panAbout, and every other value to
    /// panClassify.
    /// </summary>
    public enum ShowType
    {
        /// <summary>
        /// 产品
        /// </summary>
        Products,
     
        /// <summary>
        /// 新闻
        /// </summary>
        News,
     
        /// <summary>
        /// 关于我们
        /// </summary>
        About,
        
        /// <summary>
        /// 服务网络
        /// </summary>
        NetWork,
      
        /// <summary>
        /// 默认
        /// </summary>
        Default,
     
        /// <summary>
        /// 联系我们
        /// </summary>
        ContactUs 
    }

    #endregion

    #region ==公共属性==

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)(this.Context.Profile);
        }
    }

    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Holds only li elements, with no surrounding list tag.
    /// </summary>
    public string ClassListStr = string.Empty;

    public string NewsTypeListStr = string.Empty;

    public ShowType Stype { get; set; }

    #endregion

    #region ==生命周期==

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            switch (Stype)
            {
                case ShowType.News:
                    panNews.Visible = true;
                    break;
                case ShowType.About:
                case ShowType.ContactUs:
                    panAbout.Visible = true;
                    break;
                case ShowType.Products:
                case ShowType.NetWork:
                case ShowType.Default:
                default:
                    panClassify.Visible = true;
                    break;
            }

            ClassListStr = GetClassList();
            NewsTypeListStr = GetNewsTypeList();
        }
    }

    #endregion

    #region ==方法== 
   
    /// <summary>
    /// Only the Working flag is set on this filter, with no tree ordering, so every enabled
    /// category becomes a flat, unindented item.
    /// </summary>
    private string GetClassList()
    {
        StringBuilder sbList = new StringBuilder();
        try
        {
            ClassifyBll bll = new ClassifyBll();
            OBNERIO.DALOleDbServer.ClassifyObj.FileterSql filter = new OBNERIO.DALOleDbServer.ClassifyObj.FileterSql();
            filter.model.Working = true;    //需要启用
            OBNERIO.DALOleDbServer.DBFilters.IFilter = filter;

            System.Data.DataTable dt = bll.GetList(ClassifyBll.SQL_QUERY);         
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    // The name column is chosen per language by UserLanguage.GetIntField, cut to
                    // 30 by cutTitle, then HTML-encoded. The id goes into the query string as
                    // read.
                    sbList.Append("<li><a href=\"ProductList.aspx?cid=" + dr["ClassId"] + "\">" + HttpUtility.HtmlEncode(PublicClass.cutTitle(dr[UserLanguage.GetIntField("ClassName")].ToString(), 30)) + "</a></li>");
                }
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.EVENT, ex.ToString(), ClassifyBll.SQL_QUERY);
            // Items appended before the failure stay in place, followed by the error item.
            sbList.Append("<li>" + OBNERIO.International.ResourceManager.GetString("Common_Msg_Data_ReadFaied") + "</li>");
        }
        return sbList.ToString();
    }

    private string GetNewsTypeList()
    {
        StringBuilder sbList = new StringBuilder();
        try
        {
            TypesBll bll = new TypesBll();
            OBNERIO.DALOleDbServer.TypesObj.FileterSql filter = new OBNERIO.DALOleDbServer.TypesObj.FileterSql();
            // Belong "1" selects news types, the same value the type drop-down uses for
            // ShowType.New.
            filter.model.Belong = "1";  //新闻
            // Sorted ascending by OrderSort, with Id breaking ties.
            filter.OrderByField = new string[] { "OrderSort", "Id" };
            filter.OrderBySort = EnumClass.OrderByEnum.ASC.ToString();
            OBNERIO.DALOleDbServer.DBFilters.IFilter = filter;
            
            System.Data.DataTable dt = bll.GetList(TypesBll.SQL_QUERY);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    // The localized type name serves as both the tooltip and the link text.
                    sbList.Append("<li><a href=\"NewsList.aspx?nt=" + dr["Id"] + "\" title=\""+ dr[UserLanguage.GetIntField("TypeName")].ToString() +"\">" + dr[UserLanguage.GetIntField("TypeName")].ToString() + "</a></li>");
                }
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.EVENT, ex.ToString(), TypesBll.SQL_QUERY);
            sbList.Append("<li>" + OBNERIO.International.ResourceManager.GetString("Common_Msg_Data_ReadFaied") + "</li>");
        }
        return sbList.ToString();
    }

    #endregion
}
