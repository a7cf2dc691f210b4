/*
 * Edits or adds one About record. On the first load the act and id query values are kept in
 * ViewState, and act=edit loads the record into the form. The save button then posts back to
 * Update or Add. Each database call first sets a FileterSql holding the Id on DBFilters.IFilter
 * and then passes only an AboutsBll SQL constant, so the filter must be in place before the call.
 * Success alerts lead to AboutList.aspx, while failures and exceptions are logged and shown on the
 * same page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using OBNERIO.Common;
using static OBNERIO.Common.DialogClass;
using OBNERIO.DALOleDbServer;
using static OBNERIO.DALOleDbServer.AboutsObj;
using OBNERIO.Model;
using OBNERIO.Bll;

public partial class Admins_About : System.Web.UI.Page
{
    AboutsBll bll = new AboutsBll();
    /// <summary>
    /// ViewState keeps the act across postbacks because the query string is read only on the first
    /// load; a missing value reads as empty, so ToLower never meets null.
    /// </summary>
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
    /// Id of the record being edited, kept the same way; empty means no record, which makes
    /// btn_Save_Click add instead of update.
    /// </summary>
    private string VSId
    {
        get
        {
            object val = this.ViewState["VSId"];
            return val != null ? (string)val : string.Empty;
        }
        set { this.ViewState["VSId"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, before any data is read or saved.
        PowerClass.CheckAdmin("2");

        if (!IsPostBack)
        {
            VSAct = PublicClass.GetQueryString("act");
            VSId = PublicClass.GetQueryString("id");

            // Matching ignores case, so act=Edit also loads the record; "add" and anything else
            // leave the form empty.
            switch (VSAct.ToLower())
            {
                case "edit":
                    BindOne();
                    break;
                case "add":
                    break;
                default:
                    break;
            }
        }
    }

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // The same case-insensitive "edit" test as Page_Load, so a loaded record is updated.
        if (!String.IsNullOrEmpty(VSId) && "edit".Equals(VSAct.ToLower()))
        {
            Update();
        }
        else
        {
            Add();
        }
    }

    /// <summary>
    /// 绑定单个
    /// </summary>
    private void BindOne()
    {
        try
        {
            AboutsObj.FileterSql _Filter = new AboutsObj.FileterSql();
            _Filter.model.Id = VSId;

            _Filter.OrderByField = "Id";
            _Filter.OrderBySort = EnumClass.OrderByEnum.DESC.ToString();

            DBFilters.IFilter = _Filter;
            AboutsModel _model = bll.GetInfo(AboutsBll.SQL_QUERY);

            if (_model != null)
            {
                // FillForm copies the model into myform's controls; the two content fields are
                // then assigned through their Value property, and Add and Update read them back
                // the same way.
                FillModel.FillModels(_model, myform, FillModel.FillType.FillForm);
                txtAboutContentCN.Value = _model.AboutContentCN;
                txtAboutContentUS.Value = _model.AboutContentUS;
            }
            else
            {
                // A null model is reported as not found rather than leaving the form silently
                // blank.
                Alart.ShowAlart(HttpContext.Current, "没有找到相关信息！", AlartState.Failure, null);
            }
        }
        catch (Exception ex)
        {
            // The exception text and the SQL key go to the log before the generic alert, so the
            // cause is kept only in the log.
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), AboutsBll.SQL_QUERY);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.Failure, null);
        }
    }
    /// <summary>
    /// 添加记录
    /// </summary>
    private void Add()
    {
        try
        {
            // Both names are required on add; each check focuses its own textbox and returns
            // before any model is built.
            if (String.IsNullOrEmpty(txtAboutNameCN.Text.Trim()))
            {
                Alart.ShowAlart(HttpContext.Current, "信息名称不能为空！", AlartState.Failure, null);
                txtAboutNameCN.Focus();
                return;
            }
            if (String.IsNullOrEmpty(txtAboutNameUS.Text.Trim()))
            {
                Alart.ShowAlart(HttpContext.Current, "信息名称不能为空！", AlartState.Failure, null);
                txtAboutNameUS.Focus();
                return;
            }

            AboutsModel _model = new AboutsModel();
            // ModelForm fills the new model from myform; the content fields and UpdateTime are
            // then set on top of it.
            FillModel.FillModels(_model, myform, FillModel.FillType.ModelForm);
            _model.AboutContentCN = txtAboutContentCN.Value;
            _model.AboutContentUS = txtAboutContentUS.Value;
            // The timestamp is stored as text in the server's current culture format.
            _model.UpdateTime = DateTime.Now.ToString();
            
            // An affected-row count above zero counts as success; zero shows the failure alert
            // instead.
            if (bll.Add(_model, AboutsBll.SQL_ADD)>0)
            {
                Alart.ShowAlart(HttpContext.Current, "保存成功！", AlartState.Success,
                    "AboutList.aspx?");
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "保存失败！", AlartState.Failure, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), AboutsBll.SQL_ADD);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.Failure, null);
        }
    }
    /// <summary>
    /// 更新记录
    /// </summary>
    private void Update()
    {
        try
        {
            if (String.IsNullOrEmpty(VSId))
            {
                Alart.ShowAlart(HttpContext.Current, "参数丢失！", AlartState.Failure, null);
                return;
            }

            AboutsModel _model = new AboutsModel();
            AboutsObj.FileterSql _Filter = new AboutsObj.FileterSql();
            FillModel.FillModels(_model, myform, FillModel.FillType.ModelForm);
            _Filter.model.Id = VSId;
            // The Id filter, not the model, picks the row to update, so it has to be on DBFilters
            // before bll.Update runs.
            DBFilters.IFilter = _Filter;

            _model.AboutContentCN = txtAboutContentCN.Value;
            _model.AboutContentUS = txtAboutContentUS.Value;
            _model.UpdateTime = DateTime.Now.ToString();

            if (bll.Update(_model, AboutsBll.SQL_UPDATE) > 0)
            {
                Alart.ShowAlart(HttpContext.Current, "保存成功！", AlartState.Success,
                    "AboutList.aspx?");
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "保存失败！", AlartState.Failure, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), AboutsBll.SQL_UPDATE);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.Failure, null);
        }
    }
}
