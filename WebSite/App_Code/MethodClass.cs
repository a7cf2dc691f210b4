/*
 * Holds site settings in a static field shared by all requests. GetSiteInfo reloads them through
 * SiteInfosBll; on failure it logs and keeps the previous value. GetCheckValue maps the text of
 * true to "1" and anything else to "0".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OBNERIO.Bll;
using OBNERIO.Model;
using OBNERIO.Common;
/// <summary>
/// 暂时不要操作该类，否则网站会不能使用。
/// </summary>
public static class MethodClass
{
    public static SiteInfosModel SiteInfo;

    public static string GetCheckValue(string bol)
    {
        if (bol == true.ToString())
        {
            return "1";
        }
        else
        {
            return "0";
        }
    }

    public static void GetSiteInfo()
    {
        try
        {
            SiteInfosBll bll = new SiteInfosBll();
            SiteInfo = bll.GetInfo(SiteInfosBll.SQL_QUERY);
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), SiteInfosBll.SQL_QUERY);
        }

    }
   
}
