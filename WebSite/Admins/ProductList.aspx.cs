/*
 * Lists products for the admin with optional filters on category, product number and name.
 * Filters, page and action arrive in the query string and are kept in ViewState across postbacks.
 * Each action, such as search, delete one, delete checked rows, update click counts and update
 * sort order, ends in a redirect or alert. Each redirect except bulk delete carries the current
 * filters, and BindList rebuilds the grid on the next GET. Every data call first places a fresh
 * FileterSql into the static DBFilters.IFilter slot, then calls the bll method that consumes it.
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
using static OBNERIO.Common.DialogClass;
/// <summary>
/// 产品信息
/// </summary>
public partial class Admins_ProductList : System.Web.UI.Page
{

    /// <summary>
    /// One bll instance serves every data call made during a single request to this page.
    /// </summary>
    private ProductsBll bll = new ProductsBll();

    #region 属性
    /// <summary>
    /// 操作
    /// </summary>
    private string VSAct
    {
        get
        {
            object o = this.ViewState["VSAct"];
            if (o != null)
                return (string)o;
            return string.Empty;
        }
        set { this.ViewState["VSAct"] = value; }
    }
    /// <summary>
    /// 页次
    /// </summary>
    private string VSPage
    {
        get
        {
            object o = this.ViewState["VSPage"];
            if (o != null)
                return (string)o;
            return string.Empty;
        }
        set { this.ViewState["VSPage"] = value; }
    }
    /// <summary>
    /// 产品标识
    /// </summary>
    private string VSId
    {
        get
        {
            object o = this.ViewState["VSId"];
            if (o != null)
                return (string)o;
            return string.Empty;
        }
        set { this.ViewState["VSId"] = value; }
    }
    /// <summary>
    /// 产品类别
    /// </summary>
    private string VSClass
    {
        get
        {
            object o = this.ViewState["VSClass"];
            if (o != null)
                return (string)o;
            return string.Empty;
        }
        set { this.ViewState["VSClass"] = value; }
    }
    /// <summary>
    /// 产品编号
    /// </summary>
    private string VSProductNo
    {
        get
        {
            object o = this.ViewState["VSProductNo"];
            if (o != null)
                return (string)o;
            return string.Empty;
        }
        set { this.ViewState["VSProductNo"] = value; }
    }
    /// <summary>
    /// 产品名称
    /// </summary>
    private string VSProductName
    {
        get
        {
            object o = this.ViewState["VSProductName"];
            if (o != null)
                return (string)o;
            return string.Empty;
        }
        set { this.ViewState["VSProductName"] = value; }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        PowerClass.CheckAdmin("4");//用户权限验证
        if (!IsPostBack)
        {
            VSPage = PublicClass.GetQueryString("page");
            VSAct = PublicClass.GetQueryString("act");
            VSId = PublicClass.GetQueryString("id");
            VSClass = PublicClass.GetQueryString("cid");
            // The number and name are also copied into their search boxes, so the page shows the
            // active filter.
            VSProductNo = txtProductNo.Text = PublicClass.GetQueryString("no");
            VSProductName = txtProductNameCN.Text = PublicClass.GetQueryString("name");

            BindList();
            UCClassify1.Bind(VSClass);
        }
    }


    #region 方法
    /// <summary>
    /// 数据绑定
    /// </summary>
    private void BindList()
    {
        try
        {
            OBNERIO.DALOleDbServer.ProductsObj.FileterSql filter = new OBNERIO.DALOleDbServer.ProductsObj.FileterSql();
            // The filter combines the category list, product number and Chinese name, and sorts by
            // Id in descending order, so the newest ids come first.
            filter.ClassList = VSClass;
            filter.model.ProductNo = VSProductNo;
            filter.model.ProductNameCN = VSProductName;
            filter.OrderByField = new string[] { "Id" };
            filter.OrderBySort = EnumClass.OrderByEnum.DESC.ToString();

            OBNERIO.DALOleDbServer.DBFilters.IFilter = filter;
            DataTable myTable = bll.GetList(ProductsBll.SQL_VIEW_QUERY);
            if (myTable != null && myTable.Rows.Count > 0)
            {
                // BindPage binds the repeater and returns the pager markup; the link base passes
                // on the current filter values as query parameters.
                MyPage.Text = PageClass.BindPage(RepList, myTable, myTable.Rows.Count, 10, VSPage, 0, "ProductList.aspx?cid=" + VSClass + "&no=" + VSProductNo + "&name=" + VSProductName + "&");
            }
            else
            {
                // Binding the empty or null table still clears the repeater, so no rows from an
                // earlier bind remain.
                RepList.DataSource = myTable;
                RepList.DataBind();
                MyPage.Text = "暂无数据！";
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), ProductsBll.SQL_ADD);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.WARN);
        }
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="_Id"></param>
    /// <returns></returns>

    private int Del(string _Id)
    {
        int lsSum = 0;
        OBNERIO.DALOleDbServer.ProductsObj.FileterSql filtersQuery = new OBNERIO.DALOleDbServer.ProductsObj.FileterSql();
        filtersQuery.model.Id = _Id;
        OBNERIO.DALOleDbServer.DBFilters.IFilter = filtersQuery;
        // The product is read before deletion so its image paths are still known once the row is
        // gone; an unknown id returns 0.
        OBNERIO.Model.ProductsModel model = bll.GetInfo(ProductsBll.SQL_QUERY);
        if (model != null)
        {
            // A new filter is assigned for the delete call rather than reusing the one read by the
            // query.
            OBNERIO.DALOleDbServer.ProductsObj.FileterSql filtersDel = new OBNERIO.DALOleDbServer.ProductsObj.FileterSql();
            filtersDel.model.Id = _Id;
            OBNERIO.DALOleDbServer.DBFilters.IFilter = filtersDel;
            lsSum = bll.Del(ProductsBll.SQL_DEL);
            // Image files are removed only after the row delete reports affected rows, so a failed
            // delete leaves the files in place.
            if (lsSum > 0)
            {
                PublicClass.DelFile(model.MaxPic);
                PublicClass.DelFile(model.MinPic);
            }
        }

        return lsSum;
    }
    /// <summary>
    /// 删除单条信息
    /// </summary>
    /// <param name="_Id"></param>
    private void DelOne(string _Id)
    {
        try
        {
            if (Del(_Id) > 0)
            {
                // The success redirect keeps the current category, number and name filters in the
                // URL.
                Alart.ShowAlart(HttpContext.Current, "删除成功！", AlartState.SUS, "ProductList.aspx?cid=" + VSClass + "&no=" + VSProductNo + "&name=" + VSProductName + "&");
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "删除失败！", AlartState.WARN);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), ProductsBll.SQL_ADD);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.WARN);
        }
    }
    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="_Id"></param>
    /// <param name="_sort"></param>
    private void UpdateSort(string _Id, string _sort)
    {
        // Because of short-circuit evaluation, int.Parse runs only on values IsNumber accepted.
        // Example: "abc" or "0" becomes "1000", and "5" stays "5".
        if (!PublicClass.IsNumber(_sort) ||
           int.Parse(_sort) == 0)
        {
            _sort = "1000";
        }
        OBNERIO.Model.ProductsModel model = new OBNERIO.Model.ProductsModel();
        OBNERIO.DALOleDbServer.ProductsObj.FileterSql filters = new OBNERIO.DALOleDbServer.ProductsObj.FileterSql();
        filters.model.Id = _Id;
        OBNERIO.DALOleDbServer.DBFilters.IFilter = filters;
        model.OrderSort = _sort;
        if (bll.Update(model, ProductsBll.SQL_UPDATE_SORT) < 1)
        {
            // A failed sort update is logged as a warning instead of thrown, so the batch loop
            // goes on to the next row.
            LogClass.Add(LogClass.LogType.警告, "[" + _Id + "]更新排序失败！", ProductsBll.SQL_UPDATE_SORT);
        }
    }
    /// <summary>
    /// 更新点击量
    /// </summary>
    /// <param name="_Id"></param>
    /// <param name="_num"></param>
    private void UpdateNumber(string _Id, string _num)
    {
        // A non-numeric click count such as "" or "x" is stored as "1".
        if (!PublicClass.IsNumber(_num))
        {
            _num = "1";
        }
        OBNERIO.Model.ProductsModel model = new OBNERIO.Model.ProductsModel();
        OBNERIO.DALOleDbServer.ProductsObj.FileterSql filters = new OBNERIO.DALOleDbServer.ProductsObj.FileterSql();
        filters.model.Id = _Id;
        OBNERIO.DALOleDbServer.DBFilters.IFilter = filters;
        model.ClickNumber = _num;
        if (bll.Update(model, ProductsBll.SQL_UPDATE_NUMBER) < 1)
        {
            LogClass.Add(LogClass.LogType.警告, "[" + _Id + "]更新点击量失败！", ProductsBll.SQL_UPDATE_NUMBER);
        }
    }
    #endregion

    #region  事件处理
    /// <summary>
    /// 删除单条（回发）
    /// </summary>
    protected void lbtDel_Command(object sender, CommandEventArgs e)
    {
        // The command argument holds the product id of the row whose delete link was clicked.
        DelOne(e.CommandArgument.ToString());
    }
    /// <summary>
    /// 批量删除
    /// </summary>
    protected void btn_Del_Click(object sender, EventArgs e)
    {
        try
        {
            int lsNum = 0;
            // Each repeater row holds a checkbox named fId whose value is that row's product id.
            for (int i = 0; i < RepList.Items.Count; i++)
            {
                HtmlInputCheckBox cb = (HtmlInputCheckBox)RepList.Items[i].FindControl("fId");
                if (cb != null && cb.Checked)
                {
                    // lsNum keeps only the result of the last Del, so the message below reflects
                    // the last attempted row. Example: with three rows checked, if the third
                    // fails, the loop stops with lsNum 0 and shows the failure message even though
                    // two rows were deleted. With nothing checked it also stays 0.
                    lsNum = Del(cb.Value.Trim());
                    if (lsNum < 1)
                    {
                        LogClass.Add(LogClass.LogType.警告, "产品ID：[" + cb.Value.Trim() + "]删除失败！", ProductsBll.SQL_DEL);
                        break;
                    }
                }
            }
            if (lsNum > 0)
            {
                // This redirect carries no filter parameters, so the list reloads unfiltered.
                Alart.ShowAlart(HttpContext.Current, "删除成功！", AlartState.SUS, "ProductList.aspx?");
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "删除失败！", AlartState.WARN);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), ProductsBll.SQL_ADD);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.WARN);
        }
    }
    /// <summary>
    /// 搜索
    /// </summary>
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        VSClass = UCClassify1.GetSelectValue();
        VSProductNo = txtProductNo.Text.Trim();
        VSProductName = txtProductNameCN.Text.Trim();
        // Search redirects instead of rebinding in place, so the new filters come in through the
        // query string and Page_Load reads them as a fresh GET.
        Response.Redirect("ProductList.aspx?cid=" + VSClass + "&no=" + VSProductNo + "&name=" + VSProductName);
    }
    /// <summary>
    /// 更新点击量
    /// </summary>
    protected void btn_ClickNumber_Click(object sender, EventArgs e)
    {
        try
        {
            for (int i = 0; i < RepList.Items.Count; i++)
            {
                HtmlInputCheckBox cb = (HtmlInputCheckBox)RepList.Items[i].FindControl("fId");
                HtmlInputText text = (HtmlInputText)RepList.Items[i].FindControl("txtClickNumber");
                if (cb != null && cb.Checked)
                {
                    // Only checked rows are updated; the value comes from the same row's
                    // txtClickNumber box.
                    UpdateNumber(cb.Value.Trim(), text.Value.Trim());
                }
            }
            // The success message is shown whatever the single updates returned, because
            // UpdateNumber logs failures rather than throwing.
            Alart.ShowAlart(HttpContext.Current, "成功更新点击量！", AlartState.SUS, "ProductList.aspx?cid=" + VSClass + "&no=" + VSProductNo + "&name=" + VSProductName + "&");
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), ProductsBll.SQL_DEL);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.WARN);
        }
    }
    /// <summary>
    /// 更新排序
    /// </summary>
    protected void btn_Sort_Click(object sender, EventArgs e)
    {
        try
        {
            for (int i = 0; i < RepList.Items.Count; i++)
            {
                HtmlInputCheckBox cb = (HtmlInputCheckBox)RepList.Items[i].FindControl("fId");
                HtmlInputText text = (HtmlInputText)RepList.Items[i].FindControl("txtOrderSort");
                if (cb != null && cb.Checked)
                {
                    // Each checked row's sort value is taken from its own txtOrderSort box and
                    // normalised in UpdateSort.
                    UpdateSort(cb.Value.Trim(), text.Value.Trim());
                }
            }
            Alart.ShowAlart(HttpContext.Current, "成功更新排序！", AlartState.SUS, "ProductList.aspx?cid=" + VSClass + "&no=" + VSProductNo + "&name=" + VSProductName + "&");
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), ProductsBll.SQL_DEL);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.WARN);
        }
    }
    #endregion
}
