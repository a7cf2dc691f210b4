/*
 * Lists home-page image records in a repeater, ten per page with the highest Id first, and deletes
 * them one at a time or in bulk. Page_Load checks permission and, on the first request only, reads
 * page, act and id from the query string and binds the list. Both delete paths go through Del,
 * which reads the record first so its MaxPic file can be removed once the row delete succeeds.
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
using static OBNERIO.DALOleDbServer.FlashObj;

/// <summary>
/// 首页图片管理
/// </summary>
public partial class Admins_FlashList : System.Web.UI.Page
{
    FlashBll bll = new FlashBll();

    /// <summary>
    /// 参数控制
    /// </summary>
    private string VSAct
    {
        get
        {
            object objRes = this.ViewState["VSAct"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSAct"] = value;
        }
    }
    /// <summary>
    /// Page number from the query string, handed to PageClass.BindPage; empty when absent.
    /// </summary>
    private string VSPage
    {
        get
        {
            object objRes = this.ViewState["VSPage"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSPage"] = value;
        }
    }
    private string VSId
    {
        get
        {
            object objRes = this.ViewState["VSId"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSId"] = value;
        }
    }

    /// <summary>
    /// 默认加载
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerClass.CheckAdmin("0");//权限判断
        // Query values and the list are bound only on the first request; after a delete the alert
        // is given FlashList.aspx? as its target.
        if (!IsPostBack)
        {
            VSPage = PublicClass.GetQueryString("page");
            VSAct = PublicClass.GetQueryString("act");
            VSId = PublicClass.GetQueryString("id");

            BindList();
        }
    }
    /// <summary>
    /// 删除一行（回发）
    /// </summary>
    protected void lbtDel_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument carries the Id of the row whose delete link was clicked.
        DelOne(e.CommandArgument.ToString());
    }
    /// <summary>
    /// 删除选中的
    /// </summary>
    protected void btn_Del_Click(object sender, EventArgs e)
    {
        try
        {
            int iResult = 0;

            // Deletes each checked row in turn and stops at the first failure, logging that Id;
            // rows deleted before it stay deleted.
            foreach (RepeaterItem item in RepList.Items)
            {
                HtmlInputCheckBox cbx = (HtmlInputCheckBox)item.FindControl("fId");
                if (cbx != null && cbx.Checked)
                {
                    iResult = Del(cbx.Value.Trim());
                    if (iResult < 1)
                    {
                        LogClass.Add(LogClass.LogType.Operation, "ID：[" + cbx.Value.Trim() + "] 删除失败！", FlashBll.SQL_DEL);
                        break;
                    }
                }
            }

            // iResult holds only the last Del result, so with no boxes checked it stays 0 and the
            // failure alert is shown.
            if (iResult > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除成功！", DialogClass.AlartState.OK, "FlashList.aspx?");
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除失败！", DialogClass.AlartState.Error, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), FlashBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error, null);
        }
    }
    /// <summary>
    /// 绑定列表
    /// </summary>
    private void BindList()
    {
        try
        {
            FileterSql search = new FileterSql();
            search.OrderByField = new string[] { "Id" };
            search.OrderBySort = EnumClass.OrderByEnum.DESC.ToString();

            DBFilters.IFilter = search;

            DataTable dt = bll.GetList(FlashBll.SQL_QUERY);
            // With rows, BindPage binds the repeater to the current page at 10 rows per page and
            // returns the pager text. Otherwise the empty or null table is bound directly so the
            // repeater shows nothing, and the pager area shows the no-data message.
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                MyPage.Text = PageClass.BindPage(RepList, dt, dt.Rows.Count, 10, VSPage, 0, "FlashList.aspx?");

            }
            else
            {
                RepList.DataSource = dt;
                RepList.DataBind();

                MyPage.Text = "暂无数据！";
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), FlashBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error, null);
        }
    }
    /// <summary>
    /// 删除指定的
    /// </summary>
    /// <param name="_Id"></param>
    /// <returns></returns>
    private int Del(string _Id)
    {
        // Returns the number of rows deleted, or 0 when no record has this Id.
        int iResult = 0;
        FileterSql search = new FileterSql();
        search.model.Id = _Id;//指定条件
        DBFilters.IFilter = search;

        FlashModel model = bll.GetInfo(FlashBll.SQL_QUERY);
        if (model != null)
        {
            // A fresh filter with the same Id is assigned before the delete call, which also reads
            // DBFilters.IFilter.
            search = new FileterSql();
            search.model.Id = _Id;//指定条件
            DBFilters.IFilter = search;
            iResult = bll.Del(FlashBll.SQL_DEL);
            if (iResult > 0)
            {
                // The picture file is removed only after the row delete reports success, using the
                // path read before the row was deleted.
                PublicClass.DelFile(model.MaxPic);
            }
        }
        return iResult;
    }
    /// <summary>
    /// 删除一行
    /// </summary>
    /// <param name="_Id"></param>
    private void DelOne(string _Id)
    {
        try
        {
            // Used by the per-row link; reports the single outcome with an alert.
            int iResult = Del(_Id);
            if (iResult > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除成功！", DialogClass.AlartState.OK, "FlashList.aspx?");
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除失败！", DialogClass.AlartState.Error, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), FlashBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error, null);
        }
    }
}
