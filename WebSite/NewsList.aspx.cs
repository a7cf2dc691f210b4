/*
 * Lists news entries of one type with paging. On the first request, Page_LoadComplete copies the
 * page and nt query values into ViewState, sets the master page type and heading, then calls
 * BindList. BindList filters NewsBll by NewsType and orders by OrderSort then Id, descending. It
 * then passes the table and RepList to PageClass.BindPage, whose return value becomes the MyPage
 * text.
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

public partial class NewsList : System.Web.UI.Page
{
    /// <summary>
    /// VS－NT
    /// </summary>
    private string VSNT
    {
        get
        {
            object obj = ViewState["VSNT"];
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
            ViewState["VSNT"] = value;
        }
    }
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
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            VSPage = PublicClass.GetQueryString("page");
            VSNT = PublicClass.GetQueryString("nt");
            ((MyMasterPage)Master).Stype = MyMasterPage.ShowType.News;
            ((MyMasterPage)Master).SetHead(ResourceManager.GetString("Common_Menu_News"));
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
            NewsBll bll = new NewsBll();
            NewsObj.FileterSql fs = new NewsObj.FileterSql();
            fs.model.NewsType = VSNT;
            fs.OrderByField = new string[] { "OrderSort", "Id" };
            fs.OrderBySort = EnumClass.OrderByEnum.DESC.ToString();
            DBFilters.IFilter = fs;
            // The DBFilters assignment just above carries the criteria, because GetList receives
            // only the SQL constant.
            DataTable dt = bll.GetList(NewsBll.SQL_QUERY);
            if (null != dt && dt.Rows.Count > 0)
            {
                // The pager base URL keeps the encoded nt value and ends with '&', so more query
                // text can follow it.
                MyPage.Text = OBNERIO.Common.PageClass.BindPage(UserLanguage.CurrentLang, RepList, dt, dt.Rows.Count, 10,
                    VSPage, 0, "NewsList.aspx?nt=" + EncodeQueryValue(VSNT) + "&");
            }
            else
            {
                // With no rows the repeater is still bound, so it renders no items, and MyPage
                // shows the no-data message.
                RepList.DataSource = dt;
                RepList.DataBind();
                MyPage.Text = ResourceManager.GetString("Common_Msg_NotData");
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Info, ex.ToString(), NewsBll.SQL_QUERY);
            DialogClass.Alart.ShowAlart(HttpContext.Current, ResourceManager.GetString("Common_Msg_Operate_Failed"), DialogClass.AlartState.Error,
                         "Default.aspx");
        }
    }

    private static string EncodeQueryValue(string value)
    {
        // Null becomes an empty string. Apostrophes, which UrlEncode leaves unchanged, become %27,
        // so a b'c turns into a+b%27c.
        return HttpUtility.UrlEncode(value ?? string.Empty).Replace("'", "%27");
    }
}
