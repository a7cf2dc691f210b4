/*
 * Drives the back end's login and logout pages over HTTP through SiteClient, checking where each
 * attempt lands and which message it shows. The class belongs to the "site" collection, so it
 * shares one SiteFixture with the other classes in it and does not run alongside them. Admin rows
 * inserted through site.Sql remain for later tests. Extra accounts are stored with
 * PublicClass.Encrypt16 of their password, so that logging in with the plain password can match
 * them.
 */
using System.Collections.Generic;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Logging in to the back end and out again, over HTTP.
    /// </summary>
    [Collection("site")]
    public class LoginTests
    {
        private readonly SiteFixture site;

        public LoginTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void Login_ReachesIndexWithNameAndFrames_LogoutSendsBackToLogin()
        {
            // Each SiteClient keeps its own cookies, so every new one below is a separate session.
            SiteClient browser = new SiteClient(site);
            string index = browser.Login("admin", "admin888");
            Assert.Equal("/Admins/Index.aspx", browser.LastUrl);
            Assert.Contains("管理员（admin）", index);
            Assert.Contains("name=\"leftframe\" src=\"Left.aspx\"", index);
            Assert.Contains("disleft(1)", browser.Get("Admins/Top.aspx"));

            // another admin logging in meanwhile is not shown to this one
            site.Sql("INSERT INTO Admins (UserName, AdminName, AdminPwd, AdminPurview, Working) VALUES ('另一位', 'another', '"
                + OBNERIO.Common.PublicClass.Encrypt16("another8") + "', '2', 1)");
            new SiteClient(site).Login("another", "another8");
            // The other session's login must not change what this one sees. The logout postback,
            // sent with this session's own index page, must not show the other admin's name.
            Assert.DoesNotContain("（another）", browser.Post("Admins/Index.aspx", index, new Dictionary<string, string> { { "__EVENTTARGET", "lbtOut" } }));
            Assert.Contains("window.open('Login.aspx',target='_top')", browser.Get("Admins/Index.aspx"));
        }

        [Fact]
        public void Login_Refused_ForWrongOrUsedCodeEmptyAccountWrongPasswordLockedAccountAndFiveFailures()
        {
            SiteClient browser = new SiteClient(site);
            string page = browser.Get("Admins/Login.aspx");
            // Fetching the code image first gives the session a code, so the posted 0000 is judged
            // against it.
            browser.Get("Admins/CheckCode.aspx");
            string wrongCode = browser.Post("Admins/Login.aspx", page, new Dictionary<string, string>
                { { "txtfAccount", "admin" }, { "txtfPwd", "admin888" }, { "verycode", "0000" }, { "btnLogin", "登录" } });
            Assert.Contains("对不起，验证码错误！", wrongCode);

            // a code is good for one try: the form posted again with it does not log in
            Dictionary<string, string> form = new Dictionary<string, string>
                { { "txtfAccount", "admin" }, { "txtfPwd", "admin888" }, { "verycode", browser.CheckCode() }, { "btnLogin", "登录" } };
            browser.Post("Admins/Login.aspx", page, form);
            Assert.Equal("/Admins/Index.aspx", browser.LastUrl);
            // Posting the same form again with the code that has already worked once must fall
            // back to the login page.
            browser.Post("Admins/Login.aspx", page, form);
            Assert.Equal("/Admins/Login.aspx", browser.LastUrl);

            Assert.Contains("请输入账号！", browser.Login("", "admin888"));

            Assert.Contains("账号或密码错误！", browser.Login("admin", "wrong"));
            Assert.Contains("账号或密码错误！", browser.Login("admin", "wrong"));

            site.Sql("INSERT INTO Admins (UserName, AdminName, AdminPwd, AdminPurview, Working) VALUES ('锁定', 'locked', '"
                + OBNERIO.Common.PublicClass.Encrypt16("locked88") + "', '2', 0)");
            Assert.Contains("账号已锁定！", new SiteClient(site).Login("locked", "locked88"));

            // five failures on an account shut it for 30 minutes, from any browser
            site.Sql("INSERT INTO Admins (UserName, AdminName, AdminPwd, AdminPurview, Working) VALUES ('多次', 'guessed', '"
                + OBNERIO.Common.PublicClass.Encrypt16("guessed8") + "', '2', 1)");
            // A fresh SiteClient for each attempt means no session is shared. The refusal of the
            // right password afterwards therefore shows the failure count is kept per account.
            for (int i = 0; i < 5; i++)
                Assert.Contains("账号或密码错误！", new SiteClient(site).Login("guessed", "wrong"));
            Assert.Contains("多次身份验证失败，请30分钟后再重新登录！", new SiteClient(site).Login("guessed", "guessed8"));
        }
    }
}
