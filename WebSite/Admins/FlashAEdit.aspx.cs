/*
 * Edits or adds one Flash record with an uploaded picture. On the first load the act and id query
 * values go into ViewState, act=edit loads the record into form1 and the upload control, and the
 * save button calls Update or Add. Each database call sets a FileterSql with the Id on
 * DBFilters.IFilter before calling FlashBll with a SQL constant. Success alerts lead to
 * FlashList.aspx, and errors are logged and shown as an alert.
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
using static OBNERIO.DALOleDbServer.FlashObj;
using OBNERIO.Model;
using OBNERIO.Bll;

public partial class Admins_Flash : System.Web.UI.Page
{
    FlashBll bll = new FlashBll();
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
    /// Empty unless the first request carried an id; btn_Save_Click adds when it is empty.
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
        // Checked on every request, postbacks included, before any record is read or saved.
        PowerClass.CheckAdmin("0");

        if (!IsPostBack)
        {
            VSAct = PublicClass.GetQueryString("act");
            VSId = PublicClass.GetQueryString("id");

            // Matching ignores case; only "edit" loads data, so add and unknown acts show an empty
            // form.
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

    /// <summary>
    /// Update is chosen when act is "edit" in any case, as Page_Load matches it, and an id is
    /// present. Otherwise it adds.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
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
            FileterSql _Filter = new FileterSql();
            _Filter.model.Id = VSId;
            DBFilters.IFilter = _Filter;
            // Unlike the About edit page, no sort is set on the filter; only the Id narrows the
            // query.
            FlashModel _model = bll.GetInfo(FlashBll.SQL_QUERY);

            if (_model != null)
            {
                // FillForm copies the model into form1; the picture path goes to the upload
                // control separately, and Add and Update read it back from MaxPicUrl.
                FillModel.FillModels(_model, form1, FillModel.FillType.FillForm);
                UCFileUpload1.MaxPicUrl = _model.MaxPic;
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "没有找到相关信息！", AlartState.Failure, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), FlashBll.SQL_QUERY);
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
            // An add needs a picture: an empty MaxPicUrl stops here before any model is built.
            if (string.IsNullOrEmpty(UCFileUpload1.MaxPicUrl))
            {
                Alart.ShowAlart(HttpContext.Current, "请选择要上传的图片！", AlartState.Failure, null);
                return;
            }

            FlashModel _model = new FlashModel();
            // MaxPic is assigned after FillModels, so the upload control's value replaces anything
            // filled from form1.
            FillModel.FillModels(_model, form1, FillModel.FillType.ModelForm);
            _model.MaxPic = UCFileUpload1.MaxPicUrl;
            
            if (bll.Add(_model, FlashBll.SQL_ADD) > 0)
            {
                Alart.ShowAlart(HttpContext.Current, "保存成功！", AlartState.Success,
                    "FlashList.aspx");
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "保存失败！", AlartState.Failure, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), FlashBll.SQL_ADD);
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
            // btn_Save_Click already requires a non-empty VSId; this guard matters only if Update
            // is reached another way.
            if (String.IsNullOrEmpty(VSId))
            {
                Alart.ShowAlart(HttpContext.Current, "参数丢失！", AlartState.Failure, null);
                return;
            }

            FlashModel _model = new FlashModel();
            FileterSql _Filter = new FileterSql();

            _Filter.model.Id = VSId;
            // The Id filter picks the row and must be on DBFilters before bll.Update, which takes
            // only the SQL constant.
            DBFilters.IFilter = _Filter;

            FillModel.FillModels(_model, form1, FillModel.FillType.ModelForm);
            _model.MaxPic = UCFileUpload1.MaxPicUrl;
            
            // Success needs at least one affected row; zero shows the failure alert and stays on
            // the page.
            if (bll.Update(_model, FlashBll.SQL_UPDATE) > 0)
            {
                Alart.ShowAlart(HttpContext.Current, "保存成功！", AlartState.Success,
                    "FlashList.aspx");
            }
            else
            {
                Alart.ShowAlart(HttpContext.Current, "保存失败！", AlartState.Failure, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), FlashBll.SQL_UPDATE);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.Failure, null);
        }
    }
}
