/*
 * Page base class that, when CreateHtml is set, saves the page's rendered HTML as a static file
 * and then sends the browser to that file; otherwise the page renders normally. Pages set
 * FolderUrl, HtmlName and Suffix before rendering to choose the file path.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace OBNERIO.Common
{
    public class HtmlClass : System.Web.UI.Page
    {
        /// <summary>
        /// 每个页面实例各自的设置
        /// </summary>
        private string _FolderUrl = "Html";
        private string _HtmlName = string.Empty;
        private string _Suffix = "html";
        private bool _CreateHtml = false;

        /// <summary>
        /// 生成的文件夹的地址
        /// </summary>
        public string FolderUrl
        {
            get { return this._FolderUrl; }
            set { this._FolderUrl = value; }
        }
        /// <summary>
        /// 需要生成的文件名称(不加后缀)
        /// </summary>
        public string HtmlName
        {
            get { return this._HtmlName; }
            set { this._HtmlName = value; }
        }
        /// <summary>
        /// 文件后缀名(默认为html)
        /// </summary>
        public string Suffix
        {
            get { return this._Suffix; }
            set { this._Suffix = value; }
        }
        /// <summary>
        /// 是否需要生成html
        /// </summary>
        public bool CreateHtml
        {
            get { return this._CreateHtml; }
            set { this._CreateHtml = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!CreateHtml)
            {
                base.Render(writer);
                return;
            }
            try
            {
                string FileUrl = string.Empty;
                string folder = FolderUrl;
                if (folder != "")
                {
                    // Paths are relative to the current request and resolved by Server.MapPath; an
                    // empty FolderUrl places the file beside the page.
                    if (!Directory.Exists(Server.MapPath(folder)))//判断文件存在否
                        Directory.CreateDirectory(Server.MapPath(folder));//不存在创建文件夹
                    folder += "/";
                }
                // With the defaults and an HtmlName of index, this gives Html/index.html.
                FileUrl = folder + HtmlName + "." + Suffix;

                StringWriter strWriter = new StringWriter();
                HtmlTextWriter writers = new HtmlTextWriter(strWriter);
                base.Render(writers);
                // The file is overwritten rather than appended, and written in the system's
                // default ANSI encoding.
                StreamWriter sWriter = new StreamWriter(Server.MapPath(FileUrl), false, System.Text.Encoding.Default);
                sWriter.Write(strWriter.ToString());
                sWriter.Close();
                writers.Close();
                Response.Write(strWriter.ToString());
                // Redirect ends the request by raising ThreadAbortException, which the catch below
                // absorbs; any other error propagates to the caller.
                Response.Redirect(FileUrl);
            }
            catch (System.Threading.ThreadAbortException)//Redirect 结束请求
            {
            }
        }
    }

}
