/*
 * Drives the admin pages that carry pictures (banners, news and products) and their upload control
 * over HTTP as the logged-in admin. Each add takes two posts. The first is a multipart upload that
 * stores the file and returns the form with a preview. The second posts the same fields with the
 * save button, using that returned form. The preview's paths are then checked on disk under
 * site.Root. The constructor seeds news types, sources and two product categories only when they
 * are absent, because a new instance is built for every test against the shared database. The
 * helpers find a record's Id and row prefix in the list HTML by regex, so they depend on the exact
 * markup the list pages render.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// 带图片的后台页面：首页图片、新闻、产品与上传控件，经 HTTP 以管理员身份操作。
    /// </summary>
    [Collection("site")]
    public class PicturePagesTests
    {
        private readonly SiteFixture site;
        /// <summary>
        /// Logged in once per instance in the constructor; every request a test makes goes through
        /// this session.
        /// </summary>
        private readonly SiteClient browser;

        #region 测试图片

        /// <summary>4×4 的 GIF</summary>
        private static readonly byte[] Gif = Convert.FromBase64String("R0lGODdhBAAEAIAAAPgAAAAAACwAAAAABAAEAID4AAAAAAACBISPCQUAOw==");

        /// <summary>2×2 的 JPEG</summary>
        private static readonly byte[] Jpg = Convert.FromBase64String(
            "/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDAAgGBgcGBQgHBwcJCQgKDBQNDAsLDBkSEw8UHRofHh0aHBwgJC4nICIsIxwcKDcpLDAxNDQ0Hyc5PT" +
            "gyPC4zNDL/2wBDAQkJCQwLDBgNDRgyIRwhMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjL/wAARCAAC" +
            "AAIDASIAAhEBAxEB/8QAHwAAAQUBAQEBAQEAAAAAAAAAAAECAwQFBgcICQoL/8QAtRAAAgEDAwIEAwUFBAQAAAF9AQIDAAQRBRIhMUEGE1FhBy" +
            "JxFDKBkaEII0KxwRVS0fAkM2JyggkKFhcYGRolJicoKSo0NTY3ODk6Q0RFRkdISUpTVFVWV1hZWmNkZWZnaGlqc3R1dnd4eXqDhIWGh4iJipKT" +
            "lJWWl5iZmqKjpKWmp6ipqrKztLW2t7i5usLDxMXGx8jJytLT1NXW19jZ2uHi4+Tl5ufo6erx8vP09fb3+Pn6/8QAHwEAAwEBAQEBAQEBAQAAAA" +
            "AAAAECAwQFBgcICQoL/8QAtREAAgECBAQDBAcFBAQAAQJ3AAECAxEEBSExBhJBUQdhcRMiMoEIFEKRobHBCSMzUvAVYnLRChYkNOEl8RcYGRom" +
            "JygpKjU2Nzg5OkNERUZHSElKU1RVVldYWVpjZGVmZ2hpanN0dXZ3eHl6goOEhYaHiImKkpOUlZaXmJmaoqOkpaanqKmqsrO0tba3uLm6wsPExc" +
            "bHyMnK0tPU1dbX2Nna4uPk5ebn6Onq8vP09fb3+Pn6/9oADAMBAAIRAxEAPwDi6KKK+ZP3E//Z");

        /// <summary>300×240、24 位的 BMP（大于 200，缩略图按比例缩小）</summary>
        private static byte[] Bmp()
        {
            // 300 × 240 pixels at 3 bytes each gives 216000 bytes of pixel data. Each row is 900
            // bytes, already a multiple of 4, so no row padding is written.
            const int width = 300, height = 240, size = width * height * 3;
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // File header: the two signature bytes, the total size (54 + 216000), a zero reserved
            // field, and the pixel data offset 54, which is the 14-byte file header plus the
            // 40-byte info header. BinaryWriter writes each int as four little-endian bytes, the
            // byte order BMP uses.
            w.Write((byte)'B'); w.Write((byte)'M'); w.Write(54 + size); w.Write(0); w.Write(54);
            // Info header: its own size (40), the width, a positive height (rows stored
            // bottom-up), one plane and 24 bits per pixel.
            w.Write(40); w.Write(width); w.Write(height); w.Write((short)1); w.Write((short)24);
            // No compression, the pixel data size, the two resolution fields, and zero for colours
            // used and colours important.
            w.Write(0); w.Write(size); w.Write(2835); w.Write(2835); w.Write(0); w.Write(0);
            // Every byte is 0x80, so the picture is one flat grey.
            w.Write(Enumerable.Repeat((byte)0x80, size).ToArray());
            return ms.ToArray();
        }

        #endregion

        public PicturePagesTests(SiteFixture site)
        {
            this.site = site;
            // 新闻类型（Belong 1）、来源（Belong 2）与两级产品分类，只建一次
            string sql = "";
            // Each INSERT … SELECT … WHERE NOT EXISTS writes its row only when no type of that
            // name exists, so running this for every test adds each row once.
            foreach (string[] type in new[] { new[] { "1", "测类甲" }, new[] { "1", "测类乙" }, new[] { "2", "测源甲" }, new[] { "2", "测源乙" } })
                sql += "INSERT INTO Types (Belong, TypeNameCN) SELECT " + type[0] + ", '" + type[1] + "' WHERE NOT EXISTS (SELECT 1 FROM Types WHERE TypeNameCN = '" + type[1] + "');";
            // Both categories go in one statement guarded on PT6A alone. PT6B is the child, and
            // its ClassList is the parent's id followed by its own.
            site.Sql(sql + "INSERT INTO Classify (ClassId, ClassList, ClassNameCN, ClassTj, Working) SELECT * FROM (SELECT 'PT6A', 'PT6A', '测家电', 1, 1"
                + " UNION ALL SELECT 'PT6B', 'PT6A,PT6B', '测冰箱', 2, 1) WHERE NOT EXISTS (SELECT 1 FROM Classify WHERE ClassId = 'PT6A')");
            browser = new SiteClient(site);
            browser.Login("admin", "admin888");
        }

        #region 首页图片

        [Fact]
        public void Banner_AddWithUploadedGif_ListShowsItsPicture()
        {
            string picture = AddBanner("横幅新增");
            // The stored name is fourteen digits plus the uploaded file's extension. The list
            // regex below ties that picture to the row carrying the description.
            Assert.Matches(@"^uploadfiles/\d{14}\.gif$", picture);
            Assert.True(File.Exists(SiteFile(picture)));
            Assert.Matches("src='../" + picture + "'[^\\n]*\\s*<td><a [^>]*>横幅新增</a>", browser.Get("Admins/FlashList.aspx"));
        }

        [Fact]
        public void Banner_Edit_ChangesTextAndKeepsPicture()
        {
            string picture = AddBanner("横幅编辑前");
            string path = "Admins/FlashAEdit.aspx?act=edit&id=" + IdOf(browser.Get("Admins/FlashList.aspx"), "横幅编辑前"), page = browser.Get(path);
            Assert.Equal("http://banner", Value(page, "txtLinkUrl"));
            // The save sends no new file, so the picture must stay as it was while the text and
            // link change.
            Assert.Contains("保存成功！", browser.Post(path, page, new Dictionary<string, string>
                { { "txtDescriptionCN", "横幅编辑后" }, { "txtDescriptionUS", "Edited" }, { "txtLinkUrl", "http://edited" }, { "btn_Save", "保存" } }));
            Assert.Matches("src='../" + picture + "'[^\\n]*\\s*<td><a [^>]*>横幅编辑后</a></td>\\s*<td>http://edited</td>", browser.Get("Admins/FlashList.aspx"));
        }

        [Fact]
        public void Banner_DeleteOneAndChecked_RemovesRowsAndPictures()
        {
            string picture = AddBanner("横幅删一");
            // A plain GET with act=del goes first; the file still being there afterwards shows
            // that only the postback deletes.
            browser.Get("Admins/FlashList.aspx?act=del&id=" + IdOf(browser.Get("Admins/FlashList.aspx"), "横幅删一"));
            Assert.True(File.Exists(SiteFile(picture)));  // 链接不删除
            Assert.Contains("删除成功！", DeleteOne("Admins/FlashList.aspx", "横幅删一"));
            // Deleting the record through the postback also removes its picture file from disk.
            Assert.False(File.Exists(SiteFile(picture)));

            picture = AddBanner("横幅删选");
            Assert.Contains("删除成功！", DeleteChecked("Admins/FlashList.aspx", "横幅删选"));
            Assert.False(File.Exists(SiteFile(picture)));
            Assert.DoesNotMatch("横幅删[一选]", browser.Get("Admins/FlashList.aspx"));
        }

        #endregion

        #region 新闻

        [Fact]
        public void News_AddWithTypeSourceJpgAndContents_ListShowsItAndThumbnailIsMade()
        {
            string[] pictures = AddNews("新闻新增", "测类甲", "测源甲");
            Assert.Matches(@"^uploadfiles/\d{14}\.jpg$", pictures[0]);
            // The thumbnail keeps the base name with _min and a .jpeg extension: uploadfiles/N.jpg
            // becomes uploadfiles/N_min.jpeg.
            Assert.Equal(pictures[0].Replace(".jpg", "_min.jpeg"), pictures[1]);
            Assert.True(File.Exists(SiteFile(pictures[0])) && File.Exists(SiteFile(pictures[1])));
            // .jpeg 图：缩略图不覆盖原图
            string[] jpeg = AddNews("新闻新增JPEG", "测类甲", "测源甲", "news.jpeg");
            // For a .jpeg upload the thumbnail name still differs by _min, so the original and the
            // thumbnail stay two files.
            Assert.Equal(jpeg[0].Replace(".jpeg", "_min.jpeg"), jpeg[1]);
            string list = browser.Get("Admins/NewList.aspx");
            Assert.Matches("新闻新增</a></td>\\s*<td>测源甲</td>", list);

            string edit = browser.Get("Admins/New.aspx?act=edit&id=" + IdOf(list, "新闻新增"));
            Assert.Contains(">内容新闻新增</textarea>", edit);
            Assert.Contains(">English</textarea>", edit);
            // The type preselected in the edit form must be the one chosen at add time, and the
            // preview shows the second path, the thumbnail.
            Assert.Contains("selected=\"selected\" value=\"" + TypeId("测类甲") + "\"", edit);
            Assert.Contains("src=\"../" + pictures[1] + "\"", edit);
        }

        [Fact]
        public void News_Edit_ChangesTitleTypeSourceAndContent()
        {
            AddNews("新闻编辑前", "测类甲", "测源甲");
            string path = "Admins/New.aspx?act=edit&id=" + IdOf(browser.Get("Admins/NewList.aspx"), "新闻编辑前");
            Assert.Contains("保存成功！", browser.Post(path, new Dictionary<string, string>
            {
                { "txtNewsNameCN", "新闻编辑后" }, { "txtNewsNameUS", "Edited" }, { "ddlNewsType$ddlType", TypeId("测类乙") },
                { "ddlSource$ddlType", TypeId("测源乙") }, { "txtClickNumber", "5" }, { "txtContentCN", "改后内容" }, { "txtContentUS", "new" }, { "btn_Save", "保存" }
            }));
            string edit = browser.Get(path);
            Assert.Equal("新闻编辑后", Value(edit, "txtNewsNameCN"));
            Assert.Contains("selected=\"selected\" value=\"" + TypeId("测类乙") + "\"", edit);
            Assert.Contains("selected=\"selected\" value=\"" + TypeId("测源乙") + "\"", edit);
            Assert.Contains(">改后内容</textarea>", edit);
        }

        [Fact]
        public void News_List_FiltersByTypeSourceAndTitle()
        {
            AddNews("新闻筛选一", "测类甲", "测源甲");
            AddNews("新闻筛选二 B6", "测类乙", "测源乙");
            // 搜索转向的地址带原样的中文，本测试客户端按 Latin-1 读它，故搜索词用 ASCII
            string found = browser.Post("Admins/NewList.aspx", new Dictionary<string, string>
                { { "ddlNewsType$ddlType", TypeId("测类乙") }, { "ddlSource$ddlType", TypeId("测源乙") }, { "txtfTitle", "B6" }, { "btn_Search", "搜索" } });
            // Type, source and the ASCII part of the title together leave only the second item.
            Assert.Contains("新闻筛选二", found);
            Assert.DoesNotContain("新闻筛选一", found);
            Assert.Contains("新闻筛选一", browser.Get("Admins/NewList.aspx?type=" + TypeId("测类甲")));
            // The source filter in the query string must leave out the item under the other
            // source. A postback from that list must send the browser back with the same source in
            // its address.
            string source = TypeId("测源乙"), bySource = browser.Get("Admins/NewList.aspx?source=" + source);
            Assert.DoesNotContain("新闻筛选一", bySource);
            // 批量操作后回到同一来源的列表
            Assert.Contains("window.location.href='NewList.aspx?type=&source=" + source + "&title=&'", browser.Post("Admins/NewList.aspx?source=" + source,
                bySource, new Dictionary<string, string> { { "btn_Sort", "更新排序" } }));
        }

        [Fact]
        public void News_DeleteOneAndChecked_RemovesRows()
        {
            AddNews("新闻删一", "测类甲", "测源甲");
            AddNews("新闻删选", "测类甲", "测源甲");
            // As with banners, the GET with act=del leaves the row in place.
            browser.Get("Admins/NewList.aspx?act=del&id=" + IdOf(browser.Get("Admins/NewList.aspx"), "新闻删一"));
            Assert.Contains("新闻删一", browser.Get("Admins/NewList.aspx"));  // 链接不删除
            Assert.Contains("删除成功！", DeleteOne("Admins/NewList.aspx", "新闻删一"));
            Assert.Contains("删除成功！", DeleteChecked("Admins/NewList.aspx", "新闻删选"));
            Assert.DoesNotMatch("新闻删[一选]", browser.Get("Admins/NewList.aspx"));
        }

        [Fact]
        public void News_SortAndClickNumberOfCheckedRows_AreSaved()
        {
            AddNews("新闻排序", "测类甲", "测源甲");
            SortAndClickNumber("Admins/NewList.aspx", "新闻排序");
        }

        #endregion

        #region 产品

        [Fact]
        public void Product_AddWithCategoryAndBmp_ListShowsItWithThumbnail()
        {
            string[] pictures = AddProduct("PT6-ADD", "产品新增", "PT6B");
            // The first path keeps the .bmp extension. The list below shows the second path, the
            // thumbnail.
            Assert.Matches(@"^uploadfiles/\d{14}\.bmp$", pictures[0]);
            Assert.True(File.Exists(SiteFile(pictures[0])) && File.Exists(SiteFile(pictures[1])));
            // Regex.Escape keeps the dots in the thumbnail path literal. The row must show the
            // number, the name link and the child category's name, in that order.
            Assert.Matches("<img src='../" + Regex.Escape(pictures[1]) + "'[^\\n]*\\s*<td>PT6-ADD</td>\\s*<td><a [^>]*>产品新增</a></td>\\s*<td>测冰箱</td>",
                browser.Get("Admins/ProductList.aspx"));
        }

        [Fact]
        public void Product_Edit_ChangesNameAndCategory()
        {
            AddProduct("PT6-EDIT", "产品编辑前", "PT6B");
            string path = "Admins/Product.aspx?act=edit&id=" + IdOf(browser.Get("Admins/ProductList.aspx"), "产品编辑前");
            Assert.Contains("修改成功！", browser.Post(path, new Dictionary<string, string>
            {
                { "txtProductNo", "PT6-EDIT" }, { "txtProductNameCN", "产品编辑后" }, { "txtProductNameUS", "Edited" },
                { "UCClassify1$DropDownList1", "PT6A" }, { "txtPriceCN", "99元" }, { "btn_Save", "保存" }
            }));
            string page = browser.Get(path);
            Assert.Equal("99元", Value(page, "txtPriceCN"));
            // The category dropdown now preselects PT6A, and the list shows the parent category's
            // name.
            Assert.Contains("selected=\"selected\" value=\"PT6A\"", page);
            Assert.Matches("产品编辑后</a></td>\\s*<td>测家电</td>", browser.Get("Admins/ProductList.aspx"));
        }

        [Fact]
        public void Product_List_FiltersByCategoryNumberAndName()
        {
            AddProduct("PT6-F1", "产品筛选一", "PT6A");
            AddProduct("PT6-F2", "产品筛选二 B6", "PT6B");
            string found = browser.Post("Admins/ProductList.aspx", new Dictionary<string, string>
                { { "UCClassify1$DropDownList1", "PT6B" }, { "txtProductNo", "" }, { "txtProductNameCN", "B6" }, { "btn_Search", "搜索" } });
            Assert.Contains("产品筛选二", found);
            Assert.DoesNotContain("产品筛选一", found);
            // PT6-F2 is in PT6B, a child of PT6A, yet cid=PT6A lists it too, so a category filter
            // also covers subcategories.
            found = browser.Get("Admins/ProductList.aspx?cid=PT6A");
            Assert.Contains("产品筛选一", found);
            Assert.Contains("产品筛选二", found);
            // Filtering by one product number must show that product alone: neither the other
            // product nor the empty-list message.
            Assert.DoesNotMatch("产品筛选二|暂无数据", browser.Get("Admins/ProductList.aspx?no=PT6-F1"));
        }

        [Fact]
        public void Product_DeleteOneAndChecked_RemovesRowsAndPictures()
        {
            string[] pictures = AddProduct("PT6-D1", "产品删一", "PT6A");
            browser.Get("Admins/ProductList.aspx?act=del&id=" + IdOf(browser.Get("Admins/ProductList.aspx"), "产品删一"));
            Assert.True(File.Exists(SiteFile(pictures[0])));  // 链接不删除
            Assert.Contains("删除成功！", DeleteOne("Admins/ProductList.aspx", "产品删一"));
            // The picture and its thumbnail are both removed with the record.
            Assert.False(File.Exists(SiteFile(pictures[0])) || File.Exists(SiteFile(pictures[1])));

            pictures = AddProduct("PT6-D2", "产品删选", "PT6A");
            Assert.Contains("删除成功！", DeleteChecked("Admins/ProductList.aspx", "产品删选"));
            Assert.False(File.Exists(SiteFile(pictures[0])) || File.Exists(SiteFile(pictures[1])));
            Assert.DoesNotMatch("产品删[一选]", browser.Get("Admins/ProductList.aspx"));
        }

        [Fact]
        public void Product_SortAndClickNumberOfCheckedRows_AreSaved()
        {
            AddProduct("PT6-SORT", "产品排序", "PT6A");
            SortAndClickNumber("Admins/ProductList.aspx", "产品排序");
        }

        #endregion

        #region 错误路径

        [Fact]
        public void Upload_OfAnotherType_IsRefusedAndNothingIsSaved()
        {
            string path = "Admins/FlashAEdit.aspx?act=add";
            // The file count in uploadfiles, taken before and after, shows that no refused upload
            // left a file behind.
            int before = Directory.GetFiles(SiteFile("uploadfiles")).Length;
            string page = Upload(path, browser.Get(path), new Dictionary<string, string>(), "note.txt", "text/plain", Encoding.UTF8.GetBytes("text"));
            Assert.Contains("只支持上传 <span style=\"Color:red;\">bmp、gif、jpg</span> 格式的图片", page);
            // This upload carries GIF bytes and an image content type but a .png name, and it is
            // still refused, so the check goes by the file name.
            Assert.Contains("只支持上传", Upload(path, page, new Dictionary<string, string>(), "picture.png", "image/gif", Gif));
            Assert.Equal(before, Directory.GetFiles(SiteFile("uploadfiles")).Length);
        }

        [Fact]
        public void Banner_WithoutPicture_IsRefused()
        {
            string path = "Admins/FlashAEdit.aspx?act=add";
            Assert.Contains("请选择要上传的图片！", browser.Post(path, new Dictionary<string, string>
                { { "txtDescriptionCN", "横幅无图" }, { "btn_Save", "保存" } }));
            Assert.DoesNotContain("横幅无图", browser.Get("Admins/FlashList.aspx"));
        }

        [Fact]
        public void News_WithoutTypeOrSource_IsRefused()
        {
            string path = "Admins/New.aspx?act=add";
            // Each post leaves out one of type and source, and each must be refused with its own
            // message.
            Assert.Contains("请选择新闻类型！", browser.Post(path, new Dictionary<string, string>
                { { "txtNewsNameCN", "新闻缺项" }, { "ddlSource$ddlType", TypeId("测源甲") }, { "btn_Save", "保存" } }));
            Assert.Contains("请选择新闻来源！", browser.Post(path, new Dictionary<string, string>
                { { "txtNewsNameCN", "新闻缺项" }, { "ddlNewsType$ddlType", TypeId("测类甲") }, { "btn_Save", "保存" } }));
            Assert.DoesNotContain("新闻缺项", browser.Get("Admins/NewList.aspx"));
        }

        [Fact]
        public void Product_WithoutNumberNameOrCategory_IsRefused()
        {
            string path = "Admins/Product.aspx?act=add";
            string[][] cases = { new[] { "txtProductNo", "序号不能为空！" }, new[] { "txtProductNameCN", "产品名称不能为空！" },
                new[] { "txtProductNameUS", "产品名称不能为空！" }, new[] { "UCClassify1$DropDownList1", "请选择分类！" } };
            foreach (string[] c in cases)
            {
                // The form is rebuilt for each case, so only the field named by that case is
                // blank. Both name fields share one message.
                Dictionary<string, string> fields = new Dictionary<string, string> { { "txtProductNo", "PT6-ERR" }, { "txtProductNameCN", "产品缺项" },
                    { "txtProductNameUS", "Missing" }, { "UCClassify1$DropDownList1", "PT6A" }, { "btn_Save", "保存" } };
                fields[c[0]] = "";
                Assert.Contains(c[1], browser.Post(path, fields));
            }
            Assert.DoesNotContain("产品缺项", browser.Get("Admins/ProductList.aspx"));
        }

        #endregion

        #region 辅助方法

        /// <summary>添加一张首页图片（上传 GIF 后保存），返回图片地址</summary>
        private string AddBanner(string description)
        {
            // A banner's upload page shows one picture, so only the first path is returned.
            return Add("Admins/FlashAEdit.aspx?act=add", new Dictionary<string, string>
                { { "txtDescriptionCN", description }, { "txtDescriptionUS", "Banner" }, { "txtLinkUrl", "http://banner" } },
                "banner.gif", "image/gif", Gif, "保存成功！")[0];
        }

        /// <summary>添加一条新闻（上传 JPG 后保存），返回大图与缩略图地址</summary>
        private string[] AddNews(string title, string type, string source, string fileName = "news.jpg")
        {
            return Add("Admins/New.aspx?act=add", new Dictionary<string, string>
            {
                { "txtNewsNameCN", title }, { "txtNewsNameUS", "News" }, { "ddlNewsType$ddlType", TypeId(type) }, { "ddlSource$ddlType", TypeId(source) },
                { "txtClickNumber", "" }, { "txtContentCN", "内容" + title }, { "txtContentUS", "English" }
            }, fileName, "image/jpeg", Jpg, "保存成功！");
        }

        /// <summary>添加一个产品（上传 BMP 后保存），返回大图与缩略图地址</summary>
        private string[] AddProduct(string number, string name, string classId)
        {
            return Add("Admins/Product.aspx?act=add", new Dictionary<string, string>
            {
                { "txtProductNo", number }, { "txtProductNameCN", name }, { "txtProductNameUS", "Product" }, { "UCClassify1$DropDownList1", classId },
                { "txtContentCN", "产品说明" }, { "txtContentUS", "About" }
            }, "product.bmp", "image/bmp", Bmp(), "添加成功！");
        }

        /// <summary>填表、上传图片、保存；返回编辑页预览中的图片地址（大图、缩略图）</summary>
        private string[] Add(string path, Dictionary<string, string> fields, string fileName, string contentType, byte[] bytes, string saved)
        {
            // The upload post returns the same form, now carrying the stored picture in its hidden
            // fields and preview. The save must be posted from that response, not from the first
            // page.
            string page = Upload(path, browser.Get(path), fields, fileName, contentType, bytes);
            Assert.Contains("上传成功！", page);
            // The caller's dictionary is reused: adding the save button turns the upload's fields
            // into the save post.
            fields["btn_Save"] = "保存";
            Assert.Contains(saved, browser.Post(path, page, fields));
            // Paths are read from the upload response's previews in page order. Callers take the
            // first as the picture and the second as the thumbnail.
            return Regex.Matches(page, "<img src=\"\\.\\./(uploadfiles/[^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        /// <summary>按该行的“删除”（回发）</summary>
        private string DeleteOne(string listPath, string name)
        {
            string list = browser.Get(listPath);
            // Naming the row's delete link in __EVENTTARGET makes the server handle the post as a
            // click on that link.
            return browser.Post(listPath, list, new Dictionary<string, string> { { "__EVENTTARGET", RowOf(list, name) + "$lbtDel" }, { "__EVENTARGUMENT", "" } });
        }

        /// <summary>勾选该行并按“删除选中”</summary>
        private string DeleteChecked(string listPath, string name)
        {
            string list = browser.Get(listPath);
            // A ticked checkbox is posted with the value "on". Only this row's box is sent.
            return browser.Post(listPath, list, new Dictionary<string, string> { { RowOf(list, name) + "$fId", "on" }, { "btn_Del", "删除选中" } });
        }

        /// <summary>勾选一行，改排序、点击量，再读列表核对</summary>
        private void SortAndClickNumber(string listPath, string name)
        {
            string list = browser.Get(listPath);
            // Each post uses a freshly fetched list, because its hidden fields must match the page
            // being posted back. The row prefix is looked up again in that list.
            Assert.Contains("成功更新排序！", browser.Post(listPath, list, new Dictionary<string, string>
                { { RowOf(list, name) + "$fId", "on" }, { RowOf(list, name) + "$txtOrderSort", "7" }, { "btn_Sort", "更新排序" } }));
            list = browser.Get(listPath);
            Assert.Contains("成功更新点击量！", browser.Post(listPath, list, new Dictionary<string, string>
                { { RowOf(list, name) + "$fId", "on" }, { RowOf(list, name) + "$txtClickNumber", "55" }, { "btn_ClickNumber", "更新点击量" } }));
            list = browser.Get(listPath);
            Assert.Equal("7", Value(list, RowOf(list, name) + "$txtOrderSort"));
            Assert.Equal("55", Value(list, RowOf(list, name) + "$txtClickNumber"));
            // Setting the click number back to 0 checks that zero is saved as well, not only
            // nonzero values.
            browser.Post(listPath, list, new Dictionary<string, string>
                { { RowOf(list, name) + "$fId", "on" }, { RowOf(list, name) + "$txtClickNumber", "0" }, { "btn_ClickNumber", "更新点击量" } });
            list = browser.Get(listPath);
            Assert.Equal("0", Value(list, RowOf(list, name) + "$txtClickNumber"));
        }

        /// <summary>以 multipart/form-data 回发页面表单（含隐藏字段），附一个文件并按“上传”</summary>
        private string Upload(string path, string page, IDictionary<string, string> values, string fileName, string contentType, byte[] bytes)
        {
            MultipartFormDataContent form = new MultipartFormDataContent();
            // The page's hidden fields go first, so the post is a postback of that page. Naming
            // UCFileUpload1$btn_Upload marks the upload button as the one pressed.
            foreach (KeyValuePair<string, string> h in SiteClient.HiddenFields(page)) form.Add(new StringContent(h.Value), h.Key);
            foreach (KeyValuePair<string, string> v in values) form.Add(new StringContent(v.Value), v.Key);
            form.Add(new StringContent("上传"), "UCFileUpload1$btn_Upload");
            ByteArrayContent file = new ByteArrayContent(bytes);
            file.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
            form.Add(file, "UCFileUpload1$FileUpload1", fileName);
            // A separate HttpClient shares the browser's CookieContainer, so the upload runs in
            // the same logged-in session. The reply is read as raw bytes and decoded as UTF-8, and
            // .Result blocks until both tasks finish.
            using (HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = browser.Cookies }))
                return Encoding.UTF8.GetString(http.PostAsync(site.BaseUrl + path, form).Result.Content.ReadAsByteArrayAsync().Result);
        }

        /// <summary>类型下拉框中该名称的值</summary>
        private string TypeId(string name)
        {
            // Types and sources both appear as options on the news add page. When no option has
            // this name, the result is an empty string.
            return Regex.Match(browser.Get("Admins/New.aspx?act=add"), "<option value=\"(\\d+)\">" + name + "<").Groups[1].Value;
        }

        /// <summary>列表中以该文字为链接的记录 Id</summary>
        private static string IdOf(string list, string text)
        {
            // Matches the list link that ends in id=N'> followed by the text and </a>; when
            // several links match, the first one wins.
            Match m = Regex.Match(list, "id=(\\d+)'>" + Regex.Escape(text) + "</a>");
            Assert.True(m.Success, text + " is not in the list");
            return m.Groups[1].Value;
        }

        /// <summary>列表中该记录所在行的名称前缀（如 RepList$ctl00）</summary>
        private static string RowOf(string list, string text)
        {
            // Finds the row's checkbox whose value is the record Id and returns its repeater
            // prefix, or an empty string when none matches.
            return Regex.Match(list, "name=\"(RepList\\$ctl\\d+)\\$fId\"[^>]*value=\"" + IdOf(list, text) + "\"").Groups[1].Value;
        }

        /// <summary>页面中某输入框的值</summary>
        private static string Value(string page, string name)
        {
            // Takes the whole input tag with this name first, then its value attribute, so the
            // attributes can come in any order. Entities are decoded, and a tag without a value
            // gives an empty string.
            string input = Regex.Match(page, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value;
            return WebUtility.HtmlDecode(Regex.Match(input, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        private string SiteFile(string url)
        {
            // Joins the site root with a relative upload path such as uploadfiles/N.gif.
            return Path.Combine(site.Root, url);
        }

        #endregion
    }
}
