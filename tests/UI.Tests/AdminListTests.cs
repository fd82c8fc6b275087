/*
 * Integration tests for the admin handler's list actions, run against a live site and database.
 * Each test saves records through form posts, checks the stored columns, checks what the find
 * actions list and in what order, and then deletes. Refusal cases cover malformed ID lists and
 * table or column names carrying extra SQL text. Tests that change shared state, the m_config row
 * and Admin/Site.Master, write the old values back in finally blocks.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using DAL;
using Newtonsoft.Json.Linq;
using Util;
using Xunit;

namespace UI.Tests
{
    /// <summary>tools/Admin.ashx: menus, buttons, departments, site settings, the CMS lists and the cause catalogue.</summary>
    public partial class AdminTests
    {
        // ---- menus and buttons ----

        [Fact]
        public void MenusAreSavedListedAsATreeShownSortedAndDeleted()
        {
            int parent = Save("Save_Menu", "Name", U("菜单"), "Sort", "99", "IsShow", "1");
            int child = Save("Save_Menu", "ParentID", parent.ToString(), "Name", "子菜单", "Path", "/Admin/X.aspx", "Btns", "add,del", "Icon", "i", "BgColor", "#fff", "Sort", "1", "IsShow", "1");
            // Every column sent is checked as stored, including Btns and the ParentID that links
            // the child.
            Stored("m_menu", child, "ParentID", parent.ToString(), "Path", "/Admin/X.aspx", "Btns", "add,del", "Icon", "i", "BgColor", "#fff", "IsShow", "1");
            // The edit leaves Btns out, and the next check expects it stored as "" rather than
            // kept.
            Assert.Equal(child, Save("Save_Menu", "ID", child.ToString(), "ParentID", parent.ToString(), "Name", "子菜单2", "Path", "/Admin/Y.aspx", "Sort", "2", "IsShow", "1"));
            Stored("m_menu", child, "Name", "子菜单2", "Path", "/Admin/Y.aspx", "Btns", "");

            JObject tree = Call("Find_Menu");
            JArray list = (JArray)tree["data"]["List"];
            // Count equals the list length, so the menu tree comes back whole rather than paged.
            Assert.Equal(list.Count, (int)tree["data"]["Count"]);
            int at = list.IndexOf(list.First(x => (int)x["ID"] == parent));
            // The list is flattened in tree order: the child comes right after its parent, and
            // every row above the parent is top-level or has its parent above it.
            Assert.Equal(child, (int)list[at + 1]["ID"]);
            Assert.True(list.Take(at).All(x => (int)x["ParentID"] == 0 || list.Take(at).Any(p => (int)p["ID"] == (int)x["ParentID"])));

            // These replies are plain text read from the raw body: "True" for a bracketed table
            // name, "0" for a name followed by extra SQL text.
            Assert.Equal("True", Post(NewClient(), "Update_IsShow", Token(1), null, "ID", child.ToString(), "Table", "[m_menu]", "IsShow", "0").Content.ReadAsStringAsync().Result);
            Assert.Equal("0", Post(NewClient(), "Update_IsShow", Token(1), null, "ID", child.ToString(), "Table", "m_menu; --", "IsShow", "1").Content.ReadAsStringAsync().Result);
            Ok(Call("ReSort", "ID", child.ToString(), "Sort", "7", "Table", "m_menu"), "修改成功");
            // A table name with a trailing WHERE clause is refused; the next check shows Sort
            // stayed 7 and the refused IsShow change left it at 0.
            Refused(Call("ReSort", "ID", child.ToString(), "Sort", "8", "Table", "m_menu WHERE 1"), "修改失败");
            Stored("m_menu", child, "IsShow", "0", "Sort", "7");

            // A menu that still has children is refused and stays.
            Refused(Call("Delete_Menu", "IDs", parent.ToString()), "该菜单下还有子菜单，禁止删除");
            Assert.NotNull(Row("m_menu", parent));
            // A second child lets one call delete two IDs from a comma list; with both gone, the
            // parent can then be deleted.
            int other = Save("Save_Menu", "ParentID", parent.ToString(), "Name", U("菜单"));
            Ok(Call("Delete_Menu", "IDs", child + "," + other), "删除成功");
            Assert.Null(Row("m_menu", child));
            Deleted("Delete_Menu", "m_menu", parent);
        }

        [Fact]
        public void ButtonsAreSavedListedAndDeleted()
        {
            // This form uses lower-case field names for capitalised columns.
            int id = Save("Save_Btns", "name", U("按钮"), "method", "add", "sort", "3", "color", "red");
            Stored("m_btns", id, "Method", "add", "Sort", "3", "Color", "red");
            Assert.Equal(id, Save("Save_Btns", "ID", id.ToString(), "name", "改", "method", "edit", "sort", "4", "color", "blue"));
            Stored("m_btns", id, "Name", "改", "Method", "edit", "Sort", "4", "Color", "blue");
            Assert.NotNull(Listed(Call("Find_Btns"), id));
            Deleted("Delete_Btns", "m_btns", id);
        }

        [Fact]
        public void DeleteRefusesABadIDList()
        {
            int range = Save("Save_Range", "Name", U("范围"));
            int from = Save("Save_CauseFrom", "Name", U("来源"));
            int easy = Save("Save_EasyCauseAction", "Name", U("案由"));
            int btn = Save("Save_Btns", "name", U("按钮"));
            int menu = Save("Save_Menu", "ParentID", "1", "Name", U("菜单"));
            var cases = new[] { Tuple.Create("Delete_Range", "m_range", range), Tuple.Create("Delete_CauseFrom", "m_cause_from", from),
                Tuple.Create("Delete_EasyCauseAction", "m_easy_cause_action", easy), Tuple.Create("Delete_Btns", "m_btns", btn), Tuple.Create("Delete_Menu", "m_menu", menu) };
            foreach (var c in cases)
            {
                // Each delete action must refuse SQL text after an ID, a non-numeric entry, an
                // empty list and a lone "-". For Delete_Menu, the empty list gets the has-children
                // message instead. The row must survive every attempt.
                foreach (string ids in new[] { c.Item3 + " OR 1=1", c.Item3 + ",x", "", "-" })
                {
                    Refused(Call(c.Item1, "IDs", ids), ids == "" && c.Item1 == "Delete_Menu" ? "该菜单下还有子菜单，禁止删除" : "删除失败");
                }
                Assert.NotNull(Row(c.Item2, c.Item3));
                Deleted(c.Item1, c.Item2, c.Item3);
            }
            int a = Save("Save_CauseType", "Name", U("类型")), b = Save("Save_CauseType", "Name", U("类型"));
            // Cause types accept a two-ID list in one delete.
            Ok(Call("Delete_CauseType", "IDs", a + "," + b), "删除成功");
            Assert.Null(Row("m_cause_type", a));
            Assert.Null(Row("m_cause_type", b));
        }

        // ---- departments ----

        [Fact]
        public void ADepartmentIsSavedListedNumberedAndDeleted()
        {
            int id = Save("Save_Depart", "Num", "77", "Name", U("中队"), "DocNum", "示综执", "Sort", "1");
            // Num, DocNum and Sort are checked as sent; the edit below changes all four fields.
            Stored("m_depart", id, "Num", "77", "DocNum", "示综执", "Sort", "1");
            Assert.Equal(id, Save("Save_Depart", "ID", id.ToString(), "Num", "78", "Name", "三中队", "DocNum", "示执", "Sort", "5"));
            Stored("m_depart", id, "Num", "78", "Name", "三中队", "DocNum", "示执", "Sort", "5");

            // PageSize 1000 fetches every department in one page, and Count must equal the table's
            // row count.
            JObject all = Call("Find_Depart", "PageSize", "1000");
            Assert.NotNull(Listed(all, 1));
            Assert.NotNull(Listed(all, id));
            Assert.Equal(Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM m_depart")), (int)all["data"]["Count"]);
            // The same listing under Token(2) must leave out departments 1 and 2.
            JObject byManager = As(Token(2), "Find_Depart", "PageSize", "1000");
            Assert.Null(Listed(byManager, 1));
            Assert.Null(Listed(byManager, 2));

            // The Column parameter picks which column gets FirstNum; the next call, whose column
            // name carries extra SQL text, must be refused.
            Ok(Call("UpdateFirstNum", "ID", id.ToString(), "Column", "CaseFirstNum", "FirstNum", "120"), "修改成功");
            Stored("m_depart", id, "CaseFirstNum", "120");
            Refused(Call("UpdateFirstNum", "ID", id.ToString(), "Column", "Name]=1;--", "FirstNum", "1"), "修改失败");
            Deleted("Delete_Depart", "m_depart", id);
        }

        // ---- site settings, cache and code deployment ----

        private static readonly string[] ConfigFields = { "Logo", "WebName", "ComName", "BankName", "BankAccount", "BankNum", "Government", "Courthouse",
            "Contact", "Address", "Phone", "NumType", "ZeroCount", "EasyZeGai1", "EasyZeGai2", "EasyChuFa1", "EasyChuFa2", "EasyChuFa3", "ParkWhich",
            "ParkAddress", "ParkPhone", "ParkGaoZhi", "ParkChuFa1", "ParkChuFa2", "ParkChuFa3", "EasyPrint", "ParkPrint" };

        /// <summary>
        /// Turns an m_config row into name/value pairs for every setting, with value mapping each
        /// field name and its current text to what is posted.
        /// </summary>
        private static string[] ConfigForm(DataRow row, Func<string, string, string> value)
        {
            return ConfigFields.SelectMany(f => new[] { f, value(f, row[f].ToString()) }).ToArray();
        }

        [Fact]
        public void TheSiteSettingsAndUploadListsAreSaved()
        {
            DataRow before = Row("m_config", 1);
            try
            {
                // Logo is sent with "_200" and expected back without it; NumType and ZeroCount are
                // sent unchanged, and every other field gets "改" appended.
                Ok(Call("Update_Config", ConfigForm(before, (f, v) => f == "Logo" ? "/upload/logo_200.png" : f == "NumType" || f == "ZeroCount" ? v : v + "改")), "保存成功");
                DataRow after = Row("m_config", 1);
                Assert.Equal("/upload/logo.png", after["Logo"].ToString());
                // Skip(1) leaves out Logo, which is checked on its own above.
                foreach (string f in ConfigFields.Skip(1))
                {
                    Assert.Equal(before[f] + (f == "NumType" || f == "ZeroCount" ? "" : "改"), after[f].ToString());
                }
            }
            finally
            {
                // Posting the old row back runs even when an assertion fails, and the check after
                // the block confirms it took effect.
                Ok(Call("Update_Config", ConfigForm(before, (f, v) => v)), "保存成功");
            }
            Stored("m_config", 1, "WebName", before["WebName"].ToString());
        }

        [Fact]
        public void ClearCacheBumpsTheMastersVersion()
        {
            string master = Path.Combine(site.Root, "Admin", "Site.Master");
            string text = File.ReadAllText(master);
            try
            {
                // The file starts with "<!--n-->"; the four characters of "<!--" are skipped, so
                // "<!--12-->" gives 12.
                int n = int.Parse(text.Substring(4, text.IndexOf("-->") - 4));
                Ok(Call("Clear_Cache"), "清除缓存成功！");
                string bumped = File.ReadAllText(master);
                // Clear_Cache must raise the number by one in the header and in the site.js and
                // site.css query strings, leaving no old v=n" behind.
                Assert.StartsWith("<!--" + (n + 1) + "-->", bumped);
                Assert.Contains("site.js?v=" + (n + 1), bumped);
                Assert.Contains("site.css?v=" + (n + 1), bumped);
                Assert.DoesNotContain("v=" + n + "\"", bumped);
            }
            finally
            {
                // The old text is written back as UTF-8 without a byte-order mark.
                File.WriteAllText(master, text, new UTF8Encoding(false));
            }
        }

        [Fact]
        public void UploadUpFilesSendsAFileToTheUploadHostInItsOwnFolder()
        {
            // the fixture's Web.config names the site itself as UploadHost: the file comes back to its own place
            string dir = Path.Combine(site.Root, "static", "deploy-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            // The random six-character folder name keeps separate runs from colliding.
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "code.txt");
            File.WriteAllText(file, "部署内容");
            DateTime old = new DateTime(2001, 1, 1);
            // Back-dating the file lets the later timestamp prove that the upload came back and
            // rewrote it, with the same content.
            File.SetLastWriteTime(file, old);
            string relative = file.Substring(site.Root.Length).TrimStart('/');
            Ok(Call("Upload_UpFiles", "file", relative), "保存并上传成功");
            Assert.True(File.GetLastWriteTime(file) > old);
            Assert.Equal("部署内容", File.ReadAllText(file));

            // A path that climbs out into a sibling folder whose name starts with the site root's
            // folder name must be refused, as must a missing file.
            Refused(Call("Upload_UpFiles", "file", "../" + Path.GetFileName(site.Root) + "-x/code.txt"), "保存并上传失败");
            Refused(Call("Upload_UpFiles", "file", relative + ".missing"), "保存并上传失败");
        }

        // ---- the CMS lists: service contacts, ads, categories, news, news types, products, upgrades ----

        [Fact]
        public void TheContentListsAreSavedListedAndDeleted()
        {
            int kf = Save("Save_Service", "Name", U("客服"), "Mobile", "13900000000", "Sort", "3");
            Stored("m_kf", kf, "Mobile", "13900000000", "Sort", "3");
            Found("Find_Service", kf);
            Deleted("Delete_Service", "m_kf", kf);

            int ad = Save("Save_Ad", "Name", U("广告"), "SID", "5", "Img", Common.Domain + "/upload/ad.png", "Link", "/x", "Position", "9", "Type", "2", "Sort", "1",
                "BeginDate", "2024-05-01", "EndDate", "2024-06-01 12:30:00");
            // The domain is stripped from Img, and the date-only BeginDate is stored at midnight.
            Stored("m_ad", ad, "SID", "5", "Img", "/upload/ad.png", "Position", "9", "Type", "2", "BeginDate", "2024-05-01 00:00:00", "EndDate", "2024-06-01 12:30:00");
            // Every ad listed under Position 9 must have Position 9.
            Assert.True(Call("Find_Ad", "Position", "9", "PageSize", "1000")["data"]["List"].All(x => (int)x["Position"] == 9));
            Found("Find_Ad", ad, "Position", "9");
            Deleted("Delete_Ad", "m_ad", ad);

            int top = Save("Save_Category", "Name", U("分类"), "Sort", "50");
            int sub = Save("Save_Category", "ParentID", top.ToString(), "Name", "子分类", "Sort", "1");
            Stored("m_category", sub, "ParentID", top.ToString(), "Sort", "1");
            JArray cats = (JArray)Call("Find_Category")["data"]["List"];
            // The sub-category must come right after its parent in the list.
            Assert.Equal(sub, (int)cats[cats.IndexOf(cats.First(x => (int)x["ID"] == top)) + 1]["ID"]);
            Ok(Call("Delete_Category", "IDs", top + "," + sub), "删除成功");
            Assert.Null(Row("m_category", sub));

            int type = Save("Save_NewsType", "Name", U("新闻类"), "Sort", "2");
            Stored("m_news_type", type, "Sort", "2");
            Found("Find_NewsType", type);
            int news = Save("Save_News", "NewsTypeID", type.ToString(), "Title", "标题", "Img", Common.Domain + "/upload/n.png", "Context", "a\u00a0b <img src=\"../upload/p.png\">", "ClickCount", "6", "Sort", "1");
            // The non-breaking space becomes a plain space and "../upload/" becomes "/upload/",
            // besides the domain leaving Img.
            Stored("m_news", news, "NewsTypeID", type.ToString(), "Img", "/upload/n.png", "Context", "a b <img src=\"/upload/p.png\">", "ClickCount", "6");
            // The edit sends an empty Context, and it must be stored empty.
            Assert.Equal(news, Save("Save_News", "ID", news.ToString(), "NewsTypeID", type.ToString(), "Title", "标题二", "Context", ""));
            Stored("m_news", news, "Title", "标题二", "Context", "");
            JObject inType = Call("Find_News", "NewsTypeID", type.ToString());
            // The new type holds exactly this one news item.
            Assert.Equal(1, (int)inType["data"]["Count"]);
            Assert.NotNull(Listed(inType, news));
            Deleted("Delete_News", "m_news", news);
            Deleted("Delete_NewsType", "m_news_type", type);

            int product = Save("Save_Product", "Num", "P1", "Name", U("产品"), "Img", Common.Domain + "/upload/p.png", "Imgs", Common.Domain + "/upload/1.png," + Common.Domain + "/upload/2.png",
                "MarketMoney", "12.5", "Coin", "3", "Unit", "件", "InventoryCount", "7", "ContextType", "1", "Imgtext", "", "Context", "内容", "ClickCount", "2", "Sort", "99");
            // Each address in the comma-separated Imgs loses its domain.
            Stored("m_product", product, "Img", "/upload/p.png", "Imgs", "/upload/1.png,/upload/2.png", "MarketMoney", "12.5", "InventoryCount", "7", "Sort", "99");
            Assert.Equal(product, Save("Save_Product", "ID", product.ToString(), "Num", "P2", "Name", "产品二", "MarketMoney", "1", "Sort", "98"));
            Stored("m_product", product, "Num", "P2", "MarketMoney", "1", "Sort", "98");
            Found("Find_Product", product);
            Deleted("Delete_Product", "m_product", product);

            JObject up = Call("Save_Upgrade", "AppName", U("app"), "VersionName", "1.0.1", "VersionCode", "101", "WgtCode", "3", "AppSize", "20M", "AppUrl", "/upload/a.apk", "WgtUrl", "/upload/a.wgt", "Context", "修复");
            Ok(up, "保存成功");
            // The new ID is read from data.Info in the reply.
            int upgrade = (int)up["data"]["Info"]["ID"];
            Stored("m_upgrade", upgrade, "VersionName", "1.0.1", "VersionCode", "101", "AppUrl", "/upload/a.apk", "Context", "修复");
            Ok(Call("Save_Upgrade", "ID", upgrade.ToString(), "VersionName", "1.0.2", "VersionCode", "102"), "保存成功");
            // AppUrl, not sent with the edit, is expected to be cleared to "".
            Stored("m_upgrade", upgrade, "VersionName", "1.0.2", "VersionCode", "102", "AppUrl", "");
            Found("Find_Upgrade", upgrade);
            Deleted("Delete_Upgrade", "m_upgrade", upgrade);
        }

        // ---- the cause catalogue: types, ranges, sources, causes of action and simple-procedure causes ----

        [Fact]
        public void TheCauseCatalogueIsSavedListedAndDeleted()
        {
            int[] ids = new int[3];
            string[][] lists = { new[] { "CauseType", "m_cause_type" }, new[] { "Range", "m_range" }, new[] { "CauseFrom", "m_cause_from" } };
            for (int i = 0; i < 3; i++)
            {
                // Taken before the save: a CauseFrom row is expected to get the old maximum plus
                // one, for example 5 when the largest Sort is 4.
                int sort = MaxSort(lists[i][1]) + 1;
                ids[i] = Save("Save_" + lists[i][0], "Name", U(lists[i][0]), "Sort", "1");
                Assert.Equal(ids[i], Save("Save_" + lists[i][0], "ID", ids[i].ToString(), "Name", lists[i][0] + "改", "Sort", "5"));
                // the cause type and range forms keep the sort they send; the source's Act reads none
                Stored(lists[i][1], ids[i], "Name", lists[i][0] + "改", "Sort", i < 2 ? "5" : sort.ToString());
                Found("Find_" + lists[i][0], ids[i]);
            }
            string type = ids[0].ToString(), range = ids[1].ToString();

            foreach (string act in new[] { "CauseAction", "EasyCauseAction" })
            {
                string table = act == "CauseAction" ? "m_cause_action" : "m_easy_cause_action";
                // These forms send no Sort, so the row is expected at the old maximum plus one,
                // and an edit keeps that value.
                int sort = MaxSort(table) + 1;
                string name = U("案由");
                int id = Save("Save_" + act, "RangeID", range, "CauseTypeID", type, "Num", "12", "Name", name, "WhichOne", "第一条", "Violated", "违反", "Regular", "规定",
                    "LegalBasis", "依据", "Light", "轻", "Commonly", "中", "Serious", "重", "Effect", "效果");
                Stored(table, id, "Num", "12", "WhichOne", "第一条", "Violated", "违反", "Regular", "规定", "LegalBasis", "依据", "Light", "轻", "Commonly", "中", "Serious", "重", "Sort", sort.ToString());
                Assert.Equal(id, Save("Save_" + act, "ID", id.ToString(), "RangeID", range, "CauseTypeID", type, "Num", "13", "Name", name, "Light", "轻二"));
                // WhichOne, left out of the edit, is expected to be cleared.
                Stored(table, id, "Num", "13", "Light", "轻二", "WhichOne", "", "Sort", sort.ToString());

                JToken item = Found("Find_" + act, id, "CauseTypeID", type);
                // Filtering on another cause type ID must leave this row out.
                Assert.Null(Listed(Call("Find_" + act, "CauseTypeID", (ids[0] + 1).ToString(), "PageSize", "1000"), id));
                // The joined names reflect the renames made in the loop above.
                Assert.Equal("Range改", (string)item["RangeName"]);
                Assert.Equal("CauseType改", (string)item["CauseTypeName"]);
                JObject total = Call("Find_Total" + act);
                Ok(total, "获取成功");
                // The Total actions list every row unpaged, so their count must match the table's
                // row count.
                Assert.Equal(Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM [" + table + "]")), ((JArray)total["data"]["List"]).Count);
                Assert.Contains(total["data"]["List"], x => (int)x["ID"] == id && (string)x["Name"] == name);
                Deleted("Delete_" + act, table, id);
            }
            // No cause action remains under the type once its row is deleted.
            Assert.Equal(0, (int)Call("Find_CauseAction", "CauseTypeID", type)["data"]["Count"]);

            // The catalogue entries go last, after the causes that pointed at them.
            Deleted("Delete_CauseType", "m_cause_type", ids[0]);
            Deleted("Delete_Range", "m_range", ids[1]);
            Deleted("Delete_CauseFrom", "m_cause_from", ids[2]);
        }
    }
}
