/*
 * Edits or adds a goods type record. On the first request Page_Load checks permission, stores act,
 * id, type and belong from the query string in ViewState and, for act edit in any letter case,
 * fills form1 from the database. btn_Save_Click later updates when an id is present with act edit
 * and adds otherwise. Both writes stamp UpdateTime with the current time, set Belong from the
 * query value, and on success name TypesList.aspx with the same belong parameter as the alert's
 * target.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using OBNERIO.Common;

using OBNERIO.Bll;
using OBNERIO.Model;
using OBNERIO.DALOleDbServer;
using static OBNERIO.DALOleDbServer.TypesObj;

/// <summary>
/// 货物类型管理
/// </summary>
public partial class Admins_Types : System.Web.UI.Page
{
    TypesBll bll = new TypesBll();

    /// <summary>
    /// 参数控制
    /// </summary>
    private string VSAct
    {
        get
        {
            object objRes = this.ViewState["VSAct"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSAct"] = value;
        }
    }
    public string VSName
    {
        get
        {
            object objRes = this.ViewState["VSName"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSName"] = value;
        }
    }
    /// <summary>
    /// Value of the belong query parameter, copied into every saved record and into the return URL.
    /// </summary>
    private string VSBelong
    {
        get
        {
            object objRes = this.ViewState["VSBelong"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSBelong"] = value;
        }
    }
    private string VSId
    {
        get
        {
            object objRes = this.ViewState["VSId"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSId"] = value;
        }
    }
    private string VSType
    {
        get
        {
            object objRes = this.ViewState["VSType"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSType"] = value;
        }
    }

    /// <summary>
    /// 默认加载
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerClass.CheckAdmin("3");//权限判断
        // ViewState keeps these values across postbacks, so they are read from the query string
        // only once.
        if (!IsPostBack)
        {
            VSAct = PublicClass.GetQueryString("act");
            VSId = PublicClass.GetQueryString("id");
            VSType = PublicClass.GetQueryString("type");
            VSBelong = PublicClass.GetQueryString("belong");

            // Lower-casing means act=Edit or EDIT also opens the edit form.
            switch (VSAct.ToLower())
            {
                case "edit"://修改
                    BindOne();
                    break;
                case "add":
                    break;
            }
        }
    }
    /// <summary>
    /// 保存
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // Both conditions are needed for an update; act edit with an empty id falls through to Add
        // and inserts a new record.
        if ((!string.IsNullOrEmpty(VSId)) && "edit".Equals(VSAct.ToLower()))
        {
            Update();
        }
        else
        {
            Add();
        }
    }
    /// <summary>
    /// 绑定一个
    /// </summary>
    private void BindOne()
    {
        try
        {
            // The Id condition must be assigned to DBFilters.IFilter before GetInfo runs.
            FileterSql search = new FileterSql();
            search.model.Id = VSId;//指定条件
            DBFilters.IFilter = search;
            TypesModel model = bll.GetInfo(TypesBll.SQL_QUERY);
            if (model != null)
            {
                // FillType.DB copies model fields into form1's controls; FillType.Page, used when
                // saving, copies the controls into the model.
                FillModel.FillModels(model, form1, FillModel.FillType.DB);
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "没有找到相关信息！", DialogClass.AlartState.Error, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), TypesBll.SQL_QUERY);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error, null);
        }

    }

    private void Add()
    {
        try
        {
            TypesModel model = new TypesModel();
            FillModel.FillModels(model, form1, FillModel.FillType.Page);//填充实体
            // DateTime.Now.ToString() formats the time with the server's current culture.
            model.UpdateTime = DateTime.Now.ToString();
            model.Belong = VSBelong;
            int iResult = bll.Add(model, TypesBll.SQL_ADD);
            if (iResult > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "保存成功！", DialogClass.AlartState.OK, "TypesList.aspx?belong=" + VSBelong);
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "保存失败！", DialogClass.AlartState.Error, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), TypesBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error, null);
        }
    }

    private void Update()
    {
        try
        {

            // btn_Save_Click already requires a non-empty id; this check covers any other caller.
            if (string.IsNullOrEmpty(VSId))
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "参数丢失！", DialogClass.AlartState.Error, null);
                return;
            }

            TypesModel model = new TypesModel();
            // The Id filter, set before the update call, picks the row to change; the model itself
            // is filled only from the form.
            FileterSql search = new FileterSql();
            search.model.Id = VSId;
            DBFilters.IFilter = search;

            FillModel.FillModels(model, form1, FillModel.FillType.Page);
            model.UpdateTime = DateTime.Now.ToString();
            model.Belong = VSBelong;
            int iResult = bll.Update(model, TypesBll.SQL_UPDATE);

            if (iResult > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "保存成功！", DialogClass.AlartState.OK, "TypesList.aspx?belong=" + VSBelong);
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "保存失败！", DialogClass.AlartState.Error, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), TypesBll.SQL_UPDATE);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error, null);
        }
    }
}
