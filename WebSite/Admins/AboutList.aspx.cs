/*
 * Lists About records filtered by the "an" query value and paged through PageClass, with postback
 * actions that act on checked rows. These actions delete one or many rows and save each checked
 * row's sort order or click count. Each action builds a FileterSql with the row Id, sets it on
 * DBFilters.IFilter and then calls AboutsBll with only a SQL constant, so the filter must be set
 * first. After a successful action the alert goes back to AboutList.aspx with the same search
 * term, and that fresh request rebinds the list. Failures and exceptions are written to the log.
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
using OBNERIO.Model;
using OBNERIO.Common;
using static OBNERIO.Common.DialogClass;
using OBNERIO.DALOleDbServer;
using static OBNERIO.DALOleDbServer.AboutsObj;

public partial class Admins_AboutList : System.Web.UI.Page
{
    private AboutsBll bll = new AboutsBll();

    private string VSAct
    {
        get
        {
            object val = this.ViewState["VSAct"];
            return val != null ? (string)val : string.Empty;
        }
        set { this.ViewState["VSAct"] = value; }
    }
    /// <summary>
    /// Page number from the query string, handed to the pager as text; empty when absent.
    /// </summary>
    private string VSPage
    {
        get
        {
            object val = this.ViewState["VSPage"];
            return val != null ? (string)val : string.Empty;
        }
        set { this.ViewState["VSPage"] = value; }
    }
    private string VSId
    {
        get
        {
            object val = this.ViewState["VSId"];
            return val != null ? (string)val : string.Empty;
        }
        set { this.ViewState["VSId"] = value; }
    }
    /// <summary>
    /// Search term kept from the first load so every redirect URL can rebuild the same filtered
    /// list.
    /// </summary>
    private string VSAboutNameCH
    {
        get
        {
            object val = this.ViewState["VSAboutNameCH"];
            return val != null ? (string)val : string.Empty;
        }
        set { this.ViewState["VSAboutNameCH"] = value; }
    }

    /// <summary>
    /// The rights check runs on every request, postbacks included. A single row is deleted only
    /// through its delete button's postback, never from the query string.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerClass.CheckAdmin("2");
        if (!IsPostBack)
        {
            VSPage = PublicClass.GetQueryString("page");
            VSAct = PublicClass.GetQueryString("act");
            VSId = PublicClass.GetQueryString("id");
            // The term goes both into the search box and into ViewState, so the box shows the
            // filter currently applied.
            VSAboutNameCH = txtAboutNameCH.Text = PublicClass.GetQueryString("an");

            BindList();
        }
    }

    /// <summary>
    /// 删除单个（回发）
    /// </summary>
    protected void lbtDel_Command(object sender, CommandEventArgs e)
    {
        // The row's Id arrives as the command argument and goes through the same Del used by the
        // bulk delete.
        DelOne(e.CommandArgument.ToString());
    }



    protected void btn_Del_Click(object sender, EventArgs e)
    {
        try
        {
            int result = 0;
            HtmlInputCheckBox chk_Id;

            // Checked rows are deleted in turn; the loop stops at the first delete that affects no
            // row, leaving later checked rows in place.
            foreach (RepeaterItem _Item in RepList.Items)
            {
                chk_Id = (HtmlInputCheckBox)_Item.FindControl("fId");
                if (chk_Id != null)
                {
                    if (chk_Id.Checked)
                    {
                        //进行操作
                        result = Del(chk_Id.Value.Trim());
                        if (result == 0) { break; }
                    }
                }
            }

            // Only the last delete tried decides the alert: with nothing checked, or after a stop
            // on zero, result is 0 and the failure alert shows.
            if (result > 0)
            {
                Alart.ShowAlart(HttpContext.Current, "删除成功！", AlartState.Success,
                    "AboutList.aspx?an=" + HttpUtility.UrlEncode(VSAboutNameCH) + "&");
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "删除失败！", AlartState.Failure, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(),AboutsBll.SQL_DEL);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.Failure, null);
        }
    }

    protected void btn_Search_Click(object sender, EventArgs e)
    {
        string si_Name = txtAboutNameCH.Text.Trim();
        // Redirecting turns the search into a GET, so Page_Load stores the term and binds from
        // scratch, and the pager links carry it.
        Response.Redirect("AboutList.aspx?an=" + HttpUtility.UrlEncode(si_Name));
    }

    protected void btn_Sort_Click(object sender, EventArgs e)
    {
        try
        {
            HtmlInputCheckBox chk_Id;
            HtmlInputText txt_Sort;

            // Only checked rows are saved, each with the txtOrderSort value from its own repeater
            // item.
            foreach (RepeaterItem _Item in RepList.Items)
            {
                chk_Id = (HtmlInputCheckBox)_Item.FindControl("fId");
                txt_Sort = (HtmlInputText)_Item.FindControl("txtOrderSort");
                if (chk_Id != null)
                {
                    if (chk_Id.Checked)
                    {
                        //进行操作
                        UpdateSort(chk_Id.Value.Trim(),txt_Sort.Value.Trim());
                    }
                }
            }

            // The success alert shows after the loop whatever each row's update returned, because
            // UpdateSort only logs failures.
            Alart.ShowAlart(HttpContext.Current, "成功更新排序！", AlartState.Success,
                "AboutList.aspx?an=" + HttpUtility.UrlEncode(VSAboutNameCH) + "&");
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), AboutsBll.SQL_DEL);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.Failure, null);
        }
    }

    protected void btn_ClickNumber_Click(object sender, EventArgs e)
    {
        try
        {
            HtmlInputCheckBox chk_Id;
            HtmlInputText txt_num;

            // Same pattern as sorting: each checked row saves the value of its own txtClickNumber
            // input.
            foreach (RepeaterItem _Item in RepList.Items)
            {
                chk_Id = (HtmlInputCheckBox)_Item.FindControl("fId");
                txt_num = (HtmlInputText)_Item.FindControl("txtClickNumber");
                if (chk_Id != null)
                {
                    if (chk_Id.Checked)
                    {
                        //进行操作
                        UpdateNumber(chk_Id.Value.Trim(), txt_num.Value.Trim());
                    }
                }
            }

            // As with sorting, per-row failures reach only the log and the success alert still
            // shows.
            Alart.ShowAlart(HttpContext.Current, "成功更新点击量！", AlartState.Success,
                "AboutList.aspx?an=" + HttpUtility.UrlEncode(VSAboutNameCH) + "&");
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), AboutsBll.SQL_DEL);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.Failure, null);
        }
    }


    private void BindList()
    {
        try
        {
            AboutsObj.FileterSql _Filter = new AboutsObj.FileterSql();

            // The search term is the only filter, and results come in descending Id order.
            _Filter.model.AboutNameCN = VSAboutNameCH;
            _Filter.OrderByField = "Id";
            _Filter.OrderBySort = EnumClass.OrderByEnum.DESC.ToString();

            DBFilters.IFilter = _Filter;

            DataTable _Dt = bll.GetList(AboutsBll.SQL_QUERY);


            // Only a non-empty table goes to PageClass.BindPage, which receives the repeater and
            // returns the pager text; its base URL carries the encoded search term and ends in
            // "&".
            if (_Dt != null && _Dt.Rows.Count > 0)
            {
                MyPage.Text = PageClass.BindPage(RepList, _Dt, _Dt.Rows.Count, 10, VSPage, 0,
                    "AboutList.aspx?an=" + HttpUtility.UrlEncode(VSAboutNameCH) + "&");
            }
            else
            {
                // A null or empty table is bound directly so the repeater shows no rows, and the
                // pager text becomes a no-data message.
                RepList.DataSource = _Dt;
                RepList.DataBind();
                MyPage.Text = "暂无数据！";
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), AboutsBll.SQL_QUERY);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.Failure, null);
        }
    }

    /// <summary>
    /// 删除
    /// </summary>
    private int Del(string _Id)
    {
        // Shared by DelOne and btn_Del_Click; returns the affected-row count and logs the Id when
        // that count is below 1.
        int result = 0;
        //执行数据库操作
        AboutsObj.FileterSql _Filter = new AboutsObj.FileterSql();
        _Filter.model.Id = _Id;
        DBFilters.IFilter = _Filter;

        result = bll.Del(AboutsBll.SQL_DEL);

        if (result < 1)
        {
            LogClass.Add(LogClass.LogType.Normal, "[" + _Id + "]删除失败！", AboutsBll.SQL_DEL);
        }
        return result;
    }
    /// <summary>
    /// 删除单个
    /// </summary>
    private void DelOne(string _Id)
    {
        try
        {
            if (Del(_Id) > 0)
            {
                Alart.ShowAlart(HttpContext.Current, "删除成功！", AlartState.Success,
                    "AboutList.aspx?an=" + HttpUtility.UrlEncode(VSAboutNameCH) + "&");
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "删除失败！", AlartState.Failure, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), AboutsBll.SQL_DEL);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.Failure, null);
        }
    }
    /// <summary>
    /// 排序
    /// </summary>
    private void UpdateSort(string _Id, string _sort)
    {
        // A value that is not a number, or is 0, is saved as 1000: "abc" and "0" both become
        // "1000", while "5" stays "5". int.Parse runs only after IsNumber passes because || stops
        // early.
        if (!PublicClass.IsNumber(_sort) || int.Parse(_sort) == 0)
        {
            _sort = "1000";
        }

        // Only OrderSort is set on the fresh model passed with SQL_UPDATE_SORT; the Id filter
        // picks the row.
        AboutsModel _model = new AboutsModel();
        AboutsObj.FileterSql _Fiter = new AboutsObj.FileterSql();


        _model.OrderSort = _sort;
        _Fiter.model.Id = _Id;
        DBFilters.IFilter = _Fiter;

        // A failed row is logged, not reported, so the caller's loop goes on to the next row.
        if (bll.Update(_model, AboutsBll.SQL_UPDATE_SORT) < 1)
        {
            LogClass.Add(LogClass.LogType.Normal, "[" + _Id + "]更新排序失败！", AboutsBll.SQL_UPDATE_SORT);
        }
    }
    /// <summary>
    /// 更新点击量
    /// </summary>
    private void UpdateNumber(string _Id, string _num)
    {
        // A click count that is not a number is saved as 1, as on the edit pages; 0 is kept.
        if (!PublicClass.IsNumber(_num))
        {
            _num = "1";
        }

        AboutsModel _model = new AboutsModel();
        AboutsObj.FileterSql _Fiter = new AboutsObj.FileterSql();


        // As in UpdateSort, only ClickNumber is set on the fresh model and the Id filter picks the
        // row.
        _model.ClickNumber = _num;
        _Fiter.model.Id = _Id;
        DBFilters.IFilter = _Fiter;

        if (bll.Update(_model, AboutsBll.SQL_UPDATE_NUMBER) < 1)
        {
            LogClass.Add(LogClass.LogType.Normal, "[" + _Id + "]更新点击量失败！", AboutsBll.SQL_UPDATE_NUMBER);
        }
    }
}
