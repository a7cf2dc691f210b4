/*
 * Shows one form for both creating and editing a news item, chosen by the "act" and "id" query
 * values. On first load these are copied into ViewState so they survive postbacks, and edit mode
 * fills the form from the stored record. Save then sends the item to Update when in edit mode with
 * an id, or to Add otherwise. Both paths copy the form into a NewsModel, add the rich-text bodies,
 * the two upload URLs and the two dropdown values, and redirect to NewList.aspx on success.
 */
using System;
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
/// 后台编辑、新增 新闻
/// </summary>
public partial class Admins_New : System.Web.UI.Page
{
    NewsBll bll = new NewsBll();

    #region 属性
    /// <summary>
    /// 操作
    /// </summary>
    private string VSAct
    {
        // ViewState returns null on first use, so the getter gives an empty string rather than
        // null, and callers can call ToLower safely.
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
    /// 新闻标识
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
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs on every request, postbacks included, before any data is read.
        PowerClass.CheckAdmin("3");//用户权限验证
        if (!IsPostBack)
        {
            VSAct = PublicClass.GetQueryString("act");
            VSId = PublicClass.GetQueryString("id");

            switch (VSAct.ToLower())
            {
                case "add":
                    break;
                case "edit":
                    // The early return skips the null binds below, because BindOne binds both
                    // dropdowns with the record's stored values.
                    BindOne();
                    return;
                default:
                    break;
            }
            ddlNewsType.Bind(null);
            ddlSource.Bind(null);
        }
    }
    #region 事件处理
    /// <summary>
    /// 保存
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // An "edit" action with no id falls through to Add and creates a new item.
        if (!string.IsNullOrEmpty(VSId) &&
            "edit".Equals(VSAct.ToLower()))
        {
            Update();
        }
        else
        {
            Add();
        }
    }
    #endregion

    /// <summary>
    /// 绑定新闻信息
    /// </summary>
    private void BindOne()
    {
        try
        {
            OBNERIO.DALOleDbServer.NewsObj.FileterSql filtersQuery = new OBNERIO.DALOleDbServer.NewsObj.FileterSql();
            // Only the id is set on the filter, so the query looks up a single news item by key.
            filtersQuery.model.Id = VSId;
            OBNERIO.DALOleDbServer.DBFilters.IFilter = filtersQuery;

            OBNERIO.Model.NewsModel model = bll.GetInfo(NewsBll.SQL_QUERY);
            if (model != null)
            {
                // FillModels with ToForm copies the model's values into matching controls on
                // form1; the content editors, upload control and dropdowns are set by hand after
                // it.
                FillModel.FillModels(model, form1, FillModel.FillType.ToForm);
                txtContentCN.Value = model.ContentCN;
                txtContentUS.Value = model.ContentUS;
                UCFileUpload1.MaxPicUrl = model.MaxPic;
                UCFileUpload1.MinPicUrl = model.MinPic;
                ddlNewsType.Bind(model.NewsType);
                ddlSource.Bind(model.Source);
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "没有找到相关信息！", AlartState.WARN);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), NewsBll.SQL_QUERY);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.WARN);
        }
    }
    /// <summary>
    /// 保存新增
    /// </summary>
    private void Add()
    {
        try
        {
            string newsType = ddlNewsType.GetSelectValue();
            string source = ddlSource.GetSelectValue();
            // Both dropdown values are required, so nothing is saved until a type and a source are
            // chosen.
            if (string.IsNullOrEmpty(newsType))
            {
                Alart.ShowAlart(HttpContext.Current, "请选择新闻类型！", AlartState.WARN);
                return;
            }
            if (string.IsNullOrEmpty(source))
            {
                Alart.ShowAlart(HttpContext.Current, "请选择新闻来源！", AlartState.WARN);
                return;
            }

            OBNERIO.Model.NewsModel model = new OBNERIO.Model.NewsModel();
            // ToModel reads form1's controls into the new model first, so the explicit assignments
            // after it take precedence for those fields.
            FillModel.FillModels(model, form1, FillModel.FillType.ToModel);
            // The add time is stored as DateTime.Now formatted by the server's current culture.
            model.AddTime = DateTime.Now.ToString();
            model.ContentCN = txtContentCN.Value;
            model.ContentUS = txtContentUS.Value;
            model.MaxPic = UCFileUpload1.MaxPicUrl;
            model.MinPic = UCFileUpload1.MinPicUrl;
            model.NewsType = newsType;
            model.Source = source;

            // A blank or non-numeric click count is replaced with "1", so a new item never stores
            // text there.
            if (!PublicClass.IsNumber(model.ClickNumber))
            {
                model.ClickNumber = "1";
            }

            // Add returns the number of affected rows; a value above zero counts as saved.
            if (bll.Add(model, NewsBll.SQL_ADD) > 0)
            {
                Alart.ShowAlart(HttpContext.Current, "保存成功！", AlartState.SUS, "NewList.aspx");
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "保存失败！", AlartState.WARN);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), NewsBll.SQL_ADD);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.WARN);
        }
    }
    /// <summary>
    /// 保存更改
    /// </summary>
    private void Update()
    {
        try
        {
            string newsType = ddlNewsType.GetSelectValue();
            string source = ddlSource.GetSelectValue();
            if (string.IsNullOrEmpty(VSId))
            {
                Alart.ShowAlart(HttpContext.Current, "参数丢失！", AlartState.WARN);
                return;
            }
            if (string.IsNullOrEmpty(newsType))
            {
                Alart.ShowAlart(HttpContext.Current, "请选择新闻类型！", AlartState.WARN);
                return;
            }
            if (string.IsNullOrEmpty(source))
            {
                Alart.ShowAlart(HttpContext.Current, "请选择新闻来源！", AlartState.WARN);
                return;
            }

            OBNERIO.Model.NewsModel model = new OBNERIO.Model.NewsModel();
            // The record to change is picked by VSId through the shared filter, while the model
            // carries the new values; AddTime is left unset here.
            OBNERIO.DALOleDbServer.NewsObj.FileterSql filtersUpdate = new OBNERIO.DALOleDbServer.NewsObj.FileterSql();
            filtersUpdate.model.Id = VSId;
            OBNERIO.DALOleDbServer.DBFilters.IFilter = filtersUpdate;

            FillModel.FillModels(model, form1, FillModel.FillType.ToModel);
            model.ContentCN = txtContentCN.Value;
            model.ContentUS = txtContentUS.Value;
            model.MaxPic = UCFileUpload1.MaxPicUrl;
            model.MinPic = UCFileUpload1.MinPicUrl;
            model.NewsType = newsType;
            model.Source = source;
            if (!PublicClass.IsNumber(model.ClickNumber))
            {
                model.ClickNumber = "1";
            }

            if (bll.Update(model, NewsBll.SQL_UPDATE) > 0)
            {
                Alart.ShowAlart(HttpContext.Current, "保存成功！", AlartState.SUS, "NewList.aspx");
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "保存失败！", AlartState.WARN);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), NewsBll.SQL_UPDATE);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.WARN);
        }
    }
}
