/*
 * Fills a drop-down with news or information types and returns the selected type id. The host sets
 * Type and CssClass, calls Bind with an optional default id, and then reads GetSelectValue. Type
 * decides the Belong value on the filter, which reaches the query through DBFilters.IFilter. Rows
 * come back sorted by OrderSort, then Id.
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

public class Controls_UCType : System.Web.UI.UserControl
{
    protected DropDownList ddlType;

    #region ==枚举==

    /// <summary>
    /// Bind maps New to Belong "1" and Source to "2".
    /// </summary>
    public enum ShowType 
    { 
        /// <summary>
        /// 新闻
        /// </summary>
        New, 

        /// <summary>
        /// 资讯
        /// </summary>
        Source
    }

    #endregion

    #region ==属性==

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)(this.Context.Profile);
        }
    }

    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    public ShowType Type { get; set; }

    private string _CssClass = string.Empty;
    public string CssClass
    {
        set { _CssClass = value; }
        get { return _CssClass; }
    }

    #endregion

    #region ==生命周期==

    protected void Page_Load(object sender, EventArgs e)
    {
        this.ddlType.CssClass = CssClass;
    }

    #endregion

    #region ==方法== 

    /// <summary>
    /// 绑定类型列表
    /// </summary>
    /// <param name="DefaultItem">默认值</param>
    public void Bind(string DefaultItem)
    {
        try
        {
            TypesBll bll = new TypesBll();
            OBNERIO.DALOleDbServer.TypesObj.FileterSql filter = new OBNERIO.DALOleDbServer.TypesObj.FileterSql();

            switch (Type)
            {
                case ShowType.New:
                    filter.model.Belong = "1";
                    break;
                case ShowType.Source:
                    filter.model.Belong = "2";
                    break;
            }

            filter.OrderByField = new string[] { "OrderSort", "Id" };
            filter.OrderBySort = EnumClass.OrderByEnum.ASC.ToString();	
            OBNERIO.DALOleDbServer.DBFilters.IFilter = filter;

            DataTable dt = bll.GetList(TypesBll.SQL_QUERY);

            this.ddlType.Items.Clear();
            // The placeholder's empty value is what GetSelectValue returns when no type is chosen.
            this.ddlType.Items.Add(new ListItem("=选择=", ""));

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Always shows the TypeNameCN column, whatever the user's language.
                    this.ddlType.Items.Add(new ListItem(dr["TypeNameCN"].ToString(), dr["Id"].ToString()));
                }

                // An empty string is accepted here: FindByValue("") matches the placeholder, so
                // the placeholder is selected. An unknown id also falls back to item 0, the
                // placeholder. A null DefaultItem leaves the selection untouched.
                if (DefaultItem != null)
                {
                    int ii = this.ddlType.Items.IndexOf(this.ddlType.Items.FindByValue(DefaultItem));
                    if (ii != -1)
                    {
                        this.ddlType.Items[ii].Selected = true;
                    }
                    else
                    {
                        this.ddlType.Items[0].Selected = true;
                    }
                }                
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so the list may be partly filled.
            LogClass.Add(LogClass.LogType.EVENT, ex.ToString(), TypesBll.SQL_QUERY);
        }
    }

    /// <summary>
    /// 取当前控件选择值
    /// </summary>
    /// <returns></returns>
    public string GetSelectValue()
    {
        return this.ddlType.SelectedValue;
    }

    #endregion
}
