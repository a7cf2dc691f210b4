/*
 * Checks an administrator's rights for the current request. AModel keeps the admin in
 * HttpContext.Items for this request and falls back to the admin stored in Session. CheckAdmin
 * fills AModel, then ends the response when no admin is signed in or none of the requested rights
 * match. CheckPower answers single-code checks from the same model. Rights are comma-separated
 * codes in AdminPurview.
 */
using OBNERIO.Model;
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
/// <summary>
/// 暂时不要操作该类，否则网站会不能使用。
/// </summary>
public static class PowerClass
{
    private const string AModelItemKey = "PowerClass.AModel";

    public static  AdminsModel AModel
    {
        get
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
                return null;
            // Items lasts one request, so a model set here does not reach other requests; Session
            // is read only when nothing was set yet.
            AdminsModel model = context.Items[AModelItemKey] as AdminsModel;
            if (model == null && context.Session != null)
                model = context.Session["admin"] as AdminsModel;
            return model;
        }
        set
        {
            HttpContext context = HttpContext.Current;
            if (context != null)
                context.Items[AModelItemKey] = value;
        }
    }

    /// <summary>
    /// 检测是否有操作权限
    /// </summary>
    /// <param name="key">如果key为-1则为该模块</param>
    public static void CheckAdmin(string key)
    {
        try
        {
            if (HttpContext.Current.Session["admin"] == null)
            {
                HttpContext.Current.Response.Write("<script language=javascript>window.open('Login.aspx',target='_top');</script>");
                HttpContext.Current.Response.End();
            }
            else
            {
                AModel = (AdminsModel)HttpContext.Current.Session["admin"];
                bool isPurview = false;
                // "-1" grants the whole module without looking at rights.
                if (!"-1".Equals(key))
                {

                    // Both lists are split on commas and compared after trimming, and one shared
                    // code is enough. For example, key "3,5" against rights "1, 5" matches on "5".
                    string[] powers = key.Split(',');
                    string[] purview = AModel.AdminPurview.Split(',');
                    for (int i = 0; i < purview.Length; i++)
                    {
                        for (int j = 0; j < powers.Length; j++)
                        {
                            if (purview[i].Trim().Equals(powers[j].Trim()))
                            {
                                isPurview = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    isPurview = true;
                }
                if (!isPurview)
                {
                    HttpContext.Current.Response.Write("<span style=\"font-size:12px;\"><b>没有管理权限</b> 您没有权限管理该功能，请勿非法进入。</span>");
                    HttpContext.Current.Response.End();
                }
            }
        }
        catch (NullReferenceException)
        {
            // A null key or AdminPurview also lands here and is handled like a missing login.
            HttpContext.Current.Response.Write("<script language=javascript>window.open('Login.aspx',target='_top');</script>");
            HttpContext.Current.Response.End();
        }
    }

    /// <summary>
    /// 检测权限
    /// </summary>
    public static bool CheckPower(string key)
    {
        // Returns false when no admin is known for this request or session.
        if (AModel != null)
        {
            bool isPurview = false;
            foreach (string str in AModel.AdminPurview.Split(','))
            {
                // Only the stored code is trimmed; key is compared as given, so " 5" does not
                // match "5".
                if (str.Trim().Equals(key))
                {
                    isPurview = true;
                    break;
                }
            }
            return isPurview;
        }
        else
            return false;
    }
}
