/*
 * Exercises the public pages in two ways. Over HTTP, every page is expected to answer only the
 * licence message. In-process, each page's job is repeated through its BLL class. Each query is
 * preceded by setting the shared DBFilters.IFilter, so a query must follow its own filter. The Add
 * helpers also overwrite that filter, so the tests set their filter after calling them. The
 * database copy is shared by all tests, so every test tags its rows with Guid or random text and
 * asserts only on rows it can tell apart.
 */
using System;
using System.Data;
using System.Linq;
using OBNERIO.Bll;
using OBNERIO.Common;
using OBNERIO.DALOleDbServer;
using OBNERIO.Model;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The public site over HTTP: the master page's licence check answers every page.
    /// </summary>
    [Collection("site")]
    public class PublicSiteTests
    {
        /// <summary>
        /// Shared by every test in the "site" collection and passed in through the constructor; one
        /// served copy of the site answers them all.
        /// </summary>
        private readonly SiteFixture site;

        public PublicSiteTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void EveryPublicPage_CompilesAndAnswersTheLicenceMessage()
        {
            // A new client per test, so no cookies carry over from other tests.
            SiteClient browser = new SiteClient(site);
            // The empty path requests the site root; each page must return exactly the message
            // once surrounding whitespace is trimmed.
            foreach (string page in new[] { "", "Default.aspx", "About.aspx?id=company", "NewsList.aspx?nt=1", "NewsView.aspx?id=1",
                "ProductList.aspx?cid=1&title=a", "ProductView.aspx?id=1" })
                Assert.Equal("网站配置错误！", browser.Get(page).Trim());
        }
    }

    /// <summary>
    /// The public pages' jobs behind the licence check, in-process: each page's filter and BLL call.
    /// </summary>
    public class PublicSiteJobsTests
    {
        private const string DESC = "DESC";

        /// <summary>
        /// Calling Use runs TestDatabase's static constructor, which copies the database and points
        /// DataDirectory at the copy before any BLL query.
        /// </summary>
        public PublicSiteJobsTests() { TestDatabase.Use(); }

        [Fact]
        public void Default_LatestElevenNews_NewestFirst()
        {
            NewsBll bll = new NewsBll();
            // Eight hex characters tell this test's rows apart from rows other tests left in the
            // shared database.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Twelve rows are inserted so that taking eleven must drop one: the newest eleven are
            // names 12 down to 2.
            for (int i = 1; i <= 12; i++)
                bll.Add(new NewsModel { NewsNameCN = tag + "-" + i }, "INSERT INTO News (NewsNameCN) VALUES (@NewsNameCN)");

            DBFilters.IFilter = new NewsObj.FileterSql { OrderByField = new[] { "Id" }, OrderBySort = DESC };
            // SQL_TOP_QUERY is formatted with the row count, here 11.
            DataTable dt = bll.GetList(string.Format(NewsBll.SQL_TOP_QUERY, 11));
            // Range(2, 11) is 2..12, reversed to 12..2. The exact match relies on these twelve
            // rows having the highest Ids.
            Assert.Equal(Enumerable.Range(2, 11).Reverse().Select(i => tag + "-" + i), dt.Rows.Cast<DataRow>().Select(r => r["NewsNameCN"].ToString()));
        }

        [Fact]
        public void Default_AboutExcerpt_ById()
        {
            AboutsBll bll = new AboutsBll();
            // The content holds HTML tags that the excerpt must strip.
            int id = AddAbout("home-" + Guid.NewGuid().ToString("N"), "企业简介", "<p>我们是一家<b>专业</b>的制造企业，成立于二〇〇一年。</p>");

            DBFilters.IFilter = new AboutsObj.FileterSql { model = { Id = id.ToString() } };
            DataTable dt = bll.GetList(AboutsBll.SQL_QUERY);
            // With the tags removed, the first twelve characters run from 我 to the second 业; the
            // text is longer, so "..." is appended.
            Assert.Equal("我们是一家专业的制造企业...", PublicClass.cutTitle(PublicClass.RemoveHtml(dt.Rows[0]["AboutContentCN"].ToString()), 12));
        }

        [Fact]
        public void About_ByAboutIndex()
        {
            string index = "contact-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // This index contains the searched one, so the single-row assertion shows AboutIndex
            // is not matched as a substring.
            AddAbout("other-" + index, "别的页面", "别的内容");
            AddAbout(index, "联系我们", "电话：010-12345678");

            DBFilters.IFilter = new AboutsObj.FileterSql { model = { AboutIndex = index } };
            DataTable dt = new AboutsBll().GetList(AboutsBll.SQL_QUERY);
            Assert.Single(dt.Rows.Cast<DataRow>());
            Assert.Equal("联系我们", dt.Rows[0]["AboutNameCN"]);
            Assert.Equal("电话：010-12345678", dt.Rows[0]["AboutContentCN"]);
        }

        [Fact]
        public void NewsList_ByType_NewestFirst()
        {
            NewsBll bll = new NewsBll();
            // The other row's type is "1" followed by this one, e.g. 123456 and 1123456, so the
            // result shows NewsType is not matched as a substring.
            string type = new Random().Next(100000, 999999).ToString();
            AddNews("行业动态一", type);
            AddNews("行业动态二", type);
            AddNews("行业动态三", type);
            AddNews("别的类型", "1" + type);

            // None of the rows sets OrderSort, so Id decides and the last inserted comes first.
            DBFilters.IFilter = new NewsObj.FileterSql { model = { NewsType = type }, OrderByField = new[] { "OrderSort", "Id" }, OrderBySort = DESC };
            DataTable dt = bll.GetList(NewsBll.SQL_QUERY);
            Assert.Equal(new[] { "行业动态三", "行业动态二", "行业动态一" }, dt.Rows.Cast<DataRow>().Select(r => r["NewsNameCN"].ToString()));
        }

        [Fact]
        public void NewsView_ItemWithItsSourceTypeName()
        {
            string source = "新华社" + Guid.NewGuid().ToString("N").Substring(0, 6);
            TypesBll types = new TypesBll();
            // Belong "2" marks a source type, as the left-menu test also treats it.
            types.Add(new TypesModel { Belong = "2", TypeNameCN = source, TypeNameUS = "Xinhua" }, "INSERT INTO Types (Belong, TypeNameCN, TypeNameUS) VALUES (@Belong, @TypeNameCN, @TypeNameUS)");
            DBFilters.IFilter = new TypesObj.FileterSql { model = { TypeNameCN = source } };
            // The name is unique, so its row gives the new type's Id.
            string sourceId = types.GetList(TypesBll.SQL_QUERY).Rows[0]["Id"].ToString();
            string id = AddNews("来源新闻" + source, "1", sourceId);

            DBFilters.IFilter = new NewsObj.FileterSql { model = { Id = id } };
            // The view query adds the source type's Chinese and English names to the news row.
            DataTable dt = new NewsBll().GetList(NewsBll.SQL_VIEW_QUERY);
            Assert.Equal("来源新闻" + source, dt.Rows[0]["NewsNameCN"]);
            Assert.Equal(source, dt.Rows[0]["TypeNameCN"]);
            Assert.Equal("Xinhua", dt.Rows[0]["TypeNameUS"]);
        }

        [Fact]
        public void ProductList_ByCategoryAndTitle()
        {
            string cid = Guid.NewGuid().ToString("N").Substring(0, 12);
            AddProduct(cid, "不锈钢离心泵");
            AddProduct(cid, "铸铁阀门");
            // This name also contains 不锈钢 but sits in another class. Only the first product
            // matches both the name substring and the ClassId.
            AddProduct("x" + cid, "不锈钢管道泵");

            DBFilters.IFilter = new ProductsObj.FileterSql { model = { ProductNameCN = "不锈钢", ClassId = cid }, OrderByField = new[] { "OrderSort", "Id" }, OrderBySort = DESC };
            DataTable dt = new ProductsBll().GetList(ProductsBll.SQL_QUERY);
            Assert.Equal(new[] { "不锈钢离心泵" }, dt.Rows.Cast<DataRow>().Select(r => r["ProductNameCN"].ToString()));
        }

        [Fact]
        public void ProductView_ProductWithItsCategoryName()
        {
            string cid = Guid.NewGuid().ToString("N").Substring(0, 12);
            // The class is added first so the view query can find its name.
            AddClass(cid, "工业水泵", true);
            string id = AddProduct(cid, "多级离心泵");

            DBFilters.IFilter = new ProductsObj.FileterSql { model = { Id = id } };
            DataTable dt = new ProductsBll().GetList(ProductsBll.SQL_VIEW_QUERY);
            Assert.Equal("多级离心泵", dt.Rows[0]["ProductNameCN"]);
            Assert.Equal("工业水泵", dt.Rows[0]["ClassNameCN"]);
        }

        [Fact]
        public void LeftMenu_EnabledCategoriesAndNewsTypes()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            AddClass("on" + tag, "启用分类" + tag, true);
            AddClass("off" + tag, "停用分类" + tag, false);
            // The shared database holds other classes, so only this test's two names are checked.
            DBFilters.IFilter = new ClassifyObj.FileterSql { model = { Working = true } };
            string[] classes = new ClassifyBll().GetList(ClassifyBll.SQL_QUERY).Rows.Cast<DataRow>().Select(r => r["ClassNameCN"].ToString()).ToArray();
            Assert.Contains("启用分类" + tag, classes);
            Assert.DoesNotContain("停用分类" + tag, classes);

            TypesBll types = new TypesBll();
            string sql = "INSERT INTO Types (Belong, OrderSort, TypeNameCN) VALUES (@Belong, @OrderSort, @TypeNameCN)";
            types.Add(new TypesModel { Belong = "1", OrderSort = "2", TypeNameCN = "后类型" + tag }, sql);
            types.Add(new TypesModel { Belong = "1", OrderSort = "1", TypeNameCN = "前类型" + tag }, sql);
            types.Add(new TypesModel { Belong = "2", OrderSort = "0", TypeNameCN = "来源" + tag }, sql);
            // OrderSort ascending puts 前类型 (OrderSort 1) before 后类型 (OrderSort 2), although it was
            // inserted later; Belong "2" leaves out the source type.
            DBFilters.IFilter = new TypesObj.FileterSql { model = { Belong = "1" }, OrderByField = new[] { "OrderSort", "Id" }, OrderBySort = "ASC" };
            // The tag filter drops types from other tests.
            string[] newsTypes = types.GetList(TypesBll.SQL_QUERY).Rows.Cast<DataRow>().Select(r => r["TypeNameCN"].ToString()).Where(n => n.EndsWith(tag)).ToArray();
            Assert.Equal(new[] { "前类型" + tag, "后类型" + tag }, newsTypes);
        }

        [Fact]
        public void ViewPages_UnknownIndexOrId_FindNothing()
        {
            DBFilters.IFilter = new AboutsObj.FileterSql { model = { AboutIndex = "no-such-" + Guid.NewGuid().ToString("N") } };
            Assert.Empty(new AboutsBll().GetList(AboutsBll.SQL_QUERY).Rows);
            // This Id is assumed absent from the database.
            DBFilters.IFilter = new NewsObj.FileterSql { model = { Id = "9999999" } };
            Assert.Empty(new NewsBll().GetList(NewsBll.SQL_VIEW_QUERY).Rows);
            DBFilters.IFilter = new ProductsObj.FileterSql { model = { Id = "9999999" } };
            Assert.Empty(new ProductsBll().GetList(ProductsBll.SQL_VIEW_QUERY).Rows);
        }

        #region 测试数据
        /// <summary>
        /// Reads the new row back by its index, assuming the index is unique, and leaves that
        /// filter set.
        /// </summary>
        private static int AddAbout(string index, string name, string content)
        {
            AboutsBll bll = new AboutsBll();
            bll.Add(new AboutsModel { AboutContentCN = content, AboutIndex = index, AboutNameCN = name },
                "INSERT INTO Abouts (AboutContentCN, AboutIndex, AboutNameCN) VALUES (@AboutContentCN, @AboutIndex, @AboutNameCN)");
            DBFilters.IFilter = new AboutsObj.FileterSql { model = { AboutIndex = index } };
            return Convert.ToInt32(bll.GetList(AboutsBll.SQL_QUERY).Rows[0]["Id"]);
        }

        /// <summary>
        /// Source defaults to "0" for news without a source type.
        /// </summary>
        private static string AddNews(string name, string type, string source = "0")
        {
            NewsBll bll = new NewsBll();
            bll.Add(new NewsModel { NewsNameCN = name, NewsType = type, Source = source },
                "INSERT INTO News (NewsNameCN, NewsType, Source) VALUES (@NewsNameCN, @NewsType, @Source)");
            // Sorting by Id descending makes row 0 the news item just inserted for this type.
            DBFilters.IFilter = new NewsObj.FileterSql { model = { NewsType = type }, OrderByField = new[] { "Id" }, OrderBySort = DESC };
            return bll.GetList(NewsBll.SQL_QUERY).Rows[0]["Id"].ToString();
        }

        private static string AddProduct(string classId, string name)
        {
            ProductsBll bll = new ProductsBll();
            bll.Add(new ProductsModel { ClassId = classId, ProductNameCN = name },
                "INSERT INTO Products (ClassId, ProductNameCN) VALUES (@ClassId, @ProductNameCN)");
            // Same read-back as AddNews: row 0 is the newest product in the class.
            DBFilters.IFilter = new ProductsObj.FileterSql { model = { ClassId = classId }, OrderByField = new[] { "Id" }, OrderBySort = DESC };
            return bll.GetList(ProductsBll.SQL_QUERY).Rows[0]["Id"].ToString();
        }

        /// <summary>
        /// Only inserts; the Id is not read back and the filter is left as it was.
        /// </summary>
        private static void AddClass(string classId, string name, bool working)
        {
            new ClassifyBll().Add(new ClassifyModel { ClassId = classId, ClassNameCN = name, Working = working },
                "INSERT INTO Classify (ClassId, ClassNameCN, Working) VALUES (@ClassId, @ClassNameCN, @Working)");
        }
        #endregion
    }
}
