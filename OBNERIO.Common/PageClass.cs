/*
 * Binds one page of a DataTable to a Repeater through PagedDataSource and builds the HTML pager
 * shown with it. BindPage turns the requested page string into a clamped 1-based number, sets the
 * zero-based CurrentPageIndex, binds the repeater, and then passes the record count, page size,
 * page count and page number to a strPage builder. The three builders share the same window logic
 * and differ in labels and markup. CN and US emit a div of spans and links, while TW emits a list
 * that uses Webdings glyph characters for navigation.
 */
using System;
using System.Web.UI.WebControls;
using System.Data;
using System.Web;

namespace OBNERIO.Common
{
    public static class PageClass
    {
        /// <summary>
        /// Returns an empty string and leaves the repeater untouched when recordCount is zero or
        /// negative. PageCount comes from the table's row count and pagesize, while recordCount
        /// only feeds the pager text, so the two must agree for the summary to match the rows
        /// shown. A null lang throws at ToUpper.
        /// </summary>
        public static string BindPage(string lang, Repeater repeater, DataTable table, int recordCount, int pagesize, string currentPage, int InorOut, string url)
        {
            int currentindex;
            string page = "";
            if (recordCount > 0)
            {
                //分裝PagedDataSource 
                PagedDataSource pds = new PagedDataSource();
                //指定數據源     
                pds.DataSource = table.DefaultView;
                //允許分頁     
                pds.AllowPaging = true;
                //設置每頁顯示多少條記錄 
                pds.PageSize = pagesize;
                //獲得前台傳過來的頁碼
                if (currentPage != "")
                {
                    if (PublicClass.IsNumber(currentPage))
                    {
                        // Only strings of up to six characters are converted, which keeps
                        // Convert.ToInt32 from overflowing; longer numeric strings go to the last
                        // page. With 4 pages, "9" becomes 4, "0" becomes 1 and "1234567" becomes
                        // 4.
                        if (currentPage.Length < 7)
                        {
                            currentindex = Convert.ToInt32(currentPage);
                            if (currentindex > pds.PageCount)
                            {
                                currentindex = pds.PageCount;
                            }
                            if (currentindex < 1)
                            {
                                currentindex = 1;
                            }
                        }
                        else
                        {
                            currentindex = pds.PageCount;
                        }
                    }
                    else
                    {
                        // Text that PublicClass.IsNumber rejects falls back to page 1, as does an
                        // empty string below.
                        currentindex = 1;
                    }
                }
                else
                {
                    currentindex = 1;
                }
                //分頁從0開始所以－1對應 
                pds.CurrentPageIndex = currentindex - 1;

                // Binding comes after CurrentPageIndex is set, so the repeater renders the
                // requested page and not the first.
                repeater.DataSource = pds;
                repeater.DataBind();
                switch (lang.ToUpper())
                {

                    case "CN":
                    // CN shares its branch with default, and ToUpper makes matching
                    // case-insensitive, so "us" gets the US pager and any unknown code gets the CN
                    // one.
                    default:
                        page = strPageCN(recordCount, pds.PageSize, pds.PageCount, currentindex, InorOut, url);
                        break;
                    case "US":
                        page = strPageUS(recordCount, pds.PageSize, pds.PageCount, currentindex, InorOut, url);
                        break;
                    case "TW":
                        page = strPageTW(recordCount, pds.PageSize, pds.PageCount, currentindex, InorOut, url);
                        break;
                }
                return page;
            }
            else
            {
                return page;
            }
        }


