/*
 * Drives the back end's admin pages through SiteClient as a logged-in user would. Each test adds
 * its own rows by posting forms, under names no other test uses, then reads list and edit pages
 * back and checks the returned HTML, mostly the alert script that a save or delete answers with.
 * Rows from other tests can remain, so lists are narrowed by a name search or read from their last
 * page. Rows are cut from the HTML by splitting on "<tr", and ids, field names and values are
 * taken out by regular expression. Deletes and checked-row actions post back a list page read
 * beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The back end's about pages, administrators, news types and sources, site settings and
    /// product categories, over HTTP as an administrator uses them.
    /// </summary>
    [Collection("site")]
    public class AdminPagesTests
    {
        /// <summary>
        /// Kept so that LoginAs can open more clients on the same site.
        /// </summary>
        private readonly SiteFixture site;
        private readonly SiteClient admin;

        public AdminPagesTests(SiteFixture site)
        {
            this.site = site;
            // xUnit builds a new instance for every test, so each test starts with its own freshly
            // logged-in administrator client.
            admin = new SiteClient(site);
            admin.Login("admin", "admin888");
        }

        #region 关于我们
        [Fact]
        public void About_ListSearchesByNameAndPages()
        {
            // Eleven rows named 分页1 to 分页11 fill two pages of the search result. The checks wrap
            // names in > and < so that 分页1 does not also match 分页10 or 分页11.
            for (int i = 1; i <= 11; i++) AddAbout("分页" + i, "Page" + i);
            string list = admin.Get("Admins/AboutList.aspx");
            // The search is a postback of the list page with the name box and search button filled
            // in. The page 2 request below reaches the same filter through the an query parameter
            // instead.
            string found = admin.Post("Admins/AboutList.aspx", list, Fields("txtAboutNameCH", "分页", "btnSearch", "搜索"));
            Assert.Contains("共 11 条记录 第 1/2 页", found);
            Assert.Contains(">分页11<", found);
            Assert.DoesNotContain(">分页1<", found);
            Assert.Contains(">分页1<", admin.Get(AboutPath("分页") + "&page=2"));
        }

        [Fact]
        public void About_Add_ShowsInListAndForm()
        {
            // The content holds markup, which the edit form must show HTML-encoded inside its
            // textarea rather than as live tags.
            Assert.Contains("alert('保存成功！')", AddAbout("公司简介", "Profile", "<p>简介内容</p>"));
            string row = Row(admin.Get(AboutPath("公司简介")), "公司简介");
            Assert.Contains(">Profile<", row);
            Assert.Contains("&lt;p&gt;简介内容&lt;/p&gt;", admin.Get("Admins/AboutAEdit.aspx?act=edit&id=" + Id(row)));
        }

        [Fact]
        public void About_Edit_SavesTheForm()
        {
            AddAbout("联系我们", "Contact", "旧内容");
            // The edit link is built from the row's checkbox value, which holds the row id.
            string path = "Admins/AboutAEdit.aspx?act=edit&id=" + Id(Row(admin.Get(AboutPath("联系我们")), "联系我们"));
            string form = admin.Get(path);
            Assert.Contains("value=\"Contact\"", form);
            // The Chinese name changes to 联系方式, so the list is then searched under the new name.
            Assert.Contains("alert('保存成功！')", admin.Post(path, form, Fields("txtAboutNameCN", "联系方式", "txtAboutNameUS", "Contact us",
                "txtAboutIndex", "contact", "txtAboutContentCN", "新内容", "txtAboutContentUS", "new", "btnSave", "保存")));
            Assert.Contains(">Contact us<", Row(admin.Get(AboutPath("联系方式")), "联系方式"));
            Assert.Contains(">新内容</textarea>", admin.Get(path));
        }

        [Fact]
        public void About_DeleteOne()
        {
            AddAbout("待删除页", "ToDelete");
            string list = admin.Get(AboutPath("待删除页"));
            admin.Get("Admins/AboutList.aspx?act=del&id=" + Id(Row(list, "待删除页")));
            Assert.Contains("待删除页", admin.Get(AboutPath("待删除页")));  // a link deletes nothing
            // DeleteRow presses the row's own delete button, posting back the list that was read
            // before any delete.
            Assert.Contains("alert('删除成功！')", DeleteRow(AboutPath("待删除页"), list, "待删除页"));
            Assert.Contains("暂无数据！", admin.Get(AboutPath("待删除页")));
            // Posting the same stale list again targets the id already removed, so the page
            // reports failure.
            Assert.Contains("alert('删除失败！')", DeleteRow(AboutPath("待删除页"), list, "待删除页"));
        }

        [Fact]
        public void About_DeleteCheckedRows()
        {
            AddAbout("批删甲", "A"); AddAbout("批删乙", "B"); AddAbout("批留丙", "C");
            string list = admin.Get(AboutPath("批"));
            // Only the two 批删 rows are checked; 批留丙 is in the same search result and must survive.
            Dictionary<string, string> f = Check(list, "批删甲", "批删乙");
            f["btnDel"] = "删除选中";
            Assert.Contains("alert('删除成功！')", admin.Post(AboutPath("批"), list, f));
            list = admin.Get(AboutPath("批"));
            Assert.DoesNotContain("批删", list);
            Assert.Contains("批留丙", list);
        }

        [Fact]
        public void About_UpdateSortAndClickNumberOfCheckedRows()
        {
            AddAbout("排序甲", "A"); AddAbout("排序乙", "B");
            string list = admin.Get(AboutPath("排序")), row = Row(list, "排序甲"), other = Row(list, "排序乙");
            // Only 排序甲 is checked, yet 排序乙's boxes are posted too, with 9. So 排序甲 ends with sort 5
            // and click number 77, while the unchecked 排序乙 keeps sort 0.
            Dictionary<string, string> f = Check(list, "排序甲");
            f[Name(row, "txtOrderSort")] = "5"; f[Name(row, "txtClickNumber")] = "77";
            f[Name(other, "txtOrderSort")] = "9"; f[Name(other, "txtClickNumber")] = "9";
            f["btnSort"] = "更新排序";
            Assert.Contains("alert('成功更新排序！')", admin.Post(AboutPath("排序"), list, f));
            // The same fields go out again with the click-number button instead of the sort
            // button, so sort values and click numbers are saved by separate postbacks.
            f.Remove("btnSort"); f["btnClickNumber"] = "更新点击量";
            Assert.Contains("alert('成功更新点击量！')", admin.Post(AboutPath("排序"), list, f));
            list = admin.Get(AboutPath("排序"));
            Assert.Equal("5", Value(Row(list, "排序甲"), "txtOrderSort"));
            Assert.Equal("77", Value(Row(list, "排序甲"), "txtClickNumber"));
            Assert.Equal("0", Value(Row(list, "排序乙"), "txtOrderSort"));
            // 排序甲's click number is set back to 0 and posted from the fresh list, to check that
            // zero is stored rather than skipped. f still holds btnClickNumber.
            f[Name(row, "txtClickNumber")] = "0";
            admin.Post(AboutPath("排序"), list, f);
            Assert.Equal("0", Value(Row(admin.Get(AboutPath("排序")), "排序甲"), "txtClickNumber"));
        }

        [Fact]
        public void About_Errors_EmptyNameMissingRowNothingDeleted()
        {
            // A missing Chinese name or a missing English name gives the same alert.
            Assert.Contains("alert('信息名称不能为空！')", AddAbout("", "No Chinese"));
            Assert.Contains("alert('信息名称不能为空！')", AddAbout("无英文名", ""));
            Assert.Contains("alert('没有找到相关信息！')", admin.Get("Admins/AboutAEdit.aspx?act=edit&id=99999"));
            // Posted without a page and with no checked rows, so there is nothing to delete.
            Assert.Contains("alert('删除失败！')", admin.Post("Admins/AboutList.aspx", Fields("btnDel", "删除选中")));
        }
        #endregion

        #region 管理员
        [Fact]
        public void Admins_Add_ListShowsRightsAsText()
        {
            // Rights 2 and 3 must read back in the list as 关于我们,新闻管理,, each name followed by a
            // comma. The built-in admin holds all five.
            Assert.Contains("alert('添加成功！')", AddAdmin("张三", "zhangsan", "zhang123", "2", "3"));
            string list = admin.Get("Admins/AdminsList.aspx");
            string row = Row(list, ">zhangsan<");
            Assert.Contains("<td>关于我们,新闻管理,</td>", row);
            Assert.Contains("<td>网站设置,管理员管理,关于我们,新闻管理,产品管理,</td>", Row(list, ">admin<"));
            Assert.Contains("Admins.aspx?act=editpwd&id=", Row(list, ">admin<"));
            // A login counts as successful when the client ends on /Admins/Index.aspx.
            Assert.Equal("/Admins/Index.aspx", LoginAs("zhangsan", "zhang123").LastUrl);
        }

        [Fact]
        public void Admins_Edit_KeepsAccountAndPasswordWhenLeftEmpty()
        {
            AddAdmin("李四", "lisi", "lisi1234", "2");
            string path = "Admins/Admins.aspx?act=edit&id=" + Id(Row(admin.Get("Admins/AdminsList.aspx"), ">lisi<"));
            string form = admin.Get(path);
            Assert.Contains("name=\"txtAdminName\" disabled=\"disabled\"", form);
            // a browser posts neither the disabled account box nor an untouched password box
            Assert.Contains("alert('修改成功！')", admin.Post(path, form, Fields("txtUserName", "李四改", "hffPwd", Hidden(form, "hffPwd"),
                "chkWorking", "on", "chkAdminPurview$4", "4", "btnSave", "保存")));
            // Only right 4 was posted, so the rights become 产品管理 alone. The account and password,
            // which were not posted, stay as they were, as the later login with lisi1234 shows.
            string row = Row(admin.Get("Admins/AdminsList.aspx"), ">lisi<");
            Assert.Contains(">李四改<", row);
            Assert.Contains("<td>产品管理,</td>", row);
            Assert.Equal("/Admins/Index.aspx", LoginAs("lisi", "lisi1234").LastUrl);
        }

        [Fact]
        public void Admins_DeleteOneAndChecked()
        {
            AddAdmin("王五", "wangwu", "wangwu12", "2");
            AddAdmin("赵六", "zhaoliu", "zhaoliu1", "2");
            string list = admin.Get("Admins/AdminsList.aspx");
            admin.Get("Admins/AdminsList.aspx?act=del&Id=" + Id(Row(list, ">wangwu<")));
            Assert.Contains(">wangwu<", admin.Get("Admins/AdminsList.aspx"));  // a link deletes nothing
            // Both deletes use the list read before either change: first the row's own button for
            // wangwu, then the checkbox for zhaoliu.
            Assert.Contains("alert('删除成功！')", DeleteRow("Admins/AdminsList.aspx", list, ">wangwu<"));
            Dictionary<string, string> f = Check(list, ">zhaoliu<");
            f["btnDel"] = "删除选中";
            Assert.Contains("alert('删除成功！')", admin.Post("Admins/AdminsList.aspx", list, f));
            list = admin.Get("Admins/AdminsList.aspx");
            Assert.DoesNotContain(">wangwu<", list);
            Assert.DoesNotContain(">zhaoliu<", list);
        }

        [Fact]
        public void Admins_ChangeOwnPassword_WithoutAccountsRight()
        {
            AddAdmin("孙七", "sunqi", "sunqi123", "2");
            // sunqi holds only right 2, yet still reaches System.aspx and the editpwd link for its
            // own account.
            SiteClient sunqi = LoginAs("sunqi", "sunqi123");
            // The href is HTML-decoded so that any entity in it, such as an encoded ampersand,
            // becomes plain URL text.
            string path = "Admins/" + WebUtility.HtmlDecode(Regex.Match(sunqi.Get("Admins/System.aspx"), "href=\"(Admins.aspx\\?act=editpwd[^\"]+)\"").Groups[1].Value);
            string form = sunqi.Get(path);
            Assert.DoesNotContain("chkAdminPurview", form);
            // The reply sends the user back to System.aspx.
            Assert.Contains("window.location.href='System.aspx'", sunqi.Post(path, form, Fields("txtUserName", "孙七", "txtAdminPwd", "newpass1",
                "txtfPwd2", "newpass1", "hffPwd", Hidden(form, "hffPwd"), "chkWorking", "on", "btnSave", "保存")));
            Assert.Equal("/Admins/Index.aspx", LoginAs("sunqi", "newpass1").LastUrl);
            // The self-service edit left the rights untouched: sunqi still has only 关于我们.
            Assert.Contains("<td>关于我们,</td>", Row(admin.Get("Admins/AdminsList.aspx"), ">sunqi<"));
        }

        [Fact]
        public void Admins_Errors_EmptyNameShortOrUnequalPasswordTakenAccountMissingRight()
        {
            Assert.Contains("alert('请输入姓名！')", AddAdmin("", "noname", "abcdef", "2"));
            Assert.Contains("alert('请输入账号！')", AddAdmin("无账号", "", "abcdef", "2"));
            Assert.Contains("alert('请输入密码！')", AddAdmin("无密码", "nopass", "", "2"));
            Assert.Contains("alert('密码至少为6位！')", AddAdmin("短密码", "shortpwd", "abc12", "2"));
            // Posted directly because AddAdmin always repeats the password in both boxes; here the
            // two differ in their last character.
            Assert.Contains("alert('密码不一致！')", admin.Post("Admins/Admins.aspx?act=add", Fields("txtUserName", "不一致", "txtAdminName", "unequal",
                "txtAdminPwd", "abcdef", "txtfPwd2", "abcdeg", "btnSave", "保存")));
            // admin is the built-in account, so that account name is always taken.
            Assert.Contains("alert('账号已存在！')", AddAdmin("重复", "admin", "abcdef", "2"));
            Assert.Contains("alert('不存在或已删除！')", admin.Get("Admins/Admins.aspx?act=edit&id=99999"));

            // A user with only right 2 can open the about list, which shows its empty-result text.
            // Every other section listed below answers 没有管理权限, including editing an admin by id.
            AddAdmin("只管关于", "aboutonly", "about123", "2");
            SiteClient limited = LoginAs("aboutonly", "about123");
            Assert.Contains("暂无数据！", limited.Get(AboutPath("不存在的名称")));
            foreach (string page in new[] { "AdminsList.aspx", "Admins.aspx?act=add", "Admins.aspx?act=edit&id=1", "SiteInfo.aspx", "TypesList.aspx?belong=1", "ClassifyList.aspx" })
                Assert.Contains("没有管理权限", limited.Get("Admins/" + page));
        }
        #endregion

        #region 新闻类型与来源、网站设置
        [Fact]
        public void Types_AddTypeAndSource_ListedByBelong()
        {
            // belong selects the list: each type is added under one belong value and must appear
            // only in that list.
            Assert.Contains("alert('保存成功！')", AddType("1", "公司动态", "Company"));
            Assert.Contains("alert('保存成功！')", AddType("2", "本站原创", "Original"));
            string types = admin.Get(TypesPath("1")), sources = admin.Get(TypesPath("2"));
            Assert.Contains(">Company<", Row(types, ">公司动态<"));
            Assert.DoesNotContain("本站原创", types);
            Assert.Contains(">Original<", Row(sources, ">本站原创<"));
            Assert.DoesNotContain("公司动态", sources);
        }

        [Fact]
        public void Types_Edit_SavesTheForm()
        {
            AddType("1", "旧类型", "Old");
            // The edit link is taken from the row's single-quoted href and decoded before it is
            // requested.
            string path = "Admins/" + WebUtility.HtmlDecode(Regex.Match(Row(admin.Get(TypesPath("1")), ">旧类型<"), "href='(Types.aspx[^']+)'").Groups[1].Value);
            string form = admin.Get(path);
            Assert.Contains("value=\"Old\"", form);
            Assert.Contains("alert('保存成功！')", admin.Post(path, form, Fields("txtTypeNameCN", "新类型", "txtTypeNameUS", "New", "btnSave", "保存")));
            string list = admin.Get(TypesPath("1"));
            Assert.Contains(">New<", Row(list, ">新类型<"));
            Assert.DoesNotContain("旧类型", list);
        }

        [Fact]
        public void Types_DeleteOneAndChecked()
        {
            AddType("2", "来源甲", "A"); AddType("2", "来源乙", "B");
            string list = admin.Get(TypesPath("2"));
            // The act=del link carries belong=2 but must still delete nothing; only the postback
            // deletes.
            admin.Get("Admins/TypesList.aspx?act=del&belong=2&id=" + Id(Row(list, ">来源甲<")));
            Assert.Contains("来源甲", admin.Get(TypesPath("2")));  // a link deletes nothing
            Assert.Contains("alert('删除成功！')", DeleteRow(TypesPath("2"), list, ">来源甲<"));
            // A second postback from the same stale list fails, as the row is already gone.
            Assert.Contains("alert('删除失败！')", DeleteRow(TypesPath("2"), list, ">来源甲<"));
            // Checking 来源乙 from that stale list still works, because its row was never deleted.
            Dictionary<string, string> f = Check(list, ">来源乙<");
            f["btnDel"] = "删除选中";
            Assert.Contains("alert('删除成功！')", admin.Post(TypesPath("2"), list, f));
            list = admin.Get(TypesPath("2"));
            Assert.DoesNotContain("来源甲", list);
            Assert.DoesNotContain("来源乙", list);
        }

        [Fact]
        public void Types_UpdateSortOfCheckedRows()
        {
            AddType("1", "排序类型", "Sorted");
            string list = admin.Get(TypesPath("1"));
            Dictionary<string, string> f = Check(list, ">排序类型<");
            // Sort value 9 is posted for the checked row and then read back from the input's value
            // attribute.
            f[Name(Row(list, ">排序类型<"), "txtOrderSort")] = "9";
            f["btnSort"] = "更新排序";
            Assert.Contains("alert('成功更新排序！')", admin.Post(TypesPath("1"), list, f));
            Assert.Equal("9", Value(Row(admin.Get(TypesPath("1")), ">排序类型<"), "txtOrderSort"));
        }

        [Fact]
        public void SiteInfo_LoadsSettingsAndSaves()
        {
            string form = admin.Get("Admins/SiteInfo.aspx");
            // Before any post, the form must already show the English title Web Site; the post
            // sends the same title back.
            Assert.Contains("value=\"Web Site\"", form);
            Assert.DoesNotContain("SystemSN", form);
            // chkViewFlagCN is posted as on, and chkCheckMessages is left out, as a browser leaves
            // out an unchecked box. After saving, the first must be checked and the second not.
            Assert.Contains("alert('保存成功！')", admin.Post("Admins/SiteInfo.aspx", form, Fields("txtSiteTitleCN", "网站", "txtSiteTitleUS", "Web Site",
                "txtCompanyNameCN", "新公司", "txtCompanyNameUS", "New Company", "txtSiteDescriptionCN", "公司网站",
                "chkViewFlagCN", "on", "btnSave", "保存")));
            form = admin.Get("Admins/SiteInfo.aspx");
            Assert.Contains("value=\"New Company\"", form);
            Assert.Contains("公司网站</textarea>", form);
            Assert.Contains("name=\"chkViewFlagCN\" checked=\"checked\"", form);
            Assert.DoesNotContain("name=\"chkCheckMessages\" checked", form);
        }
        #endregion

        #region 产品分类
        [Fact]
        public void Classify_Add_ShowsInTreeAndEnabledOnesInUCClassify()
        {
            // Enabled categories (chkWorking posted) appear in UCClassify's drop-down on the add
            // page. The disabled one appears only in the tree.
            Assert.Contains("alert('添加成功！')", AddClass("电子产品", "Electronics", true));
            Assert.Contains("alert('添加成功！')", AddClass("停用分类", "Disabled", false));
            // A name with angle brackets must come out HTML-encoded in the tree.
            AddClass("灯具<LED>", "Lamps", true);
            string tree = admin.Get("Admins/ClassifyList.aspx");
            Assert.Contains("openfolder.gif align=absmiddle />电子产品<", tree);
            Assert.Contains(">灯具&lt;LED&gt;<", tree);
            Assert.Contains("停用分类", tree);
            // Singleline lets .*? run across line breaks up to the first </select>, so only this
            // drop-down's options are checked.
            string select = Regex.Match(admin.Get("Admins/Classify.aspx?act=add"), "<select name=\"UCClassify1\\$DropDownList1\".*?</select>", RegexOptions.Singleline).Value;
            Assert.Contains(">电子产品<", select);
            Assert.DoesNotContain("停用分类", select);
        }

        [Fact]
        public void Classify_Edit_SavesTheForm()
        {
            AddClass("旧分类", "Old", true);
            string path = "Admins/Classify.aspx?act=edit&classid=" + ClassId("旧分类");
            string form = admin.Get(path);
            Assert.Contains("value=\"Old\"", form);
            Assert.Contains("alert('修改成功！')", admin.Post(path, form, Fields("hdfId", Hidden(form, "hdfId"), "hdClassId", Hidden(form, "hdClassId"),
                "txtClassNameCN", "新分类", "txtClassNameUS", "New", "btnSave", "保存")));
            string tree = admin.Get("Admins/ClassifyList.aspx");
            Assert.Contains(">新分类<", tree);
            Assert.DoesNotContain("旧分类", tree);
            Assert.DoesNotContain("新分类", admin.Get("Admins/Classify.aspx?act=add"));  // 启用 left unchecked
        }

        [Fact]
        public void Classify_Delete()
        {
            AddClass("待删分类", "ToDelete", true);
            string path = "Admins/Classify.aspx?act=del&classid=" + ClassId("待删分类");
            string form = admin.Get(path);  // the link shows the category and its delete button
            Assert.Contains("value=\"ToDelete\"", form);
            // Opening the delete link removes nothing; the category stays in the tree until btnDel
            // is posted.
            Assert.Contains("待删分类", admin.Get("Admins/ClassifyList.aspx"));
            Dictionary<string, string> f = Fields("hdfId", Hidden(form, "hdfId"), "hdClassId", Hidden(form, "hdClassId"), "btnDel", "删除");
            Assert.Contains("alert('删除成功！')", admin.Post(path, form, f));
            Assert.DoesNotContain("待删分类", admin.Get("Admins/ClassifyList.aspx"));
            // Reposting the same form after the delete fails.
            Assert.Contains("alert('删除失败！')", admin.Post(path, form, f));
        }

        [Fact]
        public void TypesAndClassify_Errors_MissingRows()
        {
            // Each edit page answers an id that no row has with an alert; 99999 serves as such an
            // id.
            Assert.Contains("alert('没有找到相关信息！')", admin.Get("Admins/Types.aspx?act=edit&belong=1&id=99999"));
            Assert.Contains("alert('不存在或已删除！')", admin.Get("Admins/Classify.aspx?act=edit&classid=99999"));
        }
        #endregion

        #region 辅助
        /// <summary>
        /// Posts to the add form directly, without reading it first. The English name doubles as
        /// the page index.
        /// </summary>
        private string AddAbout(string nameCN, string nameUS, string content = "")
        {
            return admin.Post("Admins/AboutAEdit.aspx?act=add", Fields("txtAboutNameCN", nameCN, "txtAboutNameUS", nameUS, "txtAboutIndex", nameUS,
                "txtAboutContentCN", content, "txtAboutContentUS", content, "btnSave", "保存"));
        }

        /// <summary>
        /// Each right becomes a checkbox field named chkAdminPurview$n with value n, so right 2
        /// gives chkAdminPurview$2=2. The password fills both boxes, so they always match.
        /// </summary>
        private string AddAdmin(string userName, string account, string password, params string[] rights)
        {
            Dictionary<string, string> f = Fields("txtUserName", userName, "txtAdminName", account, "txtAdminPwd", password,
                "txtfPwd2", password, "chkWorking", "on", "btnSave", "保存");
            foreach (string r in rights) f["chkAdminPurview$" + r] = r;
            return admin.Post("Admins/Admins.aspx?act=add", f);
        }

        private string AddType(string belong, string nameCN, string nameUS)
        {
            return admin.Post("Admins/Types.aspx?act=add&belong=" + belong, Fields("txtTypeNameCN", nameCN, "txtTypeNameUS", nameUS, "btnSave", "保存"));
        }

        /// <summary>
        /// chkWorking is added only when working is true; leaving it out is how an unchecked box is
        /// posted.
        /// </summary>
        private string AddClass(string nameCN, string nameUS, bool working)
        {
            Dictionary<string, string> f = Fields("txtClassNameCN", nameCN, "txtClassNameUS", nameUS, "btnSave", "保存");
            if (working) f["chkWorking"] = "on";
            return admin.Post("Admins/Classify.aspx?act=add", f);
        }

        /// <summary>
        /// Takes the first classid= number in the tree row that contains the name.
        /// </summary>
        private string ClassId(string name)
        {
            return Regex.Match(Row(admin.Get("Admins/ClassifyList.aspx"), name), "classid=(\\d+)").Groups[1].Value;
        }

        /// <summary>
        /// A separate client, so that each extra user logs in alongside the admin client instead of
        /// through it.
        /// </summary>
        private SiteClient LoginAs(string account, string password)
        {
            SiteClient browser = new SiteClient(site);
            browser.Login(account, password);
            return browser;
        }

        /// <summary>
        /// The name is percent-encoded for the query string, so Chinese characters survive in the
        /// URL.
        /// </summary>
        private static string AboutPath(string name) { return "Admins/AboutList.aspx?an=" + Uri.EscapeDataString(name); }

        /// <summary>The list's last page, where the newest rows stand (it runs oldest first, 7 a page).</summary>
        private static string TypesPath(string belong) { return "Admins/TypesList.aspx?belong=" + belong + "&page=999"; }

        /// <summary>
        /// Turns name, value, name, value ... into a dictionary. A repeated name keeps its last
        /// value, and an odd count throws on the missing value.
        /// </summary>
        private static Dictionary<string, string> Fields(params string[] pairs)
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) f[pairs[i]] = pairs[i + 1];
            return f;
        }

        /// <summary>The row of a list that holds text (the &lt;tr&gt; up to the next one).</summary>
        private static string Row(string page, string text)
        {
            // Skip(1) drops the part before the first row. Each piece runs to the next <tr, so the
            // last piece also holds the rest of the page. First throws if no row holds the text,
            // which fails the test.
            return Regex.Split(page, "<tr").Skip(1).First(r => r.Contains(text));
        }

        /// <summary>Presses a row's delete button: the list page last read from path posted back as the button does.</summary>
        private string DeleteRow(string path, string page, string text)
        {
            // The row's button writes its target as __doPostBack(&#39;name&#39;...), and the match
            // takes the name up to the encoded quote. That name goes in __EVENTTARGET with an
            // empty __EVENTARGUMENT.
            return admin.Post(path, page, Fields("__EVENTTARGET", Regex.Match(Row(page, text), "__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value, "__EVENTARGUMENT", ""));
        }

        /// <summary>
        /// The row id is the value of the row's first checkbox; a row without one gives an empty
        /// string.
        /// </summary>
        private static string Id(string row) { return Regex.Match(row, "type=\"checkbox\" value=\"(\\d+)\"").Groups[1].Value; }

        /// <summary>
        /// Returns the whole generated name ending in $field, such as a row prefix followed by
        /// $txtOrderSort, so the same field in another row is not confused with it.
        /// </summary>
        private static string Name(string row, string field) { return Regex.Match(row, "name=\"([^\"]*\\$" + field + ")\"").Groups[1].Value; }

        /// <summary>
        /// Reads the value attribute of the input whose name ends in $field, and expects the name
        /// to come before the value within the tag.
        /// </summary>
        private static string Value(string row, string field) { return Regex.Match(row, "\\$" + field + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value; }

        /// <summary>A hidden field as Mono writes it (id before name), which the client does not pick up.</summary>
        private static string Hidden(string page, string name) { return Regex.Match(page, "name=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value; }

        /// <summary>The fields a browser posts for the checked rows: each checkbox with its value, the row's Id.</summary>
        private static Dictionary<string, string> Check(string page, params string[] texts)
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            // Keys each checkbox by its full fId name and posts the row id as its value, as a
            // checked box is submitted.
            foreach (string t in texts) f[Name(Row(page, t), "fId")] = Id(Row(page, t));
            return f;
        }
        #endregion
    }
}
