/*
 * Edits the single site-settings record. On the first request the row with the highest Id is
 * loaded into myform and its Id kept in ViewState. Saving writes the form back to that same row,
 * and if no row was found no Id is stored, so the save button does nothing.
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
//	核心系统： 网站管理系统
//	文件功能描述：网站参数信息管理
//------------------------------------------------
public partial class Admins_SiteInfo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
		// Checks admin rights with the code "0" before anything is loaded.
		PowerClass.CheckAdmin("0");

        if (!IsPostBack)
        {
            BindOne();
        }
    }

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // Without an Id stored by BindOne, the click is ignored and no alert is shown.
        if (!string.IsNullOrEmpty(VSId))
        {
            Update();
        }
    }

    #region ==========方法：=========

    /// <summary>
    /// 业务处理对象
    /// </summary>
    SiteInfosBll bll = new SiteInfosBll();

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
    ///  绑定一条数据
    /// </summary>
    private void BindOne()
    {
        try
        {
            SiteInfosObj.FileterSql _filter = new SiteInfosObj.FileterSql();
	
			// Sorting by Id descending puts the highest Id first, for example Ids 1 and 3 give row
			// 3 first.
			_filter.OrderByField = "Id";
			_filter.OrderBySort = EnumClass.OrderByEnum.DESC.ToString();
			
            DBFilters.IFilter = _filter;

			SiteInfosModel _model = bll.GetInfo(SiteInfosBll.SQL_QUERY_TOP1);

            if (_model != null)
            {
                FillModel.FillModels(_model, myform, FillModel.FillType.Show);
                // The Id is kept in ViewState so the save postback can target this row.
                VSId = _model.Id;
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "没有找到相关信息！", DialogClass.AlartState.Error);
            }
        }
        catch (Exception _e)
        {
            LogClass.Add(LogClass.LogType.Error, _e.ToString(), SiteInfosBll.SQL_QUERY);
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
            if (string.IsNullOrEmpty(VSId))
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "参数丢失！", DialogClass.AlartState.Error);
                return;
            }

			SiteInfosModel _model = new SiteInfosModel();
			
			SiteInfosObj.FileterSql _filter = new SiteInfosObj.FileterSql();
			
			_filter.model.Id = VSId;
			
			DBFilters.IFilter = _filter;

            // FillType.Get reads myform into the model before the three flags are converted.
            FillModel.FillModels(_model, myform, FillModel.FillType.Get);
			
			// The three flag fields read from the form are passed through
			// MethodClass.GetCheckValue, and its result is what gets saved.
			_model.ViewFlagCN = MethodClass.GetCheckValue(_model.ViewFlagCN);
			_model.ViewFlagUS = MethodClass.GetCheckValue(_model.ViewFlagUS);
			_model.CheckMessages = MethodClass.GetCheckValue(_model.CheckMessages);

            // A positive count reloads SiteInfo.aspx so the form shows the saved values.
            if (bll.Update(_model,SiteInfosBll.SQL_UPDATE) > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "保存成功！", DialogClass.AlartState.Success, "SiteInfo.aspx");
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "保存失败！", DialogClass.AlartState.Error);
            }
        }
        catch (Exception _e)
        {
            LogClass.Add(LogClass.LogType.Error, _e.ToString(), SiteInfosBll.SQL_UPDATE);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error);
        }
    }

    #endregion
}