        /// <summary>
        /// Clamps and binds the same way as the language overload, but always builds the CN pager.
        /// </summary>
        public static string BindPage(Repeater repeater, DataTable table, int recordCount, int pagesize, string currentPage, int InorOut, string url)
        {
            int currentindex;
            string page = "";
            if (recordCount > 0)
            {
                //分裝PagedDataSource 
                PagedDataSource pds = new PagedDataSource();
                //指定數據源     
                pds.DataSource = table.DefaultView;
                //允許分頁     
                pds.AllowPaging = true;
                //設置每頁顯示多少條記錄 
                pds.PageSize = pagesize;
                //獲得前台傳過來的頁碼
                if (currentPage != "")
                {
                    if (PublicClass.IsNumber(currentPage))
                    {
                        if (currentPage.Length < 7)
                        {
                            currentindex = Convert.ToInt32(currentPage);
                            if (currentindex > pds.PageCount)
                            {
                                currentindex = pds.PageCount;
                            }
                            if (currentindex < 1)
                            {
                                currentindex = 1;
                            }
                        }
                        else
                        {
                            currentindex = pds.PageCount;
                        }
                    }
                    else
                    {
                        currentindex = 1;
                    }
                }
                else
                {
                    currentindex = 1;
                }
                //分頁從0開始所以－1對應 
                pds.CurrentPageIndex = currentindex - 1;

                repeater.DataSource = pds;
                repeater.DataBind();

                page = strPageCN(recordCount, pds.PageSize, pds.PageCount, currentindex, InorOut, url);

                return page;
            }
            else
            {
                return page;
            }
        }

        /// <summary>
        /// Builds the pager HTML. strUrl is joined directly to "page=N", so it must already end in
        /// "?" or "&amp;"; for example, "list.aspx?" gives "list.aspx?page=3". When InorOut is 1,
        /// the first, previous, next and last links are left out entirely, but the inactive span
        /// placeholders still appear at the first or last page.
        /// </summary>
        public static string strPageCN(int intCounts, int intPageSizes, int intPageCounts, int intThisPages, int InorOut, string strUrl)
        {
            int nCounts = intCounts;
            int nPageCounts = intPageCounts;
            int nPageSizes = intPageSizes;
            // Normally at most 10 numbered links are shown; middle, half of that, places the
            // current page inside the window.
            int nPagesCountView = 10;
            int nThispage = intThisPages;
            int begin = 0; int middle = 0; int end = 0;
            string strPageList = null;

            if (intThisPages > intPageCounts)
            {
                intThisPages = 1;
            }
            middle = nPagesCountView / 2;

            strPageList += "<div class='page_list'>";
            // The summary shows the record count, the current page over the page count, and the
            // page size; 45 records at size 10 on page 2 reads 2/5.
            strPageList += "<span class='nolink'>共 " + nCounts.ToString() + " 条记录 第 " + nThispage.ToString() + "/" + nPageCounts.ToString() + " 页 每页 " + nPageSizes.ToString() + " 条 &nbsp;&nbsp;&nbsp;</span>";

            if (nThispage > 1)
            {
                if (InorOut != 1)
                {
                    strPageList = strPageList + "<a href=\"" + strUrl + "page=1\" title='首页'>首页</a>";
                    strPageList = strPageList + "<a href=\"" + strUrl + "page=" + Convert.ToString(nThispage - 1) + "\" title='上一页'>上一页</a>";//前一页   
                }
            }
            else
            {
                strPageList += "<span class='nolink'>首页</span>";
                strPageList += "<span class='nolink'>上一页</span>";
            }

            // The window applies only above 10 pages. With 20 pages, page 3 shows 1 to 10, page 17
            // (above 20 - 5) shows 20 - 10 + 1 = 11 to 20, and page 12 shows 7 to 17, which is 11
            // links because middle is added on both sides.
            if (nPageCounts > nPagesCountView)
            {
                if (nThispage > (nPageCounts - middle))
                {
                    begin = nPageCounts - nPagesCountView + 1;
                    end = nPageCounts;
                }
                else if (nThispage <= (nPagesCountView - middle))
                {
                    begin = 1;
                    end = nPagesCountView;
                }
                else
                {
                    begin = nThispage - middle;
                    end = nThispage + middle;
                }
            }
            else
            {
                begin = 1;
                end = nPageCounts;
            }

            // Numbered links are emitted only for a positive record count; the current page is
            // unlinked and red.
            if (nCounts > 0)
            {
                for (var i = begin; i <= end; i++)
                {
                    if (i == nThispage)
                    {
                        strPageList = strPageList + "<span><font color='red'>" + i.ToString() + "</font></span>";
                    }
                    else
                    {
                        strPageList = strPageList + "<a href=\"" + strUrl + "page=" + i.ToString() + "\" title=\"第" + i.ToString() + "页\">" + i.ToString() + "</a>";
                    }
                }
            }

            // On the last page, or when the page number exceeds the page count, next and last
            // appear as inactive spans.
            if (nThispage < nPageCounts)
            {
                if (InorOut != 1)
                {
                    // Next points to nThispage + 1 and last points to nPageCounts, both through
                    // the same strUrl prefix.
                    strPageList = strPageList + "<a href=\"" + strUrl + "page=" + Convert.ToString(nThispage + 1) + "\" title='下一页'>下一页</a>";
                    strPageList = strPageList + "<a href=\"" + strUrl + "page=" + nPageCounts + "\" title='末页'>末页</a>";
                }
            }
            else
            {
                strPageList += "<span class='nolink'>下一页</span>";
                strPageList += "<span class='nolink'>末页</span>";
            }
            strPageList += "</div>";
            return strPageList;
        }

