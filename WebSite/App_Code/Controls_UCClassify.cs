/*
 * Fills a drop-down with enabled product categories, indented by tree depth, and returns the
 * chosen category id. The host page sets CssClass before load, calls Bind with an optional id to
 * preselect, and later reads the choice through GetSelectValue. Bind passes its filter to the
 * query by assigning it to DBFilters.IFilter, so that assignment must come immediately before
 * ClassifyBll.GetList.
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

public class Controls_UCClassify : System.Web.UI.UserControl
{
    protected DropDownList DropDownList1;

    #region ==属性==

    /// <summary>
    /// Empty by default; Page_Load copies it onto the drop-down, so it must be set before the
    /// control loads.
    /// </summary>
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
        this.DropDownList1.CssClass = CssClass;
    }

    #endregion

    #region ==方法== 

    /// <summary>
    /// 绑定产品分类列表
    /// </summary>
    /// <param name="DefaultItem">默认值</param>
    public void Bind(string DefaultItem)
    {
        try
        {
            ClassifyBll bll = new ClassifyBll();

            OBNERIO.DALOleDbServer.ClassifyObj.FileterSql filter = new OBNERIO.DALOleDbServer.ClassifyObj.FileterSql();
            filter.OrderByClassListAndClassOrder = "true";	//按树型层次排序
            filter.model.Working = true;	//按是否启用
            // GetList receives only the query name, so the filter reaches it through this member
            // and must be assigned right before the call.
            OBNERIO.DALOleDbServer.DBFilters.IFilter = filter;

            DataTable dt = bll.GetList(ClassifyBll.SQL_QUERY);

            this.DropDownList1.Items.Clear();
            // The placeholder has an empty value, so GetSelectValue returns an empty string while
            // nothing real is chosen.
            this.DropDownList1.Items.Add(new ListItem("=选择=", ""));

            if (dt.Rows.Count > 0)
            {
                int ClassTJ;
                string ClassId, sTitle;
                foreach (DataRow dr in dt.Rows)
                {                    
                    // ClassTj is treated as the depth level, and level 1 is a top-level category
                    // shown without a prefix.
                    ClassTJ = Convert.ToInt32(dr["ClassTj"]);
                    ClassId = dr["ClassId"].ToString().Trim();
                    sTitle = dr["ClassNameCN"].ToString().Trim();
                    if (ClassTJ==1)
                    {
                        this.DropDownList1.Items.Add(new ListItem(sTitle, ClassId));
                    }
                    else
                    {
                        sTitle = "├ " + sTitle;
                        // Deeper rows get a branch mark plus a prefix built from ClassTj - 1 (2
                        // for a level-3 row), so children line up under their parents in the tree
                        // order requested on the filter.
                        sTitle = PublicClass.StringOfChar(ClassTJ - 1, "　") + sTitle;
                        DropDownList1.Items.Add(new ListItem(sTitle, ClassId));
                    }
                }

                // Preselection only happens when rows exist and DefaultItem is non-empty. With an
                // unknown id, FindByValue returns null, IndexOf gives -1, and the placeholder
                // stays selected.
                if (!string.IsNullOrEmpty(DefaultItem))
                {
                    int ii = this.DropDownList1.Items.IndexOf(this.DropDownList1.Items.FindByValue(DefaultItem));
                    if (ii != -1)
                    {
                        DropDownList1.Items[ii].Selected = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged with the query name and swallowed, so the list may be left partly
            // filled.
            LogClass.Add(LogClass.LogType.EVENT, ex.ToString(), ClassifyBll.SQL_QUERY);
        }
    }

    /// <summary>
    /// 取当前控件选择值
    /// </summary>
    /// <returns></returns>
    public string GetSelectValue()
    {
        return this.DropDownList1.SelectedValue;
    }

    #endregion

    #region ==快捷引用==

    /// <summary>
    /// Typed shortcut to the request profile, hiding the inherited member.
    /// </summary>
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

    #endregion
}
