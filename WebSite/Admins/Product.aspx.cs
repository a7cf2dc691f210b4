/*
 * Adds or edits one product record in the admin area. The act and id query values are read on the
 * first request and kept in ViewState. An act of "edit" loads the record into the form, and any
 * other act prepares a blank form with a generated product number. On save the same two values
 * choose Update or Add. Both copy the form into a ProductsModel through FillModel, set the
 * category, picture URLs and both content editors from their own controls, and redirect to
 * ProductList.aspx on success.
 */
using System;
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
//	核心系统： 网站内容管理系统
//	文件功能描述：产品信息管理添加页面
//------------------------------------------------
public partial class Admins_Product : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
		// Checks admin rights with the code "4" before the form is prepared.
		PowerClass.CheckAdmin("4");

        if (!IsPostBack)
        {
        VSAct = OBNERIO.Common.PublicClass.GetQueryString("act");
        VSId = OBNERIO.Common.PublicClass.GetQueryString("id");

            // Any act other than "edit", including an empty one, takes the add branch.
            switch (VSAct)
            {
                case "add":
                default:
                    // The default product number is "N" plus a timestamp with HH (24-hour clock).
                    // Example: 14:05:09 becomes "...140509".
                    txtProductNo.Text = "N" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                    // The category control is bound with no current category.
                    UCClassify1.Bind(null);
                    break;
                case "edit":
                    BindOne();
                    break;
            }
        }
    }

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // Update runs only with both an id and the act "edit"; an edit request without an id
        // therefore saves as a new product.
        if (!string.IsNullOrEmpty(VSId) && "edit".Equals(VSAct))
        {
              Update();
        }
        else
            {
              Add();
        }
    }


    #region ==========方法：=========

    /// <summary>
    /// 业务处理对象
    /// </summary>
    ProductsBll bll = new ProductsBll();

    /// <summary>
    ///  绑定一条数据
    /// </summary>
    private void BindOne()
    {
        try
        {
            ProductsObj.FileterSql _filter = new ProductsObj.FileterSql();
            // The record is chosen by Id through the filter placed on DBFilters.IFilter, which
            // GetInfo reads.
            _filter.model.Id = VSId;

            DBFilters.IFilter = _filter;

            ProductsModel _model = bll.GetInfo(ProductsBll.SQL_QUERY);

            if (_model != null)
            {
                // FillType.Show copies model values into the form controls; the category, the two
                // picture URLs and the two content editors are set separately after it.
                FillModel.FillModels(_model, form1, FillModel.FillType.Show);
                UCClassify1.Bind(_model.ClassId);
                UCFileUpload1.MaxPicUrl = _model.MaxPic;
                UCFileUpload1.MinPicUrl = _model.MinPic;
				txtContentCN.Value = _model.ContentCN;
				txtContentUS.Value = _model.ContentUS;
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "没有找到相关信息！", DialogClass.AlartState.Error);
            }
        }
        catch (Exception _e)
        {
            LogClass.Add(LogClass.LogType.Error, _e.ToString(), AboutsBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error);
        }
    }

    /// <summary>
    /// 添加方法
    /// </summary>
    private void Add()
    {
        try
        {
			string ClassId_val = UCClassify1.GetSelectValue();

			//判断序号是否为空
			if (string.IsNullOrEmpty(txtProductNo.Text.Trim()))
			{
				DialogClass.Alart.ShowAlart(HttpContext.Current, "序号不能为空！", DialogClass.AlartState.Error);
				txtProductNo.Focus();
				return;
			}

			//判断产品名称是否为空
			if (string.IsNullOrEmpty(txtProductNameCN.Text.Trim()))
			{
				DialogClass.Alart.ShowAlart(HttpContext.Current, "产品名称不能为空！", DialogClass.AlartState.Error);
				txtProductNameCN.Focus();
				return;
			}

			//判断产品名称是否为空
			if (string.IsNullOrEmpty(txtProductNameUS.Text.Trim()))
			{
				DialogClass.Alart.ShowAlart(HttpContext.Current, "产品名称不能为空！", DialogClass.AlartState.Error);
				txtProductNameUS.Focus();
				return;
			}

            // A missing category stops the add with its own alert, after the number and name
            // checks.
            if (string.IsNullOrEmpty(ClassId_val))
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "请选择分类！", DialogClass.AlartState.Error);
                return;
            }

			ProductsModel _model = new ProductsModel();

			// FillType.Get reads the form controls into the model; the lines after it overwrite
			// the category, pictures and content with values from their own controls.
			FillModel.FillModels(_model, form1, FillModel.FillType.Get);
			_model.ClassId = ClassId_val;
			_model.MaxPic = UCFileUpload1.MaxPicUrl;
			_model.MinPic = UCFileUpload1.MinPicUrl;
			
			_model.ContentCN = txtContentCN.Value;
			_model.ContentUS = txtContentUS.Value;

		    // A click count that is not a number is stored as "1", for example "abc" becomes "1".
		    if (!OBNERIO.Common.PublicClass.IsNumber(_model.ClickNumber))
		    {
		        _model.ClickNumber = "1";
		    }
			
			
            // Add returns an affected-row count, and only a positive count redirects to the
            // product list.
            if (bll.Add(_model,ProductsBll.SQL_ADD) > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "添加成功！", DialogClass.AlartState.Success, "ProductList.aspx");
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "添加失败！", DialogClass.AlartState.Error);
            }
        }
        catch (Exception _e)
        {
            LogClass.Add(LogClass.LogType.Error, _e.ToString(), AboutsBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error);
        }
    }

    /// <summary>
    /// 修改方法
    /// </summary>
    private void Update()
    {
        try
        {
			string ClassId_val = UCClassify1.GetSelectValue();

			// btn_Save_Click already requires an id, so this check guards other callers.
			if (string.IsNullOrEmpty(VSId))
			{
				DialogClass.Alart.ShowAlart(HttpContext.Current, "参数丢失！", DialogClass.AlartState.Error);
				return;
			}

            if (string.IsNullOrEmpty(ClassId_val))
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "请选择分类！", DialogClass.AlartState.Error);
                return;
            }

			ProductsModel _model = new ProductsModel();
			
			ProductsObj.FileterSql _filter = new ProductsObj.FileterSql();
			
			_filter.model.Id = VSId; 
			
			// The Id filter must be on DBFilters.IFilter before bll.Update so the statement
			// targets this product.
			DBFilters.IFilter = _filter;

			FillModel.FillModels(_model, form1, FillModel.FillType.Get);
			_model.ClassId = ClassId_val;
			_model.MaxPic = UCFileUpload1.MaxPicUrl;
			_model.MinPic = UCFileUpload1.MinPicUrl;
			_model.ContentCN = txtContentCN.Value;
			_model.ContentUS = txtContentUS.Value;

		    if (!OBNERIO.Common.PublicClass.IsNumber(_model.ClickNumber))
		    {
		        _model.ClickNumber = "1";
		    }
            // A count below 1 leaves the user on the form with an error alert.
            if (bll.Update(_model,ProductsBll.SQL_UPDATE) > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "修改成功！", DialogClass.AlartState.Success, "ProductList.aspx");
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "修改失败！", DialogClass.AlartState.Error);
            }
        }
        catch (Exception _e)
        {
            LogClass.Add(LogClass.LogType.Error, _e.ToString(), AboutsBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error);
        }
    }

    #region 属性 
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
            return string.Empty;
        }
    }

	private string _SubClass = string.Empty;

    /// <summary>
    /// 主键id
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
    #endregion
    #endregion
}
