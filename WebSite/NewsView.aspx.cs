/*
 * Shows one news entry picked by the id query-string value. On the first request, Page_Load saves
 * the id and sets the master page type, then Page_LoadComplete calls BindOne. BindOne rejects an
 * id that is not numeric or is longer than seven characters. Otherwise it loads the row through
 * SQL_VIEW_QUERY, keeps its fields in VSHtInfo and sets the heading. A missing row alerts toward
 * NewsList.aspx, and an exception alerts toward Default.aspx.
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
using OBNERIO.DALOleDbServer;
using OBNERIO.International;

public partial class NewsView : System.Web.UI.Page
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
            // A missing entry yields a new empty table, never null, so Count 0 is the sign that
            // nothing has been loaded yet.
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
            // The id is stored in Page_Load so that it is already set when BindOne reads it during
            // LoadComplete.
            VSId = PublicClass.GetQueryString("id");
            ((MyMasterPage)Master).Stype = MyMasterPage.ShowType.News;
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
        // Only short numeric ids reach the query. Seven digits allow at most 9999999, so 1234567
        // passes the length test while 12345678 fails it.
        if (!PublicClass.IsNumber(VSId) || VSId.Length > 7)
        {
            DialogClass.Alart.ShowAlart(HttpContext.Current, ResourceManager.GetString("Common_Msg_DataFormatError"), DialogClass.AlartState.Error, "Default.aspx");
            return;
        }
        try
        {
            if (VSHtInfo == null || VSHtInfo.Count == 0)
            {
                Hashtable myHtInfo = new Hashtable();
                NewsBll bll = new NewsBll();
                NewsObj.FileterSql fs = new NewsObj.FileterSql();
                fs.model.Id = VSId;
                DBFilters.IFilter = fs;
                // The id criterion reaches this query only through the DBFilters assignment above,
                // so that assignment must stay before the call.
                DataTable dt = bll.GetList(NewsBll.SQL_VIEW_QUERY);
                if (dt != null && dt.Rows.Count > 0)
                {
                    myHtInfo.Add("AddTime", dt.Rows[0]["AddTime"].ToString());
                    myHtInfo.Add("Content", dt.Rows[0][UserLanguage.GetIntField("Content")].ToString());
                    myHtInfo.Add("NewsName", dt.Rows[0][UserLanguage.GetIntField("NewsName")].ToString());
                    myHtInfo.Add("Id", dt.Rows[0]["Id"].ToString());
                    myHtInfo.Add("ClickNumber", dt.Rows[0]["ClickNumber"].ToString());
                    // The Source key is filled from the column that UserLanguage.GetIntField
                    // returns for TypeName.
                    myHtInfo.Add("Source", dt.Rows[0][UserLanguage.GetIntField("TypeName")].ToString());
                    ((MyMasterPage)Master).SetHead(myHtInfo["NewsName"].ToString());
                    VSHtInfo = myHtInfo;
                }
                else
                {
                    DialogClass.Alart.ShowAlart(HttpContext.Current, ResourceManager.GetString("Common_Msg_Data_NotFind"), DialogClass.AlartState.Error,
                         "NewsList.aspx");
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Info, ex.ToString(), NewsBll.SQL_VIEW_QUERY);
            DialogClass.Alart.ShowAlart(HttpContext.Current, ResourceManager.GetString("Common_Msg_Operate_Failed"), DialogClass.AlartState.Error,
                         "Default.aspx");
        }
    }
}
