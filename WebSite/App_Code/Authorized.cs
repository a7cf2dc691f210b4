/*
 * Gates each request on site configuration. If the encrypted WebInstall setting is absent, it
 * writes an error. If SiteInfo holds a SystemSN, that value must equal the DES-encrypted request
 * host. Otherwise the decrypted WebInstall value is parsed as a date, and the request is rejected
 * once that date has passed. SiteInfo must already be loaded, because a null SiteInfo throws and
 * ends in the generic exception message.
 */
using System;
using System.Configuration;
using System.Web;

using OBNERIO.Common;
/// <summary>
/// 暂时不要操作该类，否则网站会不能使用。
/// </summary>
public static class Authorized
{
    public static void CheckAuthorized()
    {
        bool isEnd = false;
        try
        {
            string systemSN = MethodClass.SiteInfo.SystemSN;

            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["WebInstall"]))
            {
                string testWebInstallDate = DESEncrypt.Decrypt(ConfigurationManager.AppSettings["WebInstall"].ToString());

                if (!string.IsNullOrEmpty(systemSN))
                {
                    string hostname = HttpContext.Current.Request.Url.Host;
                    string webkey = DESEncrypt.Encrypt(hostname);

                    if (!systemSN.Equals(webkey))
                    {

                        HttpContext.Current.Response.Write("非授权网站！");
                        isEnd = true;
                    }

                }
                else
                {
                    // Round-tripping through yyyy-MM-dd drops the time of day, so the difference
                    // counts whole days; a date of yesterday gives TotalDays -1 and ends the
                    // request.
                    DateTime NowDate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                    DateTime UserDate = DateTime.Parse(testWebInstallDate);
                    TimeSpan Trun = UserDate - NowDate;
                    if (Trun.TotalDays < 0)
                    {
                        HttpContext.Current.Response.Write("请更新网站配置！");
                        isEnd = true;
                    }
                }
            }
            else
            {
                HttpContext.Current.Response.Write("网站配置错误！");
                isEnd = true;
            }
        }
        catch
        {
            HttpContext.Current.Response.Write("网站配置异常！");
            isEnd = true;
        }
        finally
        {
            // Ending here, outside the try, keeps the exception Response.End raises from being
            // caught above and replacing the message.
            if (isEnd)
                HttpContext.Current.Response.End();
        }
    }
}
