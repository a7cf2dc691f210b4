/*
 * Shows one product picked by the id query-string value. On the first request, Page_Load saves the
 * id in ViewState and sets the master page type, then Page_LoadComplete calls BindOne. BindOne
 * loads the row through SQL_VIEW_QUERY, copies its fields into a Hashtable kept as VSHtInfo, and
 * uses the product name as the heading. A missing row alerts toward ProductList.aspx, and an
 * exception is logged and alerted toward Default.aspx.
 */
#define Debug

using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OBNERIO.Common;
using OBNERIO.Bll;
using OBNERIO.Model;
using OBNERIO.International;
using OBNERIO.DALOleDbServer;

public partial class ProductView : System.Web.UI.Page
{
    /// <summary>
    /// VS－ID
    /// </summary>
    private string VSId
    {
        get
        {
            object obj = ViewState["VSId"];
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
            ViewState["VSId"] = value;
        }
    }
    /// <summary>
    /// VSHtInfo-显示信息
    /// </summary>
    public System.Collections.Hashtable VSHtInfo
    {
        get
        {
            // Without a stored table, a new empty one is returned, so the Count check in BindOne
            // sees 0 rather than null.
            object obj = ViewState["VSHtInfo"];
            if (null != obj)
            {

                return (Hashtable)obj;
            }
            else
            {
                return new Hashtable();
            }
        }
        set
        {
            ViewState["VSHtInfo"] = value;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The id is set in Page_Load so VSId is ready when BindOne runs during LoadComplete.
            VSId = PublicClass.GetQueryString("id");
            ((MyMasterPage)Master).Stype = MyMasterPage.ShowType.Products;
        }
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BindOne();
        }
    }
    private void BindOne()
    {
        try
        {
            if (VSHtInfo == null || VSHtInfo.Count == 0)
            {
                Hashtable myHtInfo = new Hashtable();
                ProductsBll bll = new ProductsBll();
                ProductsObj.FileterSql fs = new ProductsObj.FileterSql();
                fs.model.Id = VSId;
                // GetList takes only the SQL constant, so the id criterion travels through
                // DBFilters, and this line must stay before the call.
                DBFilters.IFilter = fs;
                DataTable dt = bll.GetList(ProductsBll.SQL_VIEW_QUERY);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Columns passed through UserLanguage.GetIntField depend on its result. Id,
                    // MinPic, MaxPic, ProductNo and AddTime are read by fixed name.
                    myHtInfo.Add("Content", dt.Rows[0][UserLanguage.GetIntField("Content")].ToString());
                    myHtInfo.Add("Id", dt.Rows[0]["Id"].ToString());
                    myHtInfo.Add("Maker", dt.Rows[0][UserLanguage.GetIntField("Maker")].ToString());
                    myHtInfo.Add("MinPic", dt.Rows[0]["MinPic"].ToString());
                    myHtInfo.Add("MaxPic", dt.Rows[0]["MaxPic"].ToString());
                    myHtInfo.Add("Price", dt.Rows[0][UserLanguage.GetIntField("Price")].ToString());
                    myHtInfo.Add("ProductModel", dt.Rows[0][UserLanguage.GetIntField("ProductModel")].ToString());
                    myHtInfo.Add("ProductName", dt.Rows[0][UserLanguage.GetIntField("ProductName")].ToString());
                    myHtInfo.Add("ProductNo", dt.Rows[0]["ProductNo"].ToString());
                    // The ClassId key is filled from the ClassName column, so readers of that key
                    // get the class name.
                    myHtInfo.Add("ClassId", dt.Rows[0][UserLanguage.GetIntField("ClassName")].ToString());
                    // AddTime is stored already formatted by GetTimeFormat with 0. Every other
                    // value is the raw column text.
                    myHtInfo.Add("AddTime", PublicClass.GetTimeFormat(dt.Rows[0]["AddTime"].ToString(), 0));
                    ((MyMasterPage)Master).SetHead(myHtInfo["ProductName"].ToString());
                    VSHtInfo = myHtInfo;
                }
                else
                {
                    DialogClass.Alart.ShowAlart(HttpContext.Current, ResourceManager.GetString("Common_Msg_Data_NotFind"), DialogClass.AlartState.Error,
                         "ProductList.aspx");
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            // The log entry holds the exception text together with the view query constant.
            LogClass.Add(LogClass.LogType.Info, ex.ToString(), ProductsBll.SQL_VIEW_QUERY);
            DialogClass.Alart.ShowAlart(HttpContext.Current, ResourceManager.GetString("Common_Msg_Operate_Failed"), DialogClass.AlartState.Error,
                         "Default.aspx");
        }
    }
}