        /// <summary>
        /// Follows the same window and link rules as strPageCN, with English labels and titles.
        /// </summary>
        public static string strPageUS(int intCounts, int intPageSizes, int intPageCounts, int intThisPages, int InorOut, string strUrl)
        {
            int nCounts = intCounts;
            int nPageCounts = intPageCounts;
            int nPageSizes = intPageSizes;
            int nPagesCountView = 10;
            int nThispage = intThisPages;
            int begin = 0; int middle = 0; int end = 0;
            string strPageList = null;

            if (intThisPages > intPageCounts)
            {
                intThisPages = 1;
            }
            middle = nPagesCountView / 2;

            strPageList += "<div class='page_list'>";
            strPageList += "<span class='nolink'>Total  " + nCounts.ToString() + " Record Page " + nThispage.ToString() + "/" + nPageCounts.ToString() + "   " + nPageSizes.ToString() + " Record/Page &nbsp;&nbsp;&nbsp;</span>";

            if (nThispage > 1)
            {
                if (InorOut != 1)
                {
                    strPageList = strPageList + "<a href=\"" + strUrl + "page=1\" title='Index'>Index</a>";
                    strPageList = strPageList + "<a href=\"" + strUrl + "page=" + Convert.ToString(nThispage - 1) + "\" title='Previous'>Previous</a>";//前一页   
                }
            }
            else
            {
                strPageList += "<span class='nolink'>Index</span>";
                strPageList += "<span class='nolink'>Previous</span>";
            }

            if (nPageCounts > nPagesCountView)
            {
                if (nThispage > (nPageCounts - middle))
                {
                    begin = nPageCounts - nPagesCountView + 1;
                    end = nPageCounts;
                }
                else if (nThispage <= (nPagesCountView - middle))
                {
                    begin = 1;
                    end = nPagesCountView;
                }
                else
                {
                    begin = nThispage - middle;
                    end = nThispage + middle;
                }
            }
            else
            {
                begin = 1;
                end = nPageCounts;
            }

            if (nCounts > 0)
            {
                for (var i = begin; i <= end; i++)
                {
                    if (i == nThispage)
                    {
                        strPageList = strPageList + "<span><font color='red'>" + i.ToString() + "</font></span>";
                    }
                    else
                    {
                        strPageList = strPageList + "<a href=\"" + strUrl + "page=" + i.ToString() + "\" title=\"Page " + i.ToString() + "\">" + i.ToString() + "</a>";
                    }
                }
            }

            if (nThispage < nPageCounts)
            {
                if (InorOut != 1)
                {
                    strPageList = strPageList + "<a href=\"" + strUrl + "page=" + Convert.ToString(nThispage + 1) + "\" title='Next'>Next</a>";
                    strPageList = strPageList + "<a href=\"" + strUrl + "page=" + nPageCounts + "\" title='Last Page'>Last Page</a>";
                }
            }
            else
            {
                strPageList += "<span class='nolink'>Next</span>";
                strPageList += "<span class='nolink'>Last Page</span>";
            }
            strPageList += "</div>";
            return strPageList;
        }

