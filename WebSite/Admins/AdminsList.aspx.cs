/*
 * Lists administrator accounts and deletes them, either one at a time through a row command or in
 * bulk through checked rows. Every data call first assigns a filter object to the static
 * DBFilters.IFilter and then calls AdminsBll with a SQL constant. Each assignment replaces the
 * previous filter, so it must be set just before the call it shapes. BindList adds two display
 * columns to the queried table before handing it to the pager. Both delete handlers go through Del
 * and report with an alert that redirects back to this list on success.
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
///AdminsList 的摘要说明
/// </summary>
public partial class Admins_AdminsList : System.Web.UI.Page
{
    AdminsBll bll = new AdminsBll();
    /// <summary>
    /// These three fields are filled from the query string only on the first load; on postbacks
    /// they keep their empty defaults.
    /// </summary>
    private string page = string.Empty;
    private string act = string.Empty;
    private string id = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs on every request, postbacks included, before any query or
        // delete.
        PowerClass.CheckAdmin("1");
        if (!Page.IsPostBack)
        {
            page = PublicClass.GetQueryString("page");
            act = PublicClass.GetQueryString("act");
            id = PublicClass.GetQueryString("id");
            this.BindList();
        }
    }
    /// <summary>
    /// 删除单个（回发）
    /// </summary>
    protected void lbtDel_Command(object sender, CommandEventArgs e)
    {
        // The command argument carries the row Id; a positive count from Del means at least one
        // row was removed.
        if (Del(e.CommandArgument.ToString()) > 0)
        {
            DialogClass.Alart.ShowAlart(HttpContext.Current, "删除成功！", DialogClass.AlartState.成功, "AdminsList.aspx");
        }
        else
        {
            DialogClass.Alart.ShowAlart(HttpContext.Current, "删除失败！", DialogClass.AlartState.失败, null);
        }
    }
    protected void btn_Del_Click(object sender, EventArgs e)
    {
        try
        {
            // count holds only the latest Del result. The loop stops at the first checked row that
            // deletes nothing, and if no box is checked count stays 0, so both cases end in the
            // failure alert.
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
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除成功！", DialogClass.AlartState.成功, "AdminsList.aspx");
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除失败！", DialogClass.AlartState.失败, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), AdminsBll.SQL_DEL);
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
            AdminsObj.FileterSql fs = new AdminsObj.FileterSql();
            fs.OrderByField = "Id";
            fs.OrderBySort = "DESC";
            DALOleDbServer.DBFilters.IFilter = fs;
            DataTable dt = bll.GetList(AdminsBll.SQL_QUERY);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Two extra columns are added for the repeater: MyOperation holds the link HTML
                // and fPower the readable permission names.
                dt.Columns.Add("MyOperation");
                dt.Columns.Add("fPower");
                ListItemCollection lsi = chbGroups.Items;
                foreach (DataRow dr in dt.Rows)
                {
                    string str = string.Empty;
                    // The signed-in admin's own row links to the password-edit mode; every other
                    // row links to the normal edit mode with a trailing separator.
                    if (PowerClass.AModel.Id.Equals(dr["Id"].ToString()))
                    {
                        str = str + "<a href=\"Admins.aspx?act=editpwd&id=" + dr["Id"] + "\">修改</a>";
                    }
                    else
                    {
                        str = str + "<a href=\"Admins.aspx?act=edit&id=" + dr["Id"] + "\">修改</a>&nbsp;|&nbsp;";
                    }
                    dr["MyOperation"] = str;

                    string powerNames = string.Empty;
                    // AdminPurview is a comma-separated list matched against the Value of each
                    // chbGroups item, and each match appends that item's Text and a comma. For
                    // example, "2,5" with items 2=B and 5=E gives "B,E,". Values with no matching
                    // item are dropped.
                    string[] purviews = dr["AdminPurview"].ToString().Trim().Split(',');
                    for (int i = 0; i < purviews.Length; i++)
                    {
                        foreach (ListItem li in lsi)
                        {
                            if (purviews[i].Trim().Equals(li.Value.Trim()))
                            {
                                powerNames = powerNames + li.Text.Trim() + ",";
                            }
                        }
                    }
                    dr["fPower"] = powerNames;
                }
                // The pager receives the page number read on first load and a base URL ending in
                // "?"; its returned text fills MyPage.
                this.MyPage.Text = PageClass.BindPage(this.RepList, dt, dt.Rows.Count, 10, page, 0, "AdminsList.aspx?");
            }
            else
            {
                // Binding the null or empty table still clears the repeater before the no-data
                // text is shown.
                RepList.DataSource = dt;
                RepList.DataBind();
                this.MyPage.Text = "暂无数据！";
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), AdminsBll.SQL_QUERY);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.失败, null);
        }
    }
    /// <summary>
    /// Deletes the row with the given Id and returns the affected count. A count below 1 is logged
    /// as a failure, while exceptions pass up to the caller.
    /// </summary>
    private int Del(string _Id)
    {
        int result = 0;
        AdminsObj.FileterSql fs = new AdminsObj.FileterSql();
        fs.model.Id = _Id;
        DALOleDbServer.DBFilters.IFilter = fs;
        result = bll.Del(AdminsBll.SQL_DEL);
        if (result < 1)
        {
            LogClass.Add(LogClass.LogType.失败, "[" + _Id + "]删除失败！", AdminsBll.SQL_DEL);
        }
        return result;
    }

}
