/*
 * Writes an inline script to the HTTP response that shows a browser alert and, when a url is
 * given, navigates there afterwards.
 */
using System.Web;

namespace OBNERIO.Common
{
    /// <summary>
    /// 对话框类
    /// </summary>
    public class DialogClass
    {
        /// <summary>
        /// 提示状态
        /// </summary>
        public enum AlartState
        {
            SUS,
            Success,
            OK,
            成功,
            Failure,
            Error,
            WARN,
            失败
        }

        /// <summary>
        /// 弹出提示框
        /// </summary>
        public static class Alart
        {
            /// <summary>
            /// 输出提示脚本，url 不为空时提示后转到该地址（不结束输出）
            /// </summary>
            public static void ShowAlart(HttpContext context, string message, AlartState state, string url)
            {
                // JavaScriptStringEncode escapes quotes, backslashes and line breaks, so a message
                // such as It's done cannot end the single-quoted literal early.
                string script = "<script type=\"text/javascript\">alert('" + HttpUtility.JavaScriptStringEncode(message) + "');";
                if (!string.IsNullOrEmpty(url))
                    script += "window.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';";
                // Output continues after this write, so the page keeps rendering; navigation
                // happens in the browser only after the alert is dismissed.
                context.Response.Write(script + "</script>");
            }

            public static void ShowAlart(HttpContext context, string message, AlartState state)
            {
                ShowAlart(context, message, state, null);
            }
        }
    }
}