        /// <summary>
        /// Follows the same window and link rules as strPageCN, but writes a ul inside a div with
        /// class pagination. The summary goes in a fixed-width li and navigation uses Webdings
        /// glyph characters.
        /// </summary>
        public static string strPageTW(int intCounts, int intPageSizes, int intPageCounts, int intThisPages, int InorOut, string strUrl)
        {
            int nCounts = intCounts;
            int nPageCounts = intPageCounts;
            int nPageSizes = intPageSizes;
            int nPagesCountView = 10;
            int nThispage = intThisPages;
            int begin = 0; int middle = 0; int end = 0;
            string strPageList = null;

            if (intThisPages > intPageCounts)
            {
                intThisPages = 1;
            }
            middle = nPagesCountView / 2;
            strPageList += "<div class='pagination'>";
            strPageList += "<ul>";
            strPageList += "<li style='width:300px;'>共 <font color=\"#7b1612\">" + nCounts.ToString() + "</font> 條記錄 第<font color=\"#7b1612\">" + nThispage.ToString() + "/" + nPageCounts.ToString() + "</font> 頁 每頁<font color=\"#7b1612\">" + nPageSizes.ToString() + "</font> 條&nbsp;&nbsp;&nbsp;</li>";

            if (nThispage > 1)
            {
                if (InorOut != 1)
                {
                    strPageList = strPageList + "<li><a href=\"" + strUrl + "page=1\" title='第一頁'><font face=Webdings>9</font></a></li >";
                    strPageList = strPageList + "<li><a href=\"" + strUrl + "page=" + Convert.ToString(nThispage - 1) + "\" title='上一頁'><font face=Webdings>7 </font></a></li>";//前一页   
                }
            }
            else
            {
                // On the first page, the same glyphs appear in a fixed colour without links.
                strPageList += "<li><font color='#7b1612' face=Webdings>9</font></li>";
                strPageList += "<li><font color='#7b1612' face=Webdings>7</font></li>";
            }


            if (nPageCounts > nPagesCountView)
            {
                if (nThispage > (nPageCounts - middle))
                {
                    begin = nPageCounts - nPagesCountView + 1;
                    end = nPageCounts;
                }
                else if (nThispage <= (nPagesCountView - middle))
                {
                    begin = 1;
                    end = nPagesCountView;
                }
                else
                {
                    begin = nThispage - middle;
                    end = nThispage + middle;
                }
            }
            else
            {
                begin = 1;
                end = nPageCounts;
            }

            if (nCounts > 0)
            {
                for (var i = begin; i <= end; i++)
                {
                    if (i == nThispage)
                    {
                        // The current page is a plain li with class currentpage, so only styling
                        // marks it.
                        strPageList = strPageList + "<li class='currentpage'>" + i.ToString() + "</li>";
                    }
                    else
                    {
                        strPageList = strPageList + "<li><a href=\"" + strUrl + "page=" + i.ToString() + "\" title=\"第" + i.ToString() + "頁\"> " + i.ToString() + "</a></li>";
                    }
                }
            }

            if (nThispage < nPageCounts)
            {
                if (InorOut != 1)
                {
                    strPageList = strPageList + "<li><a href=\"" + strUrl + "page=" + Convert.ToString(nThispage + 1) + "\" title='下一頁'><font face=Webdings>8 </font></a></li>";
                    strPageList = strPageList + "<li><a href=\"" + strUrl + "page=" + nPageCounts + "\" title='最後一頁'><font face=Webdings>:</font ></a></li>";
                }
            }
            else
            {
                strPageList += "<li><font color='#7b1612' face=Webdings>8</font></li>";
                strPageList += "<li><font color='#7b1612' face=Webdings>:</font></li>";
            }
            strPageList += "</ul>";
            strPageList += "</div>";
            return strPageList;
        }


    }
}
