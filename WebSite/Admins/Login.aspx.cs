/*
 * Handles the admin sign-in postback by running a fixed chain of checks, each of which shows an
 * alert and stops on failure: the one-time verification code held in Session, a per-account
 * failure counter in the application Cache, non-empty account and password, and then a database
 * lookup on name plus encrypted password. On a match with an active account the model is kept in
 * Session["admin"] and the browser goes to Index.aspx. On no match the account's failure count is
 * raised.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OBNERIO.Bll;
using OBNERIO.Common;
using static OBNERIO.Common.DialogClass;

public partial class Admins_Login : System.Web.UI.Page
{
    /// <summary>
    /// 页面载入事件
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #region 事件处理
    /// <summary>
    /// 登录
    /// </summary>
    protected void btn_Login_Click(object sender, EventArgs e)
    {
        try
        {
            if (Session["CheckCode"] == null)
            {
                Alart.ShowAlart(HttpContext.Current, "您的浏览器设置已被禁用 Cookies，您必须设置浏览器允许使用 Cookies 选项后才能正常登录！", AlartState.SUS, "Login.aspx");
                return;
            }

            //验证码存于服务器端，比较一次即作废
            string checkCode = Session["CheckCode"].ToString();
            // The code is removed before comparing, so each generated code can be checked once; a
            // wrong entry means a new code is needed.
            Session.Remove("CheckCode");
            if (string.Compare(checkCode, verycode.Text.Trim(), true) != 0)//不区分大小写比较
            {
                Alart.ShowAlart(HttpContext.Current, "对不起，验证码错误！", AlartState.SUS, "Login.aspx");
                return;
            }

            //失败次数按账号记在服务器端，30分钟后清除
            string errKey = "err" + txtfAccount.Text.Trim().ToLower();
            // Example: five wrong passwords store 1 through 5 under "err" plus the lowercased
            // account, so the sixth attempt sees 5 > 4 and is refused.
            object err = Cache[errKey];
            if (err != null && (int)err > 4)
            {
                Alart.ShowAlart(HttpContext.Current, "多次身份验证失败，请30分钟后再重新登录！", AlartState.SUS, "Login.aspx");
                return;
            }

            if (string.IsNullOrEmpty(txtfAccount.Text.Trim()))
            {
                Alart.ShowAlart(HttpContext.Current, "请输入账号！", AlartState.SUS, "Login.aspx");
                txtfAccount.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtfPwd.Text.Trim()))
            {
                Alart.ShowAlart(HttpContext.Current, "请输入密码！", AlartState.SUS, "Login.aspx");
                txtfPwd.Focus();
                return;
            }

            AdminsBll bll = new AdminsBll();
            // The account and encrypted password are handed to the bll query through the static
            // DBFilters.IFilter slot, set just before GetInfo runs.
            OBNERIO.DALOleDbServer.AdminsObj.FileterSql filtersQuery = new OBNERIO.DALOleDbServer.AdminsObj.FileterSql();
            filtersQuery.model.AdminName = txtfAccount.Text.Trim();
            // The trimmed password is encrypted before matching, so stored passwords must be kept
            // in the same Encrypt16 form.
            filtersQuery.model.AdminPwd = PublicClass.Encrypt16(txtfPwd.Text.Trim());
            OBNERIO.DALOleDbServer.DBFilters.IFilter = filtersQuery;
            OBNERIO.Model.AdminsModel adminModel = bll.GetInfo(AdminsBll.SQL_QUERY);
            if (adminModel != null)
            {
                if (adminModel.Working)
                {
                    Session["admin"] = adminModel;
                    // Passing false stops Redirect from ending the request with a
                    // ThreadAbortException, which the catch below would otherwise log as a
                    // failure.
                    Response.Redirect("Index.aspx", false);
                }
                else
                {
                    Alart.ShowAlart(HttpContext.Current, "账号已锁定！", AlartState.SUS, "Login.aspx");
                    return;
                }
            }
            else
            {
                if (err == null)
                {
                    // Each Insert sets a fresh absolute expiry 30 minutes ahead, so the lockout
                    // window restarts from the latest failure.
                    Cache.Insert(errKey, 1, null, DateTime.Now.AddMinutes(30), System.Web.Caching.Cache.NoSlidingExpiration);
                }
                else
                {
                    Cache.Insert(errKey, (int)err + 1, null, DateTime.Now.AddMinutes(30), System.Web.Caching.Cache.NoSlidingExpiration);
                }

                Alart.ShowAlart(HttpContext.Current, "账号或密码错误！", AlartState.SUS, "Login.aspx");
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), AdminsBll.SQL_QUERY);
            Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", AlartState.SUS, "Login.aspx");
        }
    }
    #endregion
}
