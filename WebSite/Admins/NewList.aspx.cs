/*
 * Lists news records for the admin area, newest Id first and twenty to a page, narrowed by news
 * type, source and a title search. The filter and page values come from the query string on the
 * first request and are kept in ViewState. Every later postback handler can then rebuild the same
 * list URL when its success alert redirects back. Each row action puts a filter holding the row Id
 * on DBFilters.IFilter before calling the matching NewsBll method, because those methods take only
 * the name of a statement.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OBNERIO.Common;
using OBNERIO.Bll;
using OBNERIO.Model;
using OBNERIO.DALOleDbServer;
//------------------------------------------------
//	核心系统：网站管理系统
//	文件功能描述：新闻信息管理列表
//------------------------------------------------
public partial class Admins_NewList : System.Web.UI.Page
{
    /// <summary>
    /// News list page: filters by type, source and title, deletes one row through its delete
    /// button's postback, and lets checked rows be deleted or have their sort order and click count
    /// changed.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
		// Checks admin rights with the code "3" before any other work on the page; what happens on
		// failure is decided inside PowerClass.
		PowerClass.CheckAdmin("3");

        // Query values are read and the list is bound only on the first request; postbacks rely on
        // ViewState, and successful actions hand a list URL to the alert so the list is bound
        // again from a new request.
        if (!IsPostBack)
        {
            VSPage = OBNERIO.Common.PublicClass.GetQueryString("page");
            VSAct = OBNERIO.Common.PublicClass.GetQueryString("act");
            VSId = OBNERIO.Common.PublicClass.GetQueryString("id");

            // The title is also written into the search box so the field shows the active filter.
            VSTitle = txtfTitle.Text = OBNERIO.Common.PublicClass.GetQueryString("title");
            VSType = OBNERIO.Common.PublicClass.GetQueryString("type");
            VSSource = OBNERIO.Common.PublicClass.GetQueryString("source");

            // BindList reads the filters from ViewState, not from the drop-downs, so binding the
            // drop-downs afterwards does not change the list.
            BindList();

            // Each drop-down is passed the current filter value read from the query string.
            ddlNewsType.Bind(VSType);
            ddlSource.Bind(VSSource);
        }
    }

    /// <summary>
    /// 删除单条（回发）
    /// </summary>
    protected void lbtDel_Command(object sender, CommandEventArgs e)
    {
        // The command argument is passed to DelOne as the record Id.
        DelOne(e.CommandArgument.ToString());
    }

    protected void btn_Del_Click(object sender, EventArgs e)
    {
        try
        {
            // Holds the affected-row count of the last delete; with no box checked it stays 0 and
            // the failure alert is shown.
            int i = 0;

            HtmlInputCheckBox _fId;
            foreach (RepeaterItem item in RepList.Items)
            {
                // The check box Value holds the record Id handed to Del.
                _fId = (HtmlInputCheckBox)item.FindControl("fId");

                if (_fId != null && _fId.Checked)
                {
                    i = Del(_fId.Value.Trim());
                    // Stops at the first delete that affects no row; rows deleted before it stay
                    // deleted, yet the failure alert is shown.
                    if (i == 0)
                        break;
                }
            }
            if (i > 0)
            {
                // The redirect carries type, source and title but not the page number.
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除成功！", DialogClass.AlartState.Success, "NewList.aspx?type=" + VSType + "&source=" + VSSource + "&title=" + VSTitle + "&");
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除失败！", DialogClass.AlartState.Error);
            }
        }
        catch (Exception _e)
        {
            LogClass.Add(LogClass.LogType.Error, _e.ToString(), NewsBll.SQL_DEL);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error);
        }
    }

    protected void btn_Search_Click(object sender, EventArgs e)
    {
        // The ViewState writes here are not read again: the redirect starts a new request whose
        // Page_Load rebuilds them from the query string.
        VSTitle = txtfTitle.Text.Trim();
        VSType = ddlNewsType.GetSelectValue();
        VSSource = ddlSource.GetSelectValue();
        
        Response.Redirect("NewList.aspx?type=" + VSType  + "&source=" + VSSource + "&title=" + VSTitle);
    }

    protected void btn_ClickNumber_Click(object sender, EventArgs e)
    {
        try
        {
            HtmlInputCheckBox _fId;
            HtmlInputText _txtClickNumber;

            foreach (RepeaterItem item in RepList.Items)
            {
                _fId = (HtmlInputCheckBox)item.FindControl("fId");
                _txtClickNumber = (HtmlInputText)item.FindControl("txtClickNumber");
                // A failed update is only logged inside UpdateNumber, so the success alert still
                // shows when some rows did not change; only exceptions reach the catch block.
                if (_fId != null && _fId.Checked)
                {
                    UpdateNumber(_fId.Value.Trim(), _txtClickNumber.Value.Trim());
                }
            }
    
            DialogClass.Alart.ShowAlart(HttpContext.Current, "成功更新点击量！", DialogClass.AlartState.Success, "NewList.aspx?type=" + VSType + "&source=" + VSSource + "&title=" + VSTitle + "&");
        }
        catch (Exception _e)
        {
            LogClass.Add(LogClass.LogType.Error, _e.ToString(), NewsBll.SQL_DEL);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error);
        }
    }

    protected void btn_Sort_Click(object sender, EventArgs e)
    {
        try
        {
            HtmlInputCheckBox _fId;
            HtmlInputText _txtOrderSort;

            foreach (RepeaterItem item in RepList.Items)
            {
                _fId = (HtmlInputCheckBox)item.FindControl("fId");
                _txtOrderSort = (HtmlInputText)item.FindControl("txtOrderSort");
                if (_fId != null && _fId.Checked)
                {
                    // Each sort value is checked and defaulted inside UpdateSort, row by row, and
                    // failures there are only logged.
                    UpdateSort(_fId.Value.Trim(), _txtOrderSort.Value.Trim());
                }
            }

            DialogClass.Alart.ShowAlart(HttpContext.Current, "成功更新排序！", DialogClass.AlartState.Success, "NewList.aspx?type=" + VSType + "&source=" + VSSource + "&title=" + VSTitle + "&");
        }
        catch (Exception _e)
        {
            LogClass.Add(LogClass.LogType.Error, _e.ToString(), NewsBll.SQL_DEL);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error);
        }
    }
    #region ==========方法：=========

    #region ==========参数和属性=========

    /// <summary>
    /// 业务处理对象
    /// </summary>
    NewsBll bll = new NewsBll();

    /// <summary>
    /// 操作类型
    /// </summary>
    private string VSAct
    {
        set { ViewState["VSAct"] = value; }
        get
        {
            object _VSAct = ViewState["VSAct"];
            if (_VSAct != null)
            {
                return (string)_VSAct;
            }
            // An unset key reads back as an empty string, so callers never get null; each
            // ViewState property below follows the same pattern.
            return string.Empty;
        }
    }

    /// <summary>
    /// 跳转类型
    /// </summary>
    private string VSType
    {
        set { ViewState["VSType"] = value; }
        get
        {
            object _VSType = ViewState["VSType"];
            if (_VSType != null)
            {
                return (string)_VSType;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 来源类型
    /// </summary>
    private string VSSource
    {
        set { ViewState["VSSource"] = value; }
        get
        {
            object _VSSource = ViewState["VSSource"];
            if (_VSSource != null)
            {
                return (string)_VSSource;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 页码
    /// </summary>
    private string VSPage
    {
        set { ViewState["VSPage"] = value; }
        get
        {
            object _VSPage = ViewState["VSPage"];
            if (_VSPage != null)
            {
                // Holds the raw page query value, passed unchanged as a string to
                // PageClass.BindPage.
                return (string)_VSPage;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 跳转id
    /// </summary>
    private string VSId
    {
        set { ViewState["VSId"] = value; }
        get
        {
            object _VSId = ViewState["VSId"];
            if (_VSId != null)
            {
                return (string)_VSId;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 搜索标题
    /// </summary>
    private string VSTitle
    {
        set { ViewState["VSTitle"] = value; }
        get
        {
            object _VSTitle = ViewState["VSTitle"];
            if (_VSTitle != null)
            {
                return (string)_VSTitle;
            }
            return string.Empty;
        }
    }

    #endregion

    /// <summary>
    /// 绑定列表
    /// </summary>
    private void BindList()
    {
        try
        {
				// bll.GetList takes only the name of a query, so the filter with type, source and
				// title must be on DBFilters.IFilter before that call.
				NewsObj.FileterSql _filter = new NewsObj.FileterSql();
            _filter.model.NewsType = VSType;
            _filter.model.Source = VSSource;
            _filter.model.NewsNameCN = VSTitle;
            
            // Newest Id first, for example Ids 7, 12 and 9 are listed as 12, 9, 7.
            _filter.OrderByField = new string[] { "Id" };
            _filter.OrderBySort = EnumClass.OrderByEnum.DESC.ToString();

            DBFilters.IFilter = _filter;

            DataTable _dt = bll.GetList(NewsBll.SQL_VIEW_QUERY);

            if (_dt != null && _dt.Rows.Count > 0)
            {
                // BindPage binds the repeater at 20 rows per page using VSPage as the current
                // page, and its return value becomes the pager text; the link base keeps the three
                // filters.
                MyPage.Text = PageClass.BindPage(RepList, _dt, _dt.Rows.Count, 20, VSPage, 0, "NewList.aspx?type=" + VSType + "&source=" + VSSource + "&title=" + VSTitle + "&");
            }
            else
            {
                // An empty or null result is still bound so the repeater renders no rows, and the
                // pager text becomes a no-data message.
                RepList.DataSource = _dt;
                RepList.DataBind();
                MyPage.Text = "暂无数据！";
            }
        }
        catch (Exception _e)
        {
            LogClass.Add(LogClass.LogType.Error, _e.ToString(), NewsBll.SQL_QUERY);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error);
        }
    }

    /// <summary>
    ///  删除方法
    /// </summary>
    /// <param name="_Id"></param>
    private int Del(string _Id)
    {
        int i = 0;
        NewsObj.FileterSql _filter = new NewsObj.FileterSql();
        _filter.model.Id = _Id;
        DBFilters.IFilter = _filter;
        // Returns the affected-row count; a count below 1 is logged as info rather than thrown,
        // and callers decide from the count whether the delete succeeded.
        i = bll.Del(NewsBll.SQL_DEL);
        if (i < 1)
        {
            LogClass.Add(LogClass.LogType.Info, "[" + _Id + "]" + "删除失败！", NewsBll.SQL_DEL);
        }

        return i;
    }

    /// <summary>
    ///  删除方法
    /// </summary>
    /// <param name="_Id"></param>
    private void DelOne(string _Id)
    {
        try
        {
            // Exceptions from Del are caught here, so a single delete always ends in one of the
            // three alerts.
            if (Del(_Id) > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除成功！", DialogClass.AlartState.Success, "NewList.aspx?type=" + VSType + "&source=" + VSSource + "&title=" + VSTitle + "&");
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除失败！", DialogClass.AlartState.Error);
            }
        }
        catch (Exception _e)
        {
            LogClass.Add(LogClass.LogType.Error, _e.ToString(), NewsBll.SQL_DEL);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error);
        }
    }
    
    /// <summary>
    /// 修改排序的方法
    /// </summary>
    /// <param name="_Id"></param>
    /// <param name="_sort"></param>
    private void UpdateSort(string _Id, string _sort)
    {
        // The || keeps int.Parse from running on text that IsNumber rejects. For example "abc" and
        // "0" both become "1000", while "5" stays "5".
        if (!PublicClass.IsNumber(_sort) || int.Parse(_sort) == 0)
        {
            _sort = "1000";
        }

        // The new model carries only OrderSort; the row is chosen by the Id filter placed on
        // DBFilters.IFilter.
        NewsModel _model = new NewsModel();

        NewsObj.FileterSql _filter = new NewsObj.FileterSql();

        _filter.model.Id = _Id;
        DBFilters.IFilter = _filter;

        _model.OrderSort = _sort;
        if (bll.Update(_model, NewsBll.SQL_UPDATE_SORT) < 1)
        {
            LogClass.Add(LogClass.LogType.Info, "[" + _Id + "]" + "更新排序失败！", NewsBll.SQL_UPDATE_SORT);
        }
    }

    /// <summary>
    /// 修改点击率的方法
    /// </summary>
    /// <param name="_Id"></param>
    /// <param name="_num"></param>
    private void UpdateNumber(string _Id, string _num)
    {
        // A click count that is not a number is saved as 1, as on the edit page; 0 is kept.
        if (!PublicClass.IsNumber(_num))
        {
            _num = "1";
        }

        NewsModel _model = new NewsModel();

        NewsObj.FileterSql _filter = new NewsObj.FileterSql();

        _filter.model.Id = _Id;
        DBFilters.IFilter = _filter;

        _model.ClickNumber = _num;
        // A count below 1 is only logged, so the caller carries on with the next checked row.
        if (bll.Update(_model, NewsBll.SQL_UPDATE_NUMBER) < 1)
        {
            LogClass.Add(LogClass.LogType.Info, "[" + _Id + "]" + "更新点击量失败！", NewsBll.SQL_UPDATE_NUMBER);
        }
    }
    #endregion
}
