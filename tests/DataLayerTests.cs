/*
 * Drives the data-access layer the way page code does: DataAccess hands out one DAL object per
 * table, each call is given its SQL statement by the caller, and the rows it touches are narrowed
 * by the filter placed in DBFilters.IFilter just before it. The tests expect a filter to serve one
 * call only and to belong to the thread that set it, so a fresh filter is built before every read,
 * update and delete. Models supply the @ parameters for inserts and updates. Paging calls return
 * the record and page counts through out parameters.
 */
using System;
using System.Data;
using System.Linq;
using OBNERIO.DALFactory;
using OBNERIO.DALOleDbServer;
using OBNERIO.Model;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The DAL through DataAccess, as a caller does: the accessors no page reaches, paging, and
    /// the filter rules the pages rest on.
    /// </summary>
    public class DataLayerTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test method, so TestDatabase.Use runs before every
        /// test here.
        /// </summary>
        public DataLayerTests() { TestDatabase.Use(); }

        [Fact]
        public void Jobs_AddFindUpdateDelete()
        {
            // Add fills the caller's statement's @ parameters from the model and is expected to
            // return the number of rows written, here 1.
            IJobs dal = DataAccess.CreateJobs();
            Assert.Equal(1, dal.Add(new JobsModel { JobNameCN = "会计师", JobNameUS = "Accountant", Numbers = "2" },
                "INSERT INTO Jobs (JobNameCN, JobNameUS, Numbers) VALUES (@JobNameCN, @JobNameUS, @Numbers)"));
            // The filter holds only the first two characters of the stored name, so finding the
            // row depends on the DAL matching part of a name.
            DBFilters.IFilter = new JobsObj.FileterSql { model = { JobNameCN = "会计" } };
            // GetInfo returns the first matching row as a model, and null when nothing matches, as
            // the end of this test checks.
            JobsModel found = dal.GetInfo("SELECT * FROM Jobs");
            Assert.Equal("Accountant", found.JobNameUS);

            // The model given to Update carries only Numbers. The Id in the filter decides which
            // row changes, so the filter must be set right before the call.
            DBFilters.IFilter = new JobsObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal(1, dal.Update(new JobsModel { Numbers = "5" }, "UPDATE Jobs SET Numbers = @Numbers"));
            Assert.Single(dal.GetList("SELECT * FROM Jobs").Rows);  // the spent filter is gone
            DBFilters.IFilter = new JobsObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal("5", dal.GetInfo("SELECT * FROM Jobs").Numbers);

            DBFilters.IFilter = new JobsObj.FileterSql { model = { Id = found.Id } };
            // The DELETE has no WHERE of its own; the filter's Id limits it. The empty list that
            // follows shows the table held only this row.
            Assert.Equal(1, dal.Del("DELETE FROM Jobs"));
            Assert.Empty(dal.GetList("SELECT * FROM Jobs").Rows);
            DBFilters.IFilter = new JobsObj.FileterSql { model = { Id = found.Id } };
            Assert.Null(dal.GetInfo("SELECT * FROM Jobs"));
        }

        [Fact]
        public void Links_AddFindUpdateDelete()
        {
            ILinks dal = DataAccess.CreateLinks();
            Assert.Equal(1, dal.Add(new LinksModel { LinkType = "1", SiteNameCN = "友情链接", SiteUrl = "http://links.example/", ViewFlag = true },
                "INSERT INTO Links (LinkType, SiteNameCN, SiteUrl, ViewFlag) VALUES (@LinkType, @SiteNameCN, @SiteUrl, @ViewFlag)"));
            // ViewFlagFileter is set together with the model's ViewFlag, so both the URL and the
            // flag take part in the lookup, and the row found must have ViewFlag true.
            DBFilters.IFilter = new LinksObj.FileterSql { model = { SiteUrl = "http://links.example/", ViewFlag = true }, ViewFlagFileter = true };
            LinksModel found = dal.GetInfo("SELECT * FROM Links");
            Assert.Equal("友情链接", found.SiteNameCN);
            Assert.True(found.ViewFlag);

            DBFilters.IFilter = new LinksObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal(1, dal.Update(new LinksModel { SiteNameCN = "新链接" }, "UPDATE Links SET SiteNameCN = @SiteNameCN"));
            DBFilters.IFilter = new LinksObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal("新链接", dal.GetInfo("SELECT * FROM Links").SiteNameCN);

            DBFilters.IFilter = new LinksObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal(1, dal.Del("DELETE FROM Links"));
        }

        [Fact]
        public void MemGroup_AddFindUpdateDelete()
        {
            IMemGroup dal = DataAccess.CreateMemGroup();
            Assert.Equal(1, dal.Add(new MemGroupModel { GroupID = "G01", GroupName = "普通会员" },
                "INSERT INTO MemGroup (GroupID, GroupName) VALUES (@GroupID, @GroupName)"));
            // This model's key is spelled ID, not Id. The row is found here by its text GroupID
            // and read back later by ID.
            DBFilters.IFilter = new MemGroupObj.FileterSql { model = { GroupID = "G01" } };
            MemGroupModel found = dal.GetInfo("SELECT * FROM MemGroup");
            Assert.Equal("普通会员", found.GroupName);

            DBFilters.IFilter = new MemGroupObj.FileterSql { model = { GroupID = "G01" } };
            Assert.Equal(1, dal.Update(new MemGroupModel { Explain = "默认组" }, "UPDATE MemGroup SET Explain = @Explain"));
            DBFilters.IFilter = new MemGroupObj.FileterSql { model = { ID = found.ID } };
            Assert.Equal("默认组", dal.GetInfo("SELECT * FROM MemGroup").Explain);

            // no filter: the statement's own WHERE
            Assert.Equal(1, dal.Update(new MemGroupModel { Explain = "新默认组", GroupID = "G01" }, "UPDATE MemGroup SET Explain = @Explain WHERE GroupID = @GroupID"));
            // The update just above ran with no filter set, so only its own WHERE, fed by the
            // model's GroupID, chose the row. Reading back by ID confirms the change.
            DBFilters.IFilter = new MemGroupObj.FileterSql { model = { ID = found.ID } };
            Assert.Equal("新默认组", dal.GetInfo("SELECT * FROM MemGroup").Explain);

            DBFilters.IFilter = new MemGroupObj.FileterSql { model = { ID = found.ID } };
            Assert.Equal(1, dal.Del("DELETE FROM MemGroup"));
        }

        [Fact]
        public void Members_AddFindUpdateDelete()
        {
            IMembers dal = DataAccess.CreateMembers();
            // The statement's parameter is @Pwd while the model property is Password, and the
            // insert is still expected to write one row.
            Assert.Equal(1, dal.Add(new MembersModel { Email = "li@example.com", MemName = "lilei", Password = "secret", Working = true },
                "INSERT INTO Members (Email, MemName, Pwd, Working) VALUES (@Email, @MemName, @Pwd, @Working)"));
            DBFilters.IFilter = new MembersObj.FileterSql { model = { MemName = "lilei", Password = "secret", Working = true }, WorkingFlag = true };
            MembersModel found = dal.GetInfo("SELECT * FROM Members");
            Assert.Equal("li@example.com", found.Email);

            DBFilters.IFilter = new MembersObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal(1, dal.Update(new MembersModel { Working = false }, "UPDATE Members SET Working = @Working"));
            DBFilters.IFilter = new MembersObj.FileterSql { model = { MemName = "lilei", Working = true }, WorkingFlag = true };
            // The same name with Working true and WorkingFlag set now finds nothing, because the
            // update turned Working off. This shows the Working condition is part of the filter.
            Assert.Null(dal.GetInfo("SELECT * FROM Members"));

            DBFilters.IFilter = new MembersObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal(1, dal.Del("DELETE FROM Members"));
        }

        [Fact]
        public void Message_AddFindUpdateDelete()
        {
            IMessage dal = DataAccess.CreateMessage();
            Assert.Equal(1, dal.Add(new MessageModel { Content = "何时发货？", UserName = "zhang" },
                "INSERT INTO Message (Content, UserName) VALUES (@Content, @UserName)"));
            DBFilters.IFilter = new MessageObj.FileterSql { model = { UserName = "zhang" } };
            MessageModel found = dal.GetInfo("SELECT * FROM Message");
            Assert.Equal("何时发货？", found.Content);

            // ReplyTime is kept as a string, and the assertions below need it to read back
            // character for character.
            string replyTime = DateTime.Now.ToString();
            DBFilters.IFilter = new MessageObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal(1, dal.Update(new MessageModel { Reply = "明天", ReplyTime = replyTime }, "UPDATE Message SET Reply = @Reply, ReplyTime = @ReplyTime"));
            DBFilters.IFilter = new MessageObj.FileterSql { model = { Id = found.Id } };
            MessageModel replied = dal.GetInfo("SELECT * FROM Message");
            Assert.Equal("明天", replied.Reply);
            Assert.Equal(replyTime, replied.ReplyTime);

            // the reply time alone
            string later = DateTime.Now.AddDays(1).ToString();
            DBFilters.IFilter = new MessageObj.FileterSql { model = { Id = found.Id } };
            // The later value is one day on from the first reply time, so a matching read-back
            // shows this update was stored.
            Assert.Equal(1, dal.Update(new MessageModel { ReplyTime = later }, "UPDATE Message SET ReplyTime = @ReplyTime"));
            DBFilters.IFilter = new MessageObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal(later, dal.GetInfo("SELECT * FROM Message").ReplyTime);

            DBFilters.IFilter = new MessageObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal(1, dal.Del("DELETE FROM Message"));
        }

        [Fact]
        public void Orders_AddFindUpdateDelete()
        {
            IOrders dal = DataAccess.CreateOrders();
            Assert.Equal(1, dal.Add(new OrdersModel { Linkman = "王五", MemID = "7", Number = "3", ProductNo = "P-100" },
                "INSERT INTO Orders (Linkman, MemID, Number, ProductNo) VALUES (@Linkman, @MemID, @Number, @ProductNo)"));
            DBFilters.IFilter = new OrdersObj.FileterSql { model = { ProductNo = "P-100", MemID = "7" } };
            OrdersModel found = dal.GetInfo("SELECT * FROM Orders");
            Assert.Equal("王五", found.Linkman);

            DBFilters.IFilter = new OrdersObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal(1, dal.Update(new OrdersModel { ReplyContent = "已发货" }, "UPDATE Orders SET ReplyContent = @ReplyContent"));
            DBFilters.IFilter = new OrdersObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal("已发货", dal.GetInfo("SELECT * FROM Orders").ReplyContent);

            DBFilters.IFilter = new OrdersObj.FileterSql { model = { Id = found.Id } };
            Assert.Equal(1, dal.Del("DELETE FROM Orders"));
        }

        [Fact]
        public void PagedList_ReturnsOnePageWithRecordAndPageCounts()
        {
            // All three names share the two-character prefix used by the filter below, so the
            // filter matches all three.
            IAbouts dal = DataAccess.CreateAbouts();
            foreach (string name in new[] { "分页甲", "分页乙", "分页丙" })
                dal.Add(new AboutsModel { AboutNameCN = name }, "INSERT INTO Abouts (AboutNameCN) VALUES (@AboutNameCN)");

            int recordCount, pageCount;
            DBFilters.IFilter = new AboutsObj.FileterSql { model = { AboutNameCN = "分页" } };
            // The last two numbers are the page index and the page size, both 2. The template's
            // {0} and {1} sit in the two TOP clauses, and {2} and {3} mark where filter conditions
            // go in the inner and outer query. With 3 matching rows and pages of 2, pageCount is
            // 3/2 rounded up, which is 2. Page 2 leaves out the first two rows by Id, so only the
            // third insert remains.
            DataTable page = dal.GetList(
                "SELECT TOP {0} * FROM Abouts WHERE Id NOT IN (SELECT TOP {1} Id FROM Abouts WHERE 1=1 {2} ORDER BY Id) {3} ORDER BY Id",
                "SELECT COUNT(*) FROM Abouts", 2, 2, out recordCount, out pageCount);

            Assert.Equal(3, recordCount);
            Assert.Equal(2, pageCount);
            Assert.Single(page.Rows);
            Assert.Equal("分页丙", page.Rows[0]["AboutNameCN"]);

            // types page their own way: the first page, cut from the filtered rows only
            ITypes types = DataAccess.CreateTypes();
            // One row has Belong 8 and three have Belong 9. The Belong 8 row gets the lowest Id,
            // so a page cut before filtering would begin with it.
            foreach (string[] t in new[] { new[] { "8", "分页外" }, new[] { "9", "分页一" }, new[] { "9", "分页二" }, new[] { "9", "分页三" } })
                types.Add(new TypesModel { Belong = t[0], TypeNameCN = t[1] }, "INSERT INTO Types (Belong, TypeNameCN) VALUES (@Belong, @TypeNameCN)");
            DBFilters.IFilter = new TypesObj.FileterSql { model = { Belong = "9" }, OrderByField = new[] { "Id" } };
            // Page index 1, size 2: the three Belong 9 rows give recordCount 3 and pageCount 2,
            // and the page holds the two lowest Ids among them. Here OrderByField is an array,
            // whereas the Abouts filter takes a single string.
            page = types.GetList("SELECT *, Id AS ExtOrderExpression1, -Id AS ExtOrderExpression2 FROM Types", "SELECT COUNT(*) FROM Types", 1, 2, out recordCount, out pageCount);
            Assert.Equal(new[] { 3, 2 }, new[] { recordCount, pageCount });
            Assert.Equal(new object[] { "分页一", "分页二" }, page.Rows.Cast<DataRow>().Select(r => r["TypeNameCN"]));
        }

        [Fact]
        public void Filters_UpdateOnlyTheFilteredRow_MatchPartOfAName_AndOrderSafely()
        {
            IAbouts dal = DataAccess.CreateAbouts();
            dal.Add(new AboutsModel { AboutNameCN = "筛选简介", OrderSort = "1" }, "INSERT INTO Abouts (AboutNameCN, OrderSort) VALUES (@AboutNameCN, @OrderSort)");
            dal.Add(new AboutsModel { AboutNameCN = "筛选文化", OrderSort = "2" }, "INSERT INTO Abouts (AboutNameCN, OrderSort) VALUES (@AboutNameCN, @OrderSort)");

            // a name filter matches part of a name, and the filter's ORDER BY is honoured
            DBFilters.IFilter = new AboutsObj.FileterSql { model = { AboutNameCN = "筛选" }, OrderByField = "OrderSort", OrderBySort = "DESC" };
            DataTable both = dal.GetList("SELECT * FROM Abouts");
            Assert.Equal(new object[] { "筛选文化", "筛选简介" }, new[] { both.Rows[0]["AboutNameCN"], both.Rows[1]["AboutNameCN"] });

            // model and filter parameters together: only the filtered row changes
            DBFilters.IFilter = new AboutsObj.FileterSql { model = { Id = both.Rows[1]["Id"].ToString() } };
            // The statement gets @OrderSort from the model and its Id condition from the filter.
            // The row chosen is both.Rows[1], the one with OrderSort 1.
            Assert.Equal(1, dal.Update(new AboutsModel { OrderSort = "9" }, "UPDATE Abouts SET OrderSort = @OrderSort"));
            DBFilters.IFilter = new AboutsObj.FileterSql { model = { AboutNameCN = "筛选" }, OrderByField = "OrderSort", OrderBySort = "DESC" };
            DataTable after = dal.GetList("SELECT * FROM Abouts");
            // OrderSort reads back as the integer 9 although it was written as "9". Under DESC, 9
            // against 2 puts the updated row first, while the other row keeps 2, so only the
            // filtered row changed.
            Assert.Equal(new object[] { "筛选简介", 9, "筛选文化", 2 },
                new[] { after.Rows[0]["AboutNameCN"], after.Rows[0]["OrderSort"], after.Rows[1]["AboutNameCN"], after.Rows[1]["OrderSort"] });

            // another request's call at the same time neither takes nor sees this filter
            DBFilters.IFilter = new AboutsObj.FileterSql { model = { AboutNameCN = "筛选文化" } };
            // This thread sets no filter and finishes before the next line. If it had taken the
            // main thread's filter, the read below would return both matching rows instead of one.
            System.Threading.Thread other = new System.Threading.Thread(() => dal.GetList("SELECT * FROM Abouts"));
            other.Start();
            other.Join();
            Assert.Single(dal.GetList("SELECT * FROM Abouts").Rows);

            // an unsafe ORDER BY is dropped, the query still runs
            DBFilters.IFilter = new AboutsObj.FileterSql { model = { AboutNameCN = "筛选" }, OrderByField = "Id; DELETE FROM Abouts", OrderBySort = "DESC" };
            // The ORDER BY text carries a second statement, and the query is still expected to
            // return both rows.
            Assert.Equal(2, dal.GetList("SELECT * FROM Abouts").Rows.Count);
            // No filter is set for this count, so its own LIKE does the matching. A count of 2
            // shows both rows are still there after the previous call.
            Assert.Equal(2, dal.GetCount("SELECT COUNT(*) FROM Abouts WHERE AboutNameCN LIKE '筛选%'"));

            // categories: part of the class list with an English name; the tree order with a field order
            IClassify classes = DataAccess.CreateClassify();
            string insert = "INSERT INTO Classify (ClassId, ClassList, ClassNameUS) VALUES (@ClassId, @ClassList, @ClassNameUS)";
            // The child's ClassList is the parent's id followed by its own, so a partial match on
            // F15A covers both rows.
            classes.Add(new ClassifyModel { ClassId = "F15A", ClassList = "F15A", ClassNameUS = "Alpha" }, insert);
            classes.Add(new ClassifyModel { ClassId = "F15B", ClassList = "F15A,F15B", ClassNameUS = "Beta" }, insert);
            DBFilters.IFilter = new ClassifyObj.FileterSql { ClassListLike = "F15A", model = { ClassNameUS = "Beta" } };
            Assert.Equal("F15B", classes.GetList("SELECT * FROM Classify").Rows.Cast<DataRow>().Single()["ClassId"]);
            // Sorting by ClassNameUS descending alone would put Beta (F15B) first. The expected
            // order, F15A then F15B, shows that the class-list order, switched on by the string
            // "true", comes before the field order.
            DBFilters.IFilter = new ClassifyObj.FileterSql { ClassListLike = "F15A", OrderByClassListAndClassOrder = "true", OrderByField = "ClassNameUS", OrderBySort = "DESC" };
            Assert.Equal(new object[] { "F15A", "F15B" }, classes.GetList("SELECT * FROM Classify").Rows.Cast<DataRow>().Select(r => r["ClassId"]));
        }
    }
}
