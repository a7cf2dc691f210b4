/*
 * Appends formatted log entries to one file per day in the folder named by the LogPath app
 * setting, creating the folder when needed. Callers must be inside an HTTP request, since both the
 * paths and the logged URL come from HttpContext.Current.
 */
using System;
using System.IO;
using System.Web;
using System.Text;
using System.Configuration;


namespace OBNERIO.Common
{

    public static class LogClass
    {
        /// <summary>
        /// Serializes writes within this process, so entries from concurrent requests do not
        /// interleave in the file.
        /// </summary>
        private static readonly object m_LogLock = new object();

        public enum LogType
        {
            Info,
            Warning,
            Error,
            Debug,
            异常,
            失败,
            警告,
            Normal,
            Operation,
            EVENT
        }

        public static void Add(LogType Ltype, string exception, string sql)
        {
            CheckLogFolder();

            // LogPath is joined directly to the date, so it must end with a slash; for example,
            // ~/Log/ gives files named yyyy-MM-dd.log inside that folder.
            String logFile = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["LogPath"].ToString() + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            StringBuilder strLog = new StringBuilder(1000);
            strLog.Append(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>\r\n");

            strLog.Append("LogType：【" + Ltype + "】 Time：【" + DateTime.Now.ToString() + "】");
            strLog.Append("\r\nURL: \r\n " + HttpContext.Current.Request.Url);
            strLog.Append("\r\nSQL：\r\n " + sql);
            strLog.Append("\r\nDebug：\r\n   ");
            strLog.Append(exception);

            strLog.Append("\r\n\r\n");

            lock (m_LogLock)//同一时间只让一个请求写日志
            {
                // The file is opened in append mode with UTF-16 encoding.
                using (StreamWriter sw = new StreamWriter(logFile, true, Encoding.Unicode))
                {
                    sw.Write(strLog);
                }
            }
        }

        private static void CheckLogFolder()
        {
            if (!Directory.Exists(HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["LogPath"].ToString()))) Directory.CreateDirectory(HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["LogPath"].ToString()));
        }
    }
}
