/*
 * Shows one About entry picked by the id query-string value. On the first request,
 * Page_LoadComplete saves the id in ViewState and calls BindOne. BindOne filters AboutsBll on
 * AboutIndex and copies the first row's fields into a Hashtable. That table is kept in ViewState
 * as VSHtInfo, and its name becomes the master page heading. A missing row or any exception gives
 * an error alert that targets Default.aspx.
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

public partial class About : System.Web.UI.Page
{
    /// <summary>
    /// VS－ID
    /// </summary>
    private string VSId
    {
        get
        {
            // The id is saved on the first request. Until it is set, the getter returns an empty
            // string rather than null.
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
    /// VSHtInfo-显示信息
    /// </summary>
    public System.Collections.Hashtable VSHtInfo
    {
        get
        {
            // With nothing stored, a fresh empty Hashtable is returned, so callers see Count 0
            // instead of null. Items added to that fresh table are lost unless it is assigned
            // back.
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
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The id is read from the query string only on the first request, and postbacks keep
            // the ViewState copy.
            VSId = PublicClass.GetQueryString("id");
            BindOne();
        }
    }
    private void BindOne()
    {
        try
        {
            // The getter never yields null, so an empty VSHtInfo, with Count 0, is what marks the
            // entry as not yet loaded.
            if (VSHtInfo == null || VSHtInfo.Count == 0)
            {
                Hashtable myHtInfo = new Hashtable();
                AboutsBll bll = new AboutsBll();
                AboutsObj.FileterSql fs = new AboutsObj.FileterSql();
                fs.model.AboutIndex = VSId;
                // GetList receives only the SQL constant, so the criteria reach it through this
                // DBFilters assignment, which must come before the call.
                DBFilters.IFilter = fs;
                DataTable dt = bll.GetList(AboutsBll.SQL_QUERY);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The content and name columns are chosen through UserLanguage.GetIntField.
                    // The CN and US name columns are read by fixed name, and every value is stored
                    // as a string.
                    myHtInfo.Add("AboutContent", dt.Rows[0][UserLanguage.GetIntField("AboutContent")].ToString());
                    myHtInfo.Add("AboutName", dt.Rows[0][UserLanguage.GetIntField("AboutName")].ToString());
                    myHtInfo.Add("AboutNameCN", dt.Rows[0]["AboutNameCN"].ToString());
                    myHtInfo.Add("AboutNameUS", dt.Rows[0]["AboutNameUS"].ToString());
                    myHtInfo.Add("AddTime", dt.Rows[0]["AddTime"].ToString());
                    myHtInfo.Add("ClickNumber", dt.Rows[0]["ClickNumber"].ToString());
                    myHtInfo.Add("Id", dt.Rows[0]["Id"].ToString());
                    ((MyMasterPage)Master).SetHead(myHtInfo["AboutName"].ToString());
                    VSHtInfo = myHtInfo;
                }
                else
                {
                    DialogClass.Alart.ShowAlart(HttpContext.Current, ResourceManager.GetString("Common_Msg_Data_NotFind"), DialogClass.AlartState.Error,
                         "Default.aspx");
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Info, ex.ToString(), AboutsBll.SQL_QUERY);
            DialogClass.Alart.ShowAlart(HttpContext.Current, ResourceManager.GetString("Common_Msg_Operate_Failed"), DialogClass.AlartState.Error,
                         "Default.aspx");
        }
    }
}
