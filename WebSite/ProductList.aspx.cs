/*
 * Lists products with paging, filtered by the cid and title query values. On the first request,
 * Page_LoadComplete stores page, type, cid and title in ViewState, sets the master page type and
 * heading, then calls BindList. BindList filters ProductsBll by ProductNameCN and ClassId and
 * orders by OrderSort then Id, descending. It passes the table and RepList to PageClass.BindPage,
 * whose result becomes the MyPage text. Any exception is logged and alerted toward Default.aspx.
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
using OBNERIO.Common;
using OBNERIO.Bll;
using OBNERIO.Model;
using OBNERIO.DALOleDbServer;
using OBNERIO.International;

public partial class ProductList : System.Web.UI.Page
{
    /// <summary>
    /// VS－Page
    /// </summary>
    private string VSPage
    {
        get
        {
            object obj = ViewState["VSPage"];
            if (null != obj)
            {
                return (string)obj;
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            ViewState["VSPage"] = value;
        }
    }

    /// <summary>
    /// VS-TYPE
    /// </summary>
    private string VSType
    {
        get
        {
            object obj = ViewState["VSType"];
            if (null != obj)
            {
                return (string)obj;
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            ViewState["VSType"] = value;
        }
    }

    /// <summary>
    /// VS-CId
    /// </summary>
    private string VSCId
    {
        get
        {
            object obj = ViewState["VSCId"];
            if (null != obj)
            {
                return (string)obj;
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            ViewState["VSCId"] = value;
        }
    }

    /// <summary>
    /// VS-Title
    /// </summary>
    private string VSTitle
    {
        get
        {
            object obj = ViewState["VSTitle"];
            if (null != obj)
            {
                return (string)obj;
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            ViewState["VSTitle"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Values are read from the query string once and kept in ViewState, so postbacks reuse
            // them without reading the URL again.
            VSPage = PublicClass.GetQueryString("page");
            VSType = PublicClass.GetQueryString("type");
            VSCId = PublicClass.GetQueryString("cid");
            VSTitle = PublicClass.GetQueryString("title");
            ((MyMasterPage)Master).Stype = MyMasterPage.ShowType.Products;
            ((MyMasterPage)Master).SetHead(ResourceManager.GetString("Common_Menu_Products"));
            BindList();
        }
    }
    /// <summary>
    /// 绑定列表
    /// </summary>
    private void BindList()
    {
        try
        {
            ProductsBll bll = new ProductsBll();
            ProductsObj.FileterSql fs = new ProductsObj.FileterSql();
            // The title value filters on the ProductNameCN column, and cid filters on ClassId. The
            // getters turn a stored null into an empty string, so neither is null here.
            fs.model.ProductNameCN = VSTitle;
            fs.model.ClassId = VSCId;
            fs.OrderByField = new string[] { "OrderSort", "Id" };
            fs.OrderBySort = EnumClass.OrderByEnum.DESC.ToString();
            // GetList takes only the SQL constant, so these criteria travel through this DBFilters
            // assignment, which has to come first.
            DBFilters.IFilter = fs;
            DataTable dt = bll.GetList(ProductsBll.SQL_QUERY);
            if (null != dt && dt.Rows.Count > 0)
            {
                // The pager base URL repeats cid and title, each encoded, and ends with '&'. With
                // cid 3 and title x y it becomes ProductList.aspx?cid=3&title=x+y&.
                MyPage.Text = OBNERIO.Common.PageClass.BindPage(UserLanguage.CurrentLang, RepList, dt, dt.Rows.Count, 5,
                    VSPage, 0, "ProductList.aspx?cid=" + EncodeQueryValue(VSCId) + "&title=" + EncodeQueryValue(VSTitle) + "&");
            }
            else
            {
                // With no rows, RepList is bound anyway so it shows no items, and MyPage gets the
                // no-data message instead of pager text.
                RepList.DataSource = dt;
                RepList.DataBind();
                MyPage.Text = ResourceManager.GetString("Common_Msg_NotData");
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Info, ex.ToString(), ProductsBll.SQL_QUERY);
            DialogClass.Alart.ShowAlart(HttpContext.Current, ResourceManager.GetString("Common_Msg_Operate_Failed"), DialogClass.AlartState.Error,
                         "Default.aspx");
        }
    }

    private static string EncodeQueryValue(string value)
    {
        // Null turns into an empty string, and apostrophes, which UrlEncode leaves unchanged,
        // become %27 so they cannot end a quoted URL in the markup.
        return HttpUtility.UrlEncode(value ?? string.Empty).Replace("'", "%27");
    }
}
