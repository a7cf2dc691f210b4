/*
 * Lists type records for the belong value from the query string. The admin can delete single or
 * checked rows, or save new sort values for checked rows. Query values are copied into
 * ViewState-backed properties on first load, so they survive postbacks and ListUrl can rebuild the
 * return address with the same name and belong. Each database call assigns a filter to the static
 * DBFilters.IFilter just before calling TypesBll. Delete and sort handlers report through an alert
 * that redirects to ListUrl on success.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OBNERIO.Bll;
using OBNERIO.Common;
using OBNERIO.DALOleDbServer;
using OBNERIO.Model;
using DALOleDbServer = OBNERIO.DALOleDbServer;
/// <summary>
///TypesList 的摘要说明
/// </summary>
public partial class Admins_TypesList : System.Web.UI.Page
{
    TypesBll bll = new TypesBll();
    /// <summary>
    /// Each VS property reads ViewState and returns an empty string when the key was never set, so
    /// reads give "" rather than null.
    /// </summary>
    private string VSAct
    {
        get
        {
            if (ViewState["VSAct"] != null)
            {
                return ViewState["VSAct"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["VSAct"] = value;
        }
    }
    private string VSPage
    {
        get
        {
            if (ViewState["VSPage"] != null)
            {
                return ViewState["VSPage"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["VSPage"] = value;
        }
    }
    private string VSId
    {
        get
        {
            if (ViewState["VSId"] != null)
            {
                return ViewState["VSId"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["VSId"] = value;
        }
    }
    public string VSBelong
    {
        get
        {
            if (ViewState["VSBelong"] != null)
            {
                return ViewState["VSBelong"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["VSBelong"] = value;
        }
    }
    private string VSName
    {
        get
        {
            if (ViewState["VSName"] != null)
            {
                return ViewState["VSName"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["VSName"] = value;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs on every request, postbacks included, before any data access.
        PowerClass.CheckAdmin("3");
        if (!Page.IsPostBack)
        {
            VSPage = PublicClass.GetQueryString("page");
            VSAct = PublicClass.GetQueryString("act");
            VSId = PublicClass.GetQueryString("id");
            VSBelong = PublicClass.GetQueryString("belong");
            VSName = PublicClass.GetQueryString("name");
            this.BindList();
        }
    }
    /// <summary>
    /// 删除单个（回发）
    /// </summary>
    protected void lbtDel_Command(object sender, CommandEventArgs e)
    {
        // DelOne catches and logs exceptions itself, so this handler has no try block of its own.
        DelOne(e.CommandArgument.ToString());
    }
    protected void btn_Del_Click(object sender, EventArgs e)
    {
        try
        {
            // As in the admin list, count keeps only the last Del result. The first checked row
            // that deletes nothing stops the loop, and if no row is checked count stays 0 and the
            // failure alert shows.
            int count = 0;
            foreach (RepeaterItem ri in RepList.Items)
            {
                HtmlInputCheckBox fId = (HtmlInputCheckBox)ri.FindControl("fId");
                if (fId != null && fId.Checked)
                {
                    count = Del(fId.Value.Trim());
                    if (count == 0)
                    {
                        break;
                    }
                }
            }
            if (count > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除成功！", DialogClass.AlartState.成功, ListUrl());
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除失败！", DialogClass.AlartState.失败, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), TypesBll.SQL_DEL);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.失败, null);
        }
    }
    protected void btn_Sort_Click(object sender, EventArgs e)
    {
        try
        {
            foreach (RepeaterItem ri in RepList.Items)
            {
                HtmlInputCheckBox fId = (HtmlInputCheckBox)ri.FindControl("fId");
                HtmlInputText txtOrderSort = (HtmlInputText)ri.FindControl("txtOrderSort");
                if (fId != null && fId.Checked)
                {
                    UpdateSort(fId.Value.Trim(), txtOrderSort.Value.Trim());
                }
            }
            // Success is shown after the loop whatever each UpdateSort did, since failed updates
            // are only logged; only an exception changes the message.
            DialogClass.Alart.ShowAlart(HttpContext.Current, "成功更新排序！", DialogClass.AlartState.成功, ListUrl());
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), TypesBll.SQL_DEL);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.失败, null);
        }
    }
    /// <summary>
    /// 绑定
    /// </summary>
    private void BindList()
    {
        try
        {
            TypesObj.FileterSql fs = new TypesObj.FileterSql();
            // Only rows whose Belong matches the stored query value are listed, ordered by Id
            // ascending.
            fs.model.Belong = VSBelong;
            fs.OrderByField = new string[] { "Id" };
            fs.OrderBySort = EnumClass.OrderByEnum.ASC.ToString();
            DALOleDbServer.DBFilters.IFilter = fs;
            DataTable dt = bll.GetList(TypesBll.SQL_QUERY);
            if (dt != null && dt.Rows.Count > 0)
            {
                // The stored page number and ListUrl, which ends in "&", go to the pager so its
                // links keep name and belong.
                this.MyPage.Text = PageClass.BindPage(this.RepList, dt, dt.Rows.Count, 7, VSPage, 0, ListUrl());
            }
            else
            {
                // A null or empty table is still bound so the repeater clears before the no-data
                // text is shown.
                RepList.DataSource = dt;
                RepList.DataBind();
                this.MyPage.Text = "暂无数据！";
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), TypesBll.SQL_QUERY);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.失败, null);
        }
    }
    /// <summary>
    /// Returns the count TypesBll.Del reports for the Id. A count below 1 is logged, and exceptions
    /// reach the caller.
    /// </summary>
    private int Del(string _Id)
    {
        int result = 0;
        TypesObj.FileterSql fs = new TypesObj.FileterSql();
        fs.model.Id = _Id;
        DALOleDbServer.DBFilters.IFilter = fs;
        result = bll.Del(TypesBll.SQL_DEL);
        if (result < 1)
        {
            LogClass.Add(LogClass.LogType.失败, "[" + _Id + "]删除失败！", TypesBll.SQL_DEL);
        }
        return result;
    }
    private void DelOne(string _Id)
    {
        try
        {
            // On success the redirect goes to ListUrl, so the list reopens with the same name and
            // belong.
            if (Del(_Id) > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除成功！", DialogClass.AlartState.成功, ListUrl());
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除失败！", DialogClass.AlartState.失败, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), TypesBll.SQL_DEL);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.失败, null);
        }
    }
    private string ListUrl()
    {
        // Both values are URL-encoded, so name "a b" becomes "a+b"; an unset value gives an empty
        // parameter.
        return "TypesList.aspx?name=" + HttpUtility.UrlEncode(VSName) + "&belong=" + HttpUtility.UrlEncode(VSBelong) + "&";
    }
    /// <summary>
    /// 更新排序
    /// </summary>
    /// <param name="_Id"></param>
    /// <param name="_sort"></param>
    private void UpdateSort(string _Id, string _sort)
    {
        // Any non-numeric sort value, including an empty box, is replaced by "1000" before saving;
        // "15" is kept as "15".
        if (!PublicClass.IsNumber(_sort))
        {
            _sort = "1000";
        }
        // The model carries only OrderSort; the row is chosen by the Id filter and written with
        // the sort-only SQL.
        TypesModel model = new TypesModel();
        TypesObj.FileterSql fs = new TypesObj.FileterSql();
        fs.model.Id = _Id;
        DALOleDbServer.DBFilters.IFilter = fs;
        model.OrderSort = _sort;
        if (bll.Update(model, TypesBll.SQL_UPDATE_SORT) < 1)
        {
            LogClass.Add(LogClass.LogType.失败, "[" + _Id + "]更新排序失败！", TypesBll.SQL_UPDATE_SORT);
        }
    }
}
