/*
 * Builds the home page. On the first request, Page_LoadComplete sets the master page heading and
 * type, then fills NewsListStr with list-item HTML for the newest news rows. Page_Load runs
 * getRoom on every request, which parses a fixed HTML table row with two regular expressions. The
 * static BindOne returns a plain-text excerpt of one About entry. Both query methods turn a
 * failure into a logged exception plus the localized read-failed message instead of throwing.
 */
#region Using namespace

using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using OBNERIO.Common;
using OBNERIO.International;
using OBNERIO.Bll;
using System.Data;
using OBNERIO.DALOleDbServer;
using System.Text;
using System.Text.RegularExpressions;
#endregion

public partial class _Default : System.Web.UI.Page
{

    /// <summary>
    /// 最新新闻列表（每个请求各自一份）
    /// </summary>
    public string NewsListStr = string.Empty;

    #region Event
    protected void Page_Load(object sender, EventArgs e)
    {
        getRoom();
    }

    private void getRoom( )
    {
        string html =
@"<tr class='a1'><td width='84' rowspan='1' bgcolor='#EFF6FB'><div align='center'>13层</div></td> <td height='68' width='140' bgcolor='#EFF6FB'><div align='center'>房号：13A</div>  <div align='center'><a href='housedetail.aspx?id=925352' target=_blank><img src='imc/b2.gif' border='0'></a></div></td><td height='68' width='140' bgcolor='#EFF6FB'><div align='center'>房号：13B</div>  <div align='center'><a href='housedetail.aspx?id=925353' target=_blank><img src='imc/b1_2.gif' border='0'></a></div></td></tr>";
        StringBuilder daywrite = new StringBuilder();
        // pattern captures the floor cell text as $1, and everything after that cell up to the
        // closing </tr> as $2. For the string above, $1 is 13层.
        string pattern = @"<tr class='a1'>[\s]*<td[.\s][^>]+><div align='center'>([\d]+层)</div></td>([\w\W]+)</tr>";
        // pattern2 runs over each $2 and matches one room cell at a time, capturing the room label
        // and the link target. Here it matches twice: 房号：13A with housedetail.aspx?id=925352, and
        // 房号：13B with housedetail.aspx?id=925353.
        string pattern2 = @"<td[\w\W][^>]+><div align='center'>(房号：[\d]{2}[A-Za-z]{1})</div>[\s]*<div align='center'><a href='([\w\W][^']+)'";
        Regex regex = new Regex(pattern);
        Regex regex2 = new Regex(pattern2);

        if (regex.IsMatch(html))
        {
            MatchCollection matchesTitle = regex.Matches(html);

            foreach (Match mTitle in matchesTitle)//控制层
            {
                Console.WriteLine(mTitle.Result("$1"));
                // Each floor label, then each room label and link, is appended on its own line in
                // document order.
                daywrite.Append(mTitle.Result("$1") + Environment.NewLine);
                string mtxt = mTitle.Result("$2");
                if (regex2.IsMatch(mtxt))
                {
                    MatchCollection matchesTitle2 = regex2.Matches(mtxt);
                    foreach (Match m2 in matchesTitle2)
                    {
                        Console.WriteLine(m2.Result("$1"));
                        daywrite.Append(m2.Result("$1") + Environment.NewLine);
                        Console.WriteLine(m2.Result("$2"));
                        daywrite.Append(m2.Result("$2") + Environment.NewLine);
                    }
                }
            }
        }

        daywrite.ToString();
    }
    protected void Page_LoadComplete(object sender, EventArgs e) {
        if (!IsPostBack) {
            ((MyMasterPage)Master).SetHead(ResourceManager.GetString("Common_Menu_HomePage"));
            ((MyMasterPage)Master).Stype = MyMasterPage.ShowType.Default;
            // Built only on the first request; a postback shows no list.
            NewsListStr = BindNewsList();
        }
    }
    #endregion

    #region Method
    /// <summary>
    /// 绑定
    /// </summary>
    /// <param name="id">ID</param>
    public static string BindOne(int id,int len)
    {
        // Returns an empty string when no row matches, and the read-failed text when the query
        // throws.
        StringBuilder sbt = new StringBuilder();
        try
        {
            AboutsBll bll = new AboutsBll();
            AboutsObj.FileterSql fs = new AboutsObj.FileterSql();
            fs.model.Id = id.ToString();
            DBFilters.IFilter = fs;
            DataTable dt = bll.GetList(AboutsBll.SQL_QUERY);
            if (null != dt && dt.Rows.Count > 0)
            {
                // RemoveHtml strips markup from the content before the result goes to cutTitle
                // with len.
                sbt.Append(OBNERIO.Common.PublicClass.cutTitle(OBNERIO.Common.PublicClass.RemoveHtml(dt.Rows[0][UserLanguage.GetIntField("AboutContent")].ToString()), len));
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Info, ex.ToString(), AboutsBll.SQL_QUERY);
            sbt.Append(ResourceManager.GetString("Common_Msg_Data_ReadFaied"));
        }
        return sbt.ToString();
    }

    /// <summary>
    /// 绑定最新新闻
    /// </summary>
    private string BindNewsList()
    {
        StringBuilder sbt = new StringBuilder();
        try
        {
            NewsBll bll = new NewsBll();
            NewsObj.FileterSql fs = new NewsObj.FileterSql();
            // Rows are ordered by Id descending, and 11 is substituted into the SQL_TOP_QUERY
            // format string below.
            fs.OrderByField = new string[] { "Id" };
            fs.OrderBySort = EnumClass.OrderByEnum.DESC.ToString();
            DBFilters.IFilter = fs;
            DataTable dt = bll.GetList(string.Format(NewsBll.SQL_TOP_QUERY,11));
            if (null != dt && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row becomes one li linking to NewsView.aspx with its Id. The name is
                    // passed through cutTitle with 30, and AddTime through GetTimeFormat with 0.
                    sbt.Append("<li><a href=\"NewsView.aspx?id=" + dr["Id"] + "\">" + OBNERIO.Common.PublicClass.cutTitle(dr[UserLanguage.GetIntField("NewsName")].ToString(),30) + "</a><span>" +
                        OBNERIO.Common.PublicClass.GetTimeFormat(dr["AddTime"].ToString(), 0) + "</span></li>");
                }
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Info, ex.ToString(), NewsBll.SQL_QUERY);
            // On failure the list holds a single li with the read-failed text, so the page still
            // receives list-item markup.
            sbt.Append("<li>" + ResourceManager.GetString("Common_Msg_Data_ReadFaied") + "</li>");
        }
        return sbt.ToString();
    }
    #endregion
}
