/*
 * Drives the back-office pages through the HTTP client of the shared "site" fixture. Each test
 * seeds rows through the DAL classes or submits a page's form, then checks the stored row, the
 * Act's list reply and the page HTML. The constructor logs the admin in, and that token goes with
 * every Act call. Form reads a page's form with regular expressions the way the page script
 * serializes it. Post then overlays the test's changes, but only values the page offers, and sends
 * the result to the form's Act. Find reads an Act's list back in one large page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using DAL;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The back-office pages of issue 11 (Admin, Ad, Btns, Role, Menu, Depart, Config, Category, News, NewsType,
    /// Product, Order, Service): each opens as a logged-in admin with what its code loaded, and each form, read
    /// from the page as the browser would send it, saves its row through its Act.
    /// </summary>
    [Collection("site")]
    public class BackOfficePageTests
    {
        /// <summary>
        /// Fixture shared by every class in the "site" collection; its Client carries the page
        /// requests and Call sends Act requests.
        /// </summary>
        private readonly Site site;
        /// <summary>
        /// Admin token from the constructor, sent with every Post, Find and Signed request.
        /// </summary>
        private readonly string token;
        /// <summary>
        /// First eight hex digits of a fresh Guid in "N" form, appended to every name a test
        /// creates, so its rows and page text can be told apart from rows left by other tests or
        /// runs.
        /// </summary>
        private readonly string mark = Guid.NewGuid().ToString("N").Substring(0, 8);

        public BackOfficePageTests(Site site)
        {
            this.site = site;
            token = Login("admin", "123456");
        }

        private string Login(string user, string pwd)
        {
            // Login sends Source "0" and an empty token; a failed login fails the test with the
            // reply's msg as the message.
            JObject reply = site.Call("Admin.ashx", "Login", "", "UserName", user, "UserPwd", pwd, "Source", "0");
            Assert.True((bool)reply["State"], (string)reply["msg"]);
            // Only data.Token is kept; callers pass it as the token argument of site.Call.
            return (string)reply["data"]["Token"];
        }

        /// <summary>Opens a page: a 200 from the page itself (not the login page), no error page.</summary>
        private string Page(string url)
        {
            // Blocks on the async calls with .Result, as the rest of the class does.
            HttpResponseMessage reply = site.Client.GetAsync(url).Result;
            string html = reply.Content.ReadAsStringAsync().Result;
            Assert.True(reply.IsSuccessStatusCode, url + "\n" + html);
            // HttpClient's default handler follows redirects, and RequestMessage then holds the
            // last request. A page that redirects elsewhere, such as to the login page, ends on a
            // different path and fails here even with a 200.
            Assert.Equal(new Uri(site.Client.BaseAddress, url).AbsolutePath, reply.RequestMessage.RequestUri.AbsolutePath);
            // An unhandled server exception can render its error page, which this text identifies
            // even if the status checks pass.
            Assert.DoesNotContain("Server Error", html);
            return html;
        }

        private static string Attr(string tag, string name)
        {
            // The attribute name goes into the pattern unescaped and only double-quoted values
            // match. The first match wins, and because \b also falls after a hyphen, a
            // data-name="..." earlier in the tag would be taken for name. Returns null when the
            // attribute is absent, and the HTML-decoded value otherwise.
            Match m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The fields the page script sends for the page's form[data-act=act]: named inputs (checked boxes
        /// only, no files), the selected option of each select, textareas; repeated names joined with ','.</summary>
        private Dictionary<string, string> Form(string url, string act)
        {
            // The offered values are discarded; callers that only read the defaults do not need
            // them.
            Dictionary<string, HashSet<string>> offered;
            return Form(url, act, out offered);
        }

        /// <summary>offered: every named control, with the values its boxes or options offer (empty set: free text).</summary>
        private Dictionary<string, string> Form(string url, string act, out Dictionary<string, HashSet<string>> offered)
        {
            offered = new Dictionary<string, HashSet<string>>();
            // Takes the first form whose opening tag carries data-act="act" anywhere among its
            // attributes, up to the nearest </form> (lazy match). Singleline lets . cross
            // newlines. A missing form fails the test rather than returning an empty dictionary.
            Match form = Regex.Match(Page(url), "<form[^>]*data-act=\"" + act + "\"[^>]*>(.*?)</form>", RegexOptions.Singleline);
            Assert.True(form.Success, url + " has no form for " + act);
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // Groups: 1 holds the input's attributes, 2 and 3 the select's attributes and body, 4
            // and 5 the textarea's attributes and body. Groups that did not take part in the match
            // are empty, so the concatenation yields the matched element's attributes.
            foreach (Match el in Regex.Matches(form.Groups[1].Value, "<input\\b([^>]*)>|<select\\b([^>]*)>(.*?)</select>|<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            {
                string tag = el.Groups[1].Value + el.Groups[2].Value + el.Groups[4].Value, name = Attr(tag, "name"), value;
                // The type is read only from an input's attributes, so selects and textareas get
                // "" and skip the box branch.
                string type = Attr(el.Groups[1].Value, "type") ?? "";
                // Unnamed controls and file inputs are neither sent nor offered, so Post refuses
                // to set them.
                if (name == null || type == "file")
                {
                    continue;
                }
                // A new name starts with an empty set. Text inputs and textareas keep it empty,
                // and Post reads that as "any value allowed".
                if (!offered.ContainsKey(name))
                {
                    offered[name] = new HashSet<string>();
                }
                // A box or radio records its value as offered even when unchecked. That lets Post
                // check a box the page left clear, although the name may then be missing from
                // fields.
                if (type == "checkbox" || type == "radio")
                {
                    offered[name].Add(Attr(tag, "value"));
                    // Only a checked box contributes to the sent fields, as a browser would send
                    // it.
                    if (!Regex.IsMatch(tag, "\\bchecked\\b"))
                    {
                        continue;
                    }
                }
                // Group 2 succeeded only for a select; every option's value joins the offered set.
                if (el.Groups[2].Success)
                {
                    MatchCollection options = Regex.Matches(el.Groups[3].Value, "<option\\b([^>]*)>");
                    offered[name].UnionWith(options.Cast<Match>().Select(o => Attr(o.Groups[1].Value, "value")));
                    // The chosen option is the first marked selected, else the first option. For
                    // example, options 3, 4 (selected) and 5 give "4", while the same options with
                    // none selected give "3".
                    Match chosen = options.Cast<Match>().FirstOrDefault(o => Regex.IsMatch(o.Value, "\\bselected\\b")) ?? options.Cast<Match>().FirstOrDefault();
                    // A select with no options sends an empty string.
                    value = chosen == null ? "" : Attr(chosen.Groups[1].Value, "value");
                }
                else
                {
                    // Textarea content is HTML-decoded from the element body. An input without a
                    // value attribute sends "".
                    value = el.Groups[4].Success ? HttpUtility.HtmlDecode(el.Groups[5].Value) : Attr(tag, "value") ?? "";
                }
                // Repeated names are joined in document order, so boxes menu-24 and menu-33 both
                // checked give "menu-24,menu-33".
                fields[name] = fields.ContainsKey(name) ? fields[name] + "," + value : value;
            }
            return fields;
        }

        /// <summary>Posts the page's form with some fields changed (as a user would type them) and gives the reply's data.</summary>
        private JToken Post(string url, string act, params string[] changes)
        {
            // Reads the live page each time, so defaults and hidden fields such as an edit page's
            // ID come from what the page rendered.
            Dictionary<string, HashSet<string>> offered;
            Dictionary<string, string> fields = Form(url, act, out offered);
            // changes holds alternating name, value pairs; an odd count throws at changes[i + 1].
            for (int i = 0; i < changes.Length; i += 2)
            {
                // Checked against offered rather than fields, so an unchecked box or radio name
                // can still be set.
                Assert.True(offered.ContainsKey(changes[i]), url + " has no field " + changes[i]);
                // For boxes and selects, each comma-separated part must be a value the page
                // offers. "1,3" passes only if both 1 and 3 are offered; free-text fields accept
                // anything.
                Assert.True(offered[changes[i]].Count == 0 || changes[i + 1].Split(',').All(offered[changes[i]].Contains), url + " offers no " + changes[i + 1]);
                // The whole value is replaced, not merged; "menu-1,menu-2" drops any boxes the
                // page had checked.
                fields[changes[i]] = changes[i + 1];
            }
            // Every form goes to Admin.ashx under its data-act name with the admin token,
            // whichever page it came from.
            JObject reply = site.Call("Admin.ashx", act, token, Fields(fields));
            Assert.True((bool)reply["State"], act + ": " + reply);
            // Save Acts return the new or edited row's ID here, which the tests cast to int.
            return reply["data"];
        }

        private JArray Find(string act, params string[] fields)
        {
            // Asks for page 1 with a page size of 1000, so a test's row is only found while the
            // filtered list holds at most 1000 rows before it.
            JObject reply = site.Call("Admin.ashx", act, token, fields.Concat(new[] { "PageIndex", "1", "PageSize", "1000" }).ToArray());
            Assert.True((bool)reply["State"], act + ": " + reply);
            // The rows are read from data.List.
            return (JArray)reply["data"]["List"];
        }

        private static void Has(string html, params string[] parts)
        {
            // Each part must occur verbatim, so expected markup such as value="4" selected>label
            // depends on the exact attribute order and spacing the page renders.
            foreach (string part in parts)
            {
                Assert.Contains(part, html);
            }
        }

        /// <summary>
        /// Seeds one linked row of each kind with mark in its names, then opens every page and
        /// looks for the values its code loaded.
        /// </summary>
        [Fact]
        public void EveryPageOpensWithWhatItsCodeLoaded()
        {
            // Config row 1 is read first; several pages are expected to show its values unchanged.
            ConfigInfo config = ConfigDAL.FindOneByID(1);
            // The seeded rows refer to one another. The news points at the type, the ad's SID at
            // the news, the sub-category at the top one, and the admin at the new role.
            int typeID = NewsTypeDAL.Save(new NewsTypeInfo { Name = "类型" + mark, Sort = 1 });
            int newsID = NewsDAL.Save(new NewsInfo { NewsTypeID = typeID, Title = "新闻" + mark, Context = "<p>正文" + mark + "</p>", CreateDate = DateTime.Now });
            int productID = ProductDAL.Save(new ProductInfo { Name = "产品" + mark, Num = "P" + mark, ContextType = 1, CreateDate = DateTime.Now });
            int topID = CategoryDAL.Save(new CategoryInfo { Name = "一级" + mark });
            int subID = CategoryDAL.Save(new CategoryInfo { Name = "二级" + mark, ParentID = topID });
            int adID = AdDAL.Save(new AdInfo { Name = "广告" + mark, Type = 1, SID = newsID, Position = 2, BeginDate = DateTime.Now, EndDate = DateTime.Now, CreateDate = DateTime.Now });
            // The button's Method equals the menu's Btns below, so the admin power page offers the
            // box "btn-{menuID}-M{mark}".
            int btnID = BtnsDAL.Save(new BtnsInfo { Name = "按钮" + mark, Method = "M" + mark, Color = "#123456" });
            // Power "menu-24,menu-33" and ModelPower "3" are expected as checked boxes on the role
            // and admin power pages.
            int roleID = RoleDAL.Save(new RoleInfo { Name = "角色" + mark, AuditNum = 2, Power = "menu-24,menu-33", ModelPower = "3" });
            // The password is stored with DESEncrypt rather than PasswordHash; the last assertion
            // logs in with it.
            int adminID = AdminDAL.Save(new AdminInfo { UserName = "p" + mark, RealName = "页" + mark, UserPwd = Util.DESEncrypt.Encrypt("pw"), DepartID = 4, RoleID = roleID, Sex = "女", CreateDate = DateTime.Now });
            int departID = DepartDAL.Save(new DepartInfo { Num = "D" + mark, Name = "部门" + mark, DocNum = "文" + mark, DepartIDs = "0", IsShow = 1 });
            int menuID = MenuDAL.Save(new MenuInfo { ParentID = 32, Name = "菜单" + mark, Path = "/Admin/M" + mark + ".aspx", Btns = "M" + mark, IsShow = 1 });
            // The signed-in admin's row, whose RealName the profile page shows HTML-encoded.
            AdminInfo me = AdminDAL.FindOneByID(1);

            // Maps each page URL to the substrings it must contain. Fixed IDs such as department
            // 4, parent menu 32, order 1 and config 1 are expected to exist already with the
            // labels given.
            var pages = new Dictionary<string, string[]>
            {
                { "/Admin/Admin/AdminList.aspx", new[] { "部门" + mark, "角色" + mark, "data-find=\"Find_Admin\"" } },
                { "/Admin/Admin/AdminAdd.aspx", new[] { "value=\"男\" checked", "法制科" } },
                { "/Admin/Admin/AdminAdd.aspx?id=" + adminID, new[] { "value=\"p" + mark + "\"", "value=\"页" + mark + "\"", "value=\"4\" selected>执法二中队", "value=\"" + roleID + "\" selected>角色" + mark, "value=\"女\" checked" } },
                { "/Admin/Admin/AdminPower.aspx?id=" + adminID, new[] { "页" + mark, "value=\"menu-24\" checked />内容管理", "value=\"menu-33\" checked />管理员", "value=\"menu-25\" />新闻管理", "value=\"btn-" + menuID + "-M" + mark + "\" />按钮" + mark } },
                { "/Admin/Admin/ModelPower.aspx?id=" + adminID, new[] { "页" + mark, "value=\"3\" checked />违停管理系统", "value=\"1\" />行政处罚系统" } },
                { "/Admin/Admin/AdminPwd.aspx", new[] { "name=\"OldPwd\"" } },
                { "/Admin/Admin/AdminUpdate.aspx", new[] { HttpUtility.HtmlEncode(me.RealName), "用户名：admin" } },
                { "/Admin/Ad/AdList.aspx", new[] { "data-find=\"Find_Ad\"" } },
                { "/Admin/Ad/AdAdd.aspx", new[] { "name=\"Position\" value=\"1\"", DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd") } },
                { "/Admin/Ad/AdAdd.aspx?id=" + adID, new[] { "广告" + mark, "新闻" + mark, "value=\"1\" selected" } },
                { "/Admin/Ad/NewsSelect.aspx", new[] { "data-find=\"Find_News\"" } },
                { "/Admin/Ad/ProductSelect.aspx", new[] { "data-find=\"Find_Product\"" } },
                { "/Admin/Ad/ActiveSelect.aspx", new[] { "<tbody></tbody>" } },
                { "/Admin/Ad/CourseSelect.aspx", new[] { "<tbody></tbody>" } },
                { "/Admin/Ad/TeacherSelect.aspx", new[] { "<tbody></tbody>" } },
                { "/Admin/Btns/BtnsList.aspx", new[] { "data-find=\"Find_Btns\"" } },
                { "/Admin/Btns/BtnsAdd.aspx", new[] { "#34A8FF" } },
                { "/Admin/Btns/BtnsAdd.aspx?id=" + btnID, new[] { "按钮" + mark, "M" + mark, "#123456" } },
                { "/Admin/Role/RoleList.aspx", new[] { "data-find=\"Find_Role\"" } },
                { "/Admin/Role/RoleAdd.aspx?id=" + roleID, new[] { "value=\"角色" + mark + "\"", "value=\"2\" selected", "value=\"menu-24,menu-33\"", "RolePower.aspx?id=" + roleID } },
                { "/Admin/Role/RolePower.aspx?id=" + roleID, new[] { "角色" + mark, "value=\"menu-24\" checked />内容管理", "value=\"menu-25\" />新闻管理" } },
                { "/Admin/Role/ModelPower.aspx?id=" + roleID, new[] { "角色" + mark, "value=\"3\" checked />违停管理系统", "value=\"1\" />行政处罚系统" } },
                { "/Admin/Menu/MenuList.aspx", new[] { "data-find=\"Find_Menu\"" } },
                { "/Admin/Menu/MenuAdd.aspx?id=" + menuID, new[] { "value=\"菜单" + mark + "\"", "/Admin/M" + mark + ".aspx", "value=\"32\" selected>系统管理", "value=\"M" + mark + "\" checked />按钮" + mark } },
                { "/Admin/Menu/MenuAdd.aspx?parentid=32", new[] { "value=\"32\" selected>系统管理", "按钮" + mark } },
                { "/Admin/Depart/DepartList.aspx", new[] { "data-find=\"Find_Depart\"", "UpdateFirstNum" } },
                { "/Admin/Depart/DepartAdd.aspx?id=" + departID, new[] { "value=\"部门" + mark + "\"", "value=\"D" + mark + "\"", "value=\"文" + mark + "\"" } },
                { "/Admin/Config/Index.aspx", new[] { config.BankNum, HttpUtility.HtmlEncode(config.EasyChuFa1), "Clear_Cache" } },
                { "/Admin/Config/UpCode.aspx", new[] { "/Admin/Site.Master\"", "Save_UpFiles" } },
                { "/Admin/Config/Concept.aspx", new[] { config.WebName } },
                { "/Admin/Config/MemberProtocol.aspx", new[] { config.WebName } },
                { "/Admin/Config/ConfigList.aspx", new[] { "ConfigAdd.aspx?id=1" } },
                { "/Admin/Config/ConfigAdd.aspx?id=1", new[] { config.ComName, config.Phone } },
                { "/Admin/Category/CategoryList.aspx", new[] { "data-find=\"Find_Category\"" } },
                { "/Admin/Category/CategoryAdd.aspx?parentid=" + topID, new[] { "一级" + mark, "name=\"ParentID\" value=\"" + topID + "\"" } },
                { "/Admin/Category/CategoryAdd.aspx?id=" + subID, new[] { "二级" + mark, "一级" + mark } },
                { "/Admin/News/NewsList.aspx", new[] { "类型" + mark } },
                { "/Admin/News/NewsAdd.aspx?id=" + newsID, new[] { "新闻" + mark, "value=\"" + typeID + "\" selected", HttpUtility.HtmlEncode("<p>正文" + mark) } },
                { "/Admin/NewsType/NewsTypeList.aspx", new[] { "data-find=\"Find_NewsType\"" } },
                { "/Admin/NewsType/NewsTypeAdd.aspx?id=" + typeID, new[] { "类型" + mark } },
                { "/Admin/Product/ProductList.aspx", new[] { "一级" + mark, "\"Name\":\"二级" + mark + "\"" } },
                { "/Admin/Product/ProductAdd.aspx?id=" + productID, new[] { "产品" + mark, "P" + mark, "二级" + mark } },
                { "/Admin/Order/OrderList.aspx", new[] { "订单管理" } },
                { "/Admin/Order/OrderAdd.aspx?id=1", new[] { "订单" } },
                { "/Admin/Service/ServiceList.aspx", new[] { "data-find=\"Find_Service\"", "Save_Service" } },
            };
            // Pages are checked in dictionary order; the first failing page or missing part stops
            // the test.
            foreach (var page in pages)
            {
                Has(Page(page.Key), page.Value);
            }
            // the edit page leaves the password out; an account stored in the old form still logs in
            Assert.DoesNotContain("value=\"pw\"", Page("/Admin/Admin/AdminAdd.aspx?id=" + adminID));
            Assert.True((bool)site.Call("Admin.ashx", "Login", "", "UserName", "p" + mark, "UserPwd", "pw", "Source", "2")["State"]);
        }

        /// <summary>
        /// Covers the admin add and edit form, the power and model-power forms, and the profile and
        /// password pages of the account itself.
        /// </summary>
        [Fact]
        public void AdminFormsSaveTheirRows()
        {
            string user = "u" + mark;
            // Only four fields are typed. RoleID 1 and the sex come from the add page's defaults;
            // the check above expects that page to preselect the male radio.
            int id = (int)Post("/Admin/Admin/AdminAdd.aspx", "Save_Admin", "UserName", user, "RealName", "新人" + mark, "UserPwd", "pw1", "DepartID", "3");
            AdminInfo row = AdminDAL.FindOneByID(id);
            Assert.Equal(new object[] { user, "新人" + mark, 3, 1, "男" }, new object[] { row.UserName, row.RealName, row.DepartID, row.RoleID, row.Sex });
            // The password must verify against PasswordHash and differ from its DESEncrypt form,
            // so new saves store the hashed form.
            Assert.True(Util.PasswordHash.Verify("pw1", row.UserPwd) && row.UserPwd != Util.DESEncrypt.Encrypt("pw1"));
            // The list filtered by department 3 gives the department's name and an empty UserPwd
            // for the new row.
            Assert.Contains(Find("Find_Admin", "DepartID", "3"), a => (int)a["ID"] == id && (string)a["DepartName"] == "执法一中队" && (string)a["UserPwd"] == "");

            // The edit page leaves the password empty, and saving it so keeps the password
            Post("/Admin/Admin/AdminAdd.aspx?id=" + id, "Save_Admin", "Sex", "女");
            // Compared with the value read before the edit.
            Assert.Equal(row.UserPwd, AdminDAL.FindOneByID(id).UserPwd);

            // Both menu values must be boxes the power page offers, otherwise Post fails before
            // sending.
            Post("/Admin/Admin/AdminPower.aspx?id=" + id, "Power_Admin", "Power", "menu-1,menu-2");
            Assert.Equal("menu-1,menu-2", AdminDAL.FindOneByID(id).Power);
            // The power page re-checks exactly the stored menus.
            Assert.Contains("value=\"menu-2\" checked", Page("/Admin/Admin/AdminPower.aspx?id=" + id));
            Assert.DoesNotContain("value=\"menu-3\" checked", Page("/Admin/Admin/AdminPower.aspx?id=" + id));

            // "1,3" passes Post only if model values 1 and 3 are both offered.
            Post("/Admin/Admin/ModelPower.aspx?id=" + id, "ModelPower_Admin", "ModelPower", "1,3");
            Assert.Equal("1,3", AdminDAL.FindOneByID(id).ModelPower);

            // The profile and password pages work on the signed-in account
            string own = Login(user, "pw1");
            // After the new user's login, site.Client's page requests belong to that account, as
            // the ID check below expects. The finally block logs the admin in again so later page
            // requests run as admin; its reply token is not kept and token is unchanged.
            try
            {
                // The profile form is read from the page but sent with the new user's token, which
                // Post cannot do.
                Dictionary<string, string> profile = Form("/Admin/Admin/AdminUpdate.aspx", "Update_AdminInfo");
                Assert.Equal(id.ToString(), profile["ID"]);
                profile["RealName"] = "改名" + mark;
                profile["HeadImg"] = "/upload/h.png";
                Assert.True((bool)site.Call("Admin.ashx", "Update_AdminInfo", own, Fields(profile))["State"]);
                row = AdminDAL.FindOneByID(id);
                // The save changes the name and picture only; UserName and Power keep their
                // values.
                Assert.Equal(new object[] { "改名" + mark, "/upload/h.png", user, "menu-1,menu-2" }, new object[] { row.RealName, row.HeadImg, row.UserName, row.Power });

                Dictionary<string, string> pwd = Form("/Admin/Admin/AdminPwd.aspx", "Update_Pwd");
                pwd["OldPwd"] = "pw1";
                pwd["NewPwd"] = "pw2";
                JObject reply = site.Call("Admin.ashx", "Update_Pwd", own, Fields(pwd));
                Assert.True((bool)reply["State"], reply.ToString());
                // The new password must verify against the stored hash.
                Assert.True(Util.PasswordHash.Verify("pw2", AdminDAL.FindOneByID(id).UserPwd));
            }
            finally
            {
                Login("admin", "123456");
            }
        }

        private static string[] Fields(Dictionary<string, string> form)
        {
            // Flattens the form into alternating name, value strings in the dictionary's
            // enumeration order, the shape site.Call takes.
            return form.SelectMany(f => new[] { f.Key, f.Value }).ToArray();
        }

        /// <summary>
        /// Saves an ad from the blank add page, linked to a fresh news row by SID.
        /// </summary>
        [Fact]
        public void AdFormSavesItsRow()
        {
            int newsID = NewsDAL.Save(new NewsInfo { Title = "广告新闻" + mark });
            // Img is sent with Util.Common.Domain in front.
            int id = (int)Post("/Admin/Ad/AdAdd.aspx", "Save_Ad", "Name", "广告" + mark, "Img", Util.Common.Domain + "/upload/a.jpg", "Type", "1", "SID", newsID.ToString(), "Sort", "3");
            AdInfo row = AdDAL.FindOneByID(id);
            // The stored Img has the domain removed. Position 1 is the add page's default, and
            // EndDate is one month from today by date.
            Assert.Equal(new object[] { "广告" + mark, "/upload/a.jpg", 1, newsID, 1, 3, DateTime.Now.AddMonths(1).Date }, new object[] { row.Name, row.Img, row.Type, row.SID, row.Position, row.Sort, row.EndDate.Date });
            Assert.Contains(Find("Find_Ad", "Position", "1"), a => (int)a["ID"] == id);
            // The edit page shows the linked news title.
            Assert.Contains("广告新闻" + mark, Page("/Admin/Ad/AdAdd.aspx?id=" + id));
        }

        /// <summary>
        /// The button form names its fields in lower case.
        /// </summary>
        [Fact]
        public void BtnsFormSavesItsLowerCaseFields()
        {
            int id = (int)Post("/Admin/Btns/BtnsAdd.aspx", "Save_Btns", "name", "按钮" + mark, "method", "Pay" + mark);
            BtnsInfo row = BtnsDAL.FindOneByID(id);
            // Color falls back to the page's default, #34A8FF.
            Assert.Equal(new object[] { "按钮" + mark, "Pay" + mark, "#34A8FF" }, new object[] { row.Name, row.Method, row.Color });
            // The save gives the row a Sort above zero.
            Assert.True(row.Sort > 0);
            // Only color changes on this edit; the name is expected to survive because the edit
            // page re-sends it.
            Post("/Admin/Btns/BtnsAdd.aspx?id=" + id, "Save_Btns", "color", "#000000");
            Assert.Equal(new object[] { "按钮" + mark, "#000000" }, new object[] { BtnsDAL.FindOneByID(id).Name, BtnsDAL.FindOneByID(id).Color });
            Assert.Contains(Find("Find_Btns"), b => (int)b["ID"] == id);
        }

        [Fact]
        public void RoleFormsSaveTheirRows()
        {
            // AuditNum 3 must be an option the select offers.
            int id = (int)Post("/Admin/Role/RoleAdd.aspx", "Save_Role", "Name", "角色" + mark, "AuditNum", "3");
            Assert.Equal(new object[] { "角色" + mark, 3 }, new object[] { RoleDAL.FindOneByID(id).Name, RoleDAL.FindOneByID(id).AuditNum });
            Post("/Admin/Role/RolePower.aspx?id=" + id, "Power_Role", "Power", "menu-24,menu-25");
            Post("/Admin/Role/ModelPower.aspx?id=" + id, "ModelPower_Role", "ModelPower", "2");
            // Editing the name keeps the powers the edit page carries
            Post("/Admin/Role/RoleAdd.aspx?id=" + id, "Save_Role", "Name", "改名" + mark);
            // The powers set through the other two forms must survive the name edit, along with
            // AuditNum.
            RoleInfo row = RoleDAL.FindOneByID(id);
            Assert.Equal(new object[] { "改名" + mark, 3, "menu-24,menu-25", "2" }, new object[] { row.Name, row.AuditNum, row.Power, row.ModelPower });
            Assert.Contains(Find("Find_Role"), r => (int)r["ID"] == id);
        }

        /// <summary>
        /// Covers the menu form and the two generic Acts, ReSort and Update_IsShow, on the menu
        /// table.
        /// </summary>
        [Fact]
        public void MenuFormsSaveTheirRows()
        {
            // A new button is offered as a box on the menu page, with its Method as the value.
            BtnsDAL.Save(new BtnsInfo { Name = "导出" + mark, Method = "Export" + mark });
            // The parentid query preselects parent 32, and the add page pre-fills a Sort value.
            Dictionary<string, string> form = Form("/Admin/Menu/MenuAdd.aspx?parentid=32", "Save_Menu");
            Assert.Equal("32", form["ParentID"]);
            int id = (int)Post("/Admin/Menu/MenuAdd.aspx?parentid=32", "Save_Menu", "Name", "菜单" + mark, "Path", "/Admin/X" + mark + ".aspx", "Btns", "Export" + mark);
            MenuInfo row = MenuDAL.FindOneByID(id);
            // The row takes the page's pre-filled Sort and is shown by default.
            Assert.Equal(new object[] { 32, "菜单" + mark, "Export" + mark, 1, int.Parse(form["Sort"]) }, new object[] { row.ParentID, row.Name, row.Btns, row.IsShow, row.Sort });
            Assert.Contains("value=\"Export" + mark + "\" checked", Page("/Admin/Menu/MenuAdd.aspx?id=" + id));

            // ReSort names its table and row and writes the given Sort.
            Assert.True((bool)site.Call("Admin.ashx", "ReSort", token, "Table", "m_menu", "ID", id.ToString(), "Sort", "77")["State"]);
            Assert.Equal(77, MenuDAL.FindOneByID(id).Sort);
            // Update_IsShow is posted raw as a signed form rather than through site.Call; its
            // reply body is the literal text True.
            string shown = site.Client.PostAsync("/tools/Admin.ashx", new FormUrlEncodedContent(Signed("Update_IsShow", "ID", id.ToString(), "IsShow", "0", "Table", "m_menu"))).Result.Content.ReadAsStringAsync().Result;
            Assert.Equal("True", shown);
            Assert.Equal(0, MenuDAL.FindOneByID(id).IsShow);
            Assert.Contains(Find("Find_Menu"), m => (int)m["ID"] == id);
        }

        private Dictionary<string, string> Signed(string act, params string[] fields)
        {
            // Unix seconds in UTC as the Timestamp, also fed to Site.Sign.
            string ts = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            // Act, Timestamp, Sign and the admin token come first; fields with the same names
            // overwrite them.
            Dictionary<string, string> form = new Dictionary<string, string> { { "Act", act }, { "Timestamp", ts }, { "Sign", Site.Sign(act, ts) }, { "Token", token } };
            for (int i = 0; i < fields.Length; i += 2)
            {
                form[fields[i]] = fields[i + 1];
            }
            return form;
        }

        [Fact]
        public void DepartFormsSaveTheirRows()
        {
            // Num, Name and DocNum are all free text on the add page.
            int id = (int)Post("/Admin/Depart/DepartAdd.aspx", "Save_Depart", "Num", "N" + mark, "Name", "部门" + mark, "DocNum", "文" + mark);
            DepartInfo row = DepartDAL.FindOneByID(id);
            Assert.Equal(new object[] { "N" + mark, "部门" + mark, "文" + mark }, new object[] { row.Num, row.Name, row.DocNum });
            // The department list's UpdateFirstNum form names the target column in Column and the
            // value in FirstNum; the stored value reads back as the string "88".
            Post("/Admin/Depart/DepartList.aspx", "UpdateFirstNum", "ID", id.ToString(), "Column", "EasyFirstNum", "FirstNum", "88");
            Assert.Equal("88", DepartDAL.FindOneByID(id).EasyFirstNum);
            Assert.Contains(Find("Find_Depart"), d => (int)d["ID"] == id && (string)d["EasyFirstNum"] == "88");
            // a new department is hidden until the list's show form shows it; then the pages offer it
            Assert.Equal(0, row.IsShow);
            // The admin list does not offer a department whose IsShow is 0.
            Assert.DoesNotContain("部门" + mark, Page("/Admin/Admin/AdminList.aspx"));
            // The list carries a show form aimed at the m_depart table.
            Has(Page("/Admin/Depart/DepartList.aspx"), "<form data-show>", "name=\"Table\" value=\"m_depart\"");
            string shown = site.Client.PostAsync("/tools/Admin.ashx", new FormUrlEncodedContent(Signed("Update_IsShow", "ID", id.ToString(), "IsShow", "1", "Table", "m_depart"))).Result.Content.ReadAsStringAsync().Result;
            Assert.Equal("True", shown);
            Assert.Contains("部门" + mark, Page("/Admin/Admin/AdminList.aspx"));
        }

        /// <summary>
        /// Edits config row 1 and restores it afterwards, since other pages read the same row.
        /// </summary>
        [Fact]
        public void ConfigFormsSaveTheirRows()
        {
            // Snapshot restored in the finally block. The upload lists are restored through their
            // own call, as Save_UpFiles writes them apart from the other settings.
            ConfigInfo before = ConfigDAL.FindOneByID(1);
            try
            {
                // The logo is sent with a _200 suffix.
                Post("/Admin/Config/Index.aspx", "Update_Config", "ParkPrint", "打印" + mark, "Logo", "/upload/logo_200.png", "ZeroCount", "5");
                ConfigInfo row = ConfigDAL.FindOneByID(1);
                // The stored logo has the _200 suffix removed. Fields the test did not touch, such
                // as EasyChuFa1 and BankNum, keep their earlier values because the page re-sends
                // them.
                Assert.Equal(new object[] { "打印" + mark, "/upload/logo.png", 5, before.EasyChuFa1, before.BankNum }, new object[] { row.ParkPrint, row.Logo, row.ZeroCount, row.EasyChuFa1, row.BankNum });

                // The tree's boxes are drawn by the page script from the nodes the code built; their values are paths
                // relative to the site root
                Has(Page("/Admin/Config/UpCode.aspx"), "data-act=\"Save_UpFiles\"", "name=\"' + (n.type == 1 ? 'UpFolds' : 'UpFiles') + '\"");
                // The boxes exist only once the script runs, so the test calls Save_UpFiles
                // directly. Folders and files are each comma-separated.
                Assert.True((bool)site.Call("Admin.ashx", "Save_UpFiles", token, "UpFolds", "static", "UpFiles", "static/site.js,Admin/Site.Master")["State"]);
                row = ConfigDAL.FindOneByID(1);
                Assert.Equal(new[] { "static", "static/site.js,Admin/Site.Master" }, new[] { row.UpFolds, row.UpFiles });
                // The tree nodes in the page now carry checked true for the saved paths and false
                // for the rest, such as the stylesheet left unchosen.
                Has(Page("/Admin/Config/UpCode.aspx"), "/static/site.js\", \"checked\": true", "/Admin/Site.Master\", \"checked\": true", "/static/site.css\", \"checked\": false");

                // The settings page's Clear_Cache button
                Assert.Contains("data-call=\"Clear_Cache\"", Page("/Admin/Config/Index.aspx"));
            }
            finally
            {
                ConfigDAL.Edit(before);
                ConfigDAL.UpdateUpFiles(before.UpFolds, before.UpFiles);
            }
        }

        [Fact]
        public void UpCodeListsAFolderOfStylesheets()
        {
            // Creates a folder named with mark under the site root holding an empty stylesheet;
            // the folder is left in place after the test.
            Directory.CreateDirectory(Path.Combine(site.Root, "css" + mark));
            File.WriteAllText(Path.Combine(site.Root, "css" + mark, "a.css"), "");
            Assert.Contains("/css" + mark + "/a.css\"", Page("/Admin/Config/UpCode.aspx"));
        }

        [Fact]
        public void ContentFormsSaveTheirRows()
        {
            // A top category, then a child of it through the parentid pre-fill.
            int top = (int)Post("/Admin/Category/CategoryAdd.aspx", "Save_Category", "Name", "一级" + mark);
            int sub = (int)Post("/Admin/Category/CategoryAdd.aspx?parentid=" + top, "Save_Category", "Name", "二级" + mark);
            Assert.Equal(new object[] { "二级" + mark, top }, new object[] { CategoryDAL.FindOneByID(sub).Name, CategoryDAL.FindOneByID(sub).ParentID });
            Assert.Contains(Find("Find_Category"), c => (int)c["ID"] == sub);

            int type = (int)Post("/Admin/NewsType/NewsTypeAdd.aspx", "Save_NewsType", "Name", "类型" + mark);
            Assert.Equal("类型" + mark, NewsTypeDAL.FindOneByID(type).Name);
            // NewsTypeID must be an offered option, which the new type is.
            int news = (int)Post("/Admin/News/NewsAdd.aspx", "Save_News", "NewsTypeID", type.ToString(), "Title", "新闻" + mark, "Img", "/upload/n.jpg", "Context", "<p>正文</p>");
            NewsInfo n = NewsDAL.FindOneByID(news);
            Assert.Equal(new object[] { type, "新闻" + mark, "/upload/n.jpg" }, new object[] { n.NewsTypeID, n.Title, n.Img });
            // Only containment is asserted for Context, not equality.
            Assert.Contains("正文", n.Context);
            Assert.Contains(Find("Find_News", "NewsTypeID", type.ToString()), x => (int)x["ID"] == news);

            // Several images go in one comma-separated Imgs field.
            int product = (int)Post("/Admin/Product/ProductAdd.aspx", "Save_Product", "Name", "产品" + mark, "Num", "P" + mark, "Imgs", "/upload/1.jpg,/upload/2.jpg", "MarketMoney", "12.5", "InventoryCount", "9");
            ProductInfo p = ProductDAL.FindOneByID(product);
            // ContextType comes out as 1 from the page's default.
            Assert.Equal(new object[] { "产品" + mark, "P" + mark, "/upload/1.jpg,/upload/2.jpg", 12.5m, 9, 1 }, new object[] { p.Name, p.Num, p.Imgs, p.MarketMoney, p.InventoryCount, p.ContextType });
            // Editing only Unit keeps the name and price the edit page re-sends.
            Post("/Admin/Product/ProductAdd.aspx?id=" + product, "Save_Product", "Unit", "件");
            Assert.Equal(new object[] { "产品" + mark, "件", 12.5m }, new object[] { ProductDAL.FindOneByID(product).Name, ProductDAL.FindOneByID(product).Unit, ProductDAL.FindOneByID(product).MarketMoney });
            Assert.Contains(Find("Find_Product"), x => (int)x["ID"] == product);
        }

        [Fact]
        public void ServiceListSavesInline()
        {
            // The list page's inline form saves a new row when ID is empty.
            int id = (int)Post("/Admin/Service/ServiceList.aspx", "Save_Service", "Name", "客服" + mark, "Mobile", "13900000000", "Sort", "2");
            // The same form with ID set updates that row.
            Post("/Admin/Service/ServiceList.aspx", "Save_Service", "ID", id.ToString(), "Name", "客服" + mark, "Mobile", "13900000001", "Sort", "2");
            // Single requires exactly one listed row with the ID.
            JToken row = Find("Find_Service").Single(s => (int)s["ID"] == id);
            Assert.Equal(new[] { "客服" + mark, "13900000001" }, new[] { (string)row["Name"], (string)row["Mobile"] });
        }
    }
}
