/*
 * Derives the database field suffix for the user's language. The session's userLanguage value, or
 * else the defaultLanguage setting, is read as a hyphenated code. The part after its first hyphen
 * becomes the suffix, and a code without a hyphen falls back to defaultLanguageDB. GetIntField
 * appends the suffix to a field name, and GetInt stores it in CurrentLang for the request.
 */
using System;
using System.Configuration;
using System.Web;

public static class UserLanguage
{
    /// <summary>
    /// 字段加后缀
    /// </summary>
    public static string GetIntField(string field)
    {
        string userLanguage = string.Empty; //用户当前使用语言
        try
        {
            if (HttpContext.Current.Session["userLanguage"] != null)
            {
                userLanguage = HttpContext.Current.Session["userLanguage"].ToString();
            }
            else
            {
                userLanguage = ConfigurationManager.AppSettings["defaultLanguage"].ToString();
            }
            if (userLanguage.IndexOf('-') != -1)
            { 
                // Takes the text between the first and second hyphen. For example, "zh-CN" gives
                // "CN", so field "Title" becomes "TitleCN".
                userLanguage = userLanguage.Split('-')[1];

            }
            else
            {
                userLanguage = ConfigurationManager.AppSettings["defaultLanguageDB"].ToString();
            }
        }
        catch
        {
            // Any failure, such as a missing defaultLanguage setting, also falls back to
            // defaultLanguageDB.
            userLanguage = ConfigurationManager.AppSettings["defaultLanguageDB"].ToString(); 
        }
        return field + userLanguage;
    }

    /// <summary>
    /// 根据语言类型取枚举值
    /// </summary>
    public static string GetLangEnum(LangType lt)
    {

        // Each case returns the member's name; values outside the three members map to "CN".
        switch (lt)
        {
            case LangType.US: return LangType.US.ToString();
            case LangType.TW: return LangType.TW.ToString();
            case LangType.CN: return LangType.CN.ToString();
            default: return LangType.CN.ToString();
        }
    }
    /// <summary>
    /// 当前请求的语言（GetInt 设置，存于本次请求）
    /// </summary>
    public static string CurrentLang
    {
        // Empty until GetInt runs in this request.
        get { return (HttpContext.Current.Items["CurrentLang"] as string) ?? string.Empty; }
        set { HttpContext.Current.Items["CurrentLang"] = value; }
    }



    /// <summary>
    /// Unlike GetIntField it has no catch, so a missing session or setting throws to the caller.
    /// </summary>
    public static void GetInt()
    {
        string userLanguage = string.Empty; //用户当前使用语言
        if (HttpContext.Current.Session["userLanguage"] != null)
        {
            userLanguage = HttpContext.Current.Session["userLanguage"].ToString();
        }
        else
        {
            userLanguage = ConfigurationManager.AppSettings["defaultLanguage"].ToString();
        }
        if (userLanguage.IndexOf('-') != -1)
        {
            userLanguage = userLanguage.Split('-')[1];

        }
        else
        {
            userLanguage = ConfigurationManager.AppSettings["defaultLanguageDB"].ToString();
        }
        CurrentLang = userLanguage;
    }
}

public enum LangType
{
    CN,
    US,
    TW
}
