/*
 * Builds the class tree as HTML table rows on first load and keeps the result in classstring.
 * BindList queries all classes through a filter flagged for ordering by ClassList and ClassOrder.
 * It then writes one row per class, with an icon or indent chosen from ClassTj, the encoded
 * Chinese name, and edit and delete links to Classify.aspx.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OBNERIO.Bll;
using OBNERIO.Common;
using OBNERIO.DALOleDbServer;
using OBNERIO.Model;
using DALOleDbServer = OBNERIO.DALOleDbServer;
/// <summary>
///ClassifyList 的摘要说明
/// </summary>
public partial class Admins_ClassifyList : System.Web.UI.Page
{
    ClassifyBll bll = new ClassifyBll();
    /// <summary>
    /// Stays empty on postbacks, since only the first load fills it.
    /// </summary>
    public string classstring = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerClass.CheckAdmin("4");
        if (!Page.IsPostBack)
        {
            classstring = BindList();
        }
    }
    /// <summary>
    /// 绑定
    /// </summary>
    private string BindList()
    {
        StringBuilder strb = new StringBuilder();
        try
        {
            ClassifyObj.FileterSql fs = new ClassifyObj.FileterSql();
            fs.OrderByClassListAndClassOrder = "true";
            DALOleDbServer.DBFilters.IFilter = fs;
            DataTable dt = bll.GetList(ClassifyBll.SQL_QUERY);
            #region 专题分类
            if (dt != null && dt.Rows.Count > 0)
            {
                string openfolder = string.Empty;
                string indentFormat = "<span style=width:{0}px;text-align:right;display:inline-block;>{1}{2}</span>";
                string folderImage = "<img src=images/openfolder.gif align=absmiddle />";
                string fileImage = "<img src=images/file.gif align=absmiddle />";
                string lineImage = "<img src=images/t.gif align=absmiddle />";
                foreach (DataRow dr in dt.Rows)
                {
                    // A ClassTj of 1 gets the open-folder icon. Higher values get a span 20 pixels
                    // wide per unit of ClassTj holding the line and file icons; for example, 2
                    // gives 40px.
                    int tj = Convert.ToInt32(dr["ClassTj"]);
                    if (tj == 1)
                    {
                        openfolder = folderImage;
                    }
                    else
                    {
                        openfolder =  string.Format(indentFormat,tj*20,lineImage, fileImage);
                    }
                    strb.Append("<tr class=\"tr1\" onmouseover=\"this.className='tr2'\" onmouseout=\"this.className='tr1'\">");
                    strb.Append("<td style=\"padding-left:50px;\">" + openfolder
                        + HttpUtility.HtmlEncode(dr["ClassNameCN"].ToString().Trim()) + "</td>");
                    // The delete link asks for confirmation in the browser and then opens
                    // Classify.aspx in delete mode, which only shows the class; the removal
                    // happens on that page's postback.
                    strb.Append("<td align=\"center\"><a href='Classify.aspx?act=edit&classid="
                        + dr["ClassId"].ToString().Trim()
                        + "'>修改</a> | <a href=\"Classify.aspx?act=del&classid="
                        + dr["ClassId"].ToString().Trim()
                        + "\" onclick=\"return confirm('将同时删除所属产品，确定要执行该删除操作吗？');\">删除</a></td>");
                    strb.Append("</tr>");
                }
            }
            else
            {
                strb.Append("<tr><td align=\"center\"  colspan=\"2\">暂无信息!</td></tr>");
            }
            #endregion
        }
        catch (Exception ex)
        {
            // After an exception, the rows built so far are still returned.
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), ClassifyBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.失败, null);
        }
        return strb.ToString();
    }
}
