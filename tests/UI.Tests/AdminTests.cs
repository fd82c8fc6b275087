/*
 * Drives the back-office handler over HTTP and checks both its JSON replies and the database rows
 * it leaves behind. Calls go out either through Post, which builds the signed form itself and
 * returns the raw response, or through As and Call, which use the fixture's client. Tokens are
 * read straight from m_admin, so a call can act as any account. Ok and Refused judge a reply by
 * its State and its exact msg, and Row, Stored and PwdStored read the table afterwards. Login
 * tests give each simulated browser its own cookie jar and use Page to tell an opened page from a
 * redirect to the login page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using DAL;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using Util;
using Xunit;

namespace UI.Tests
{
    /// <summary>tools/Admin.ashx: the back office's accounts, lists and settings, through the site, reading replies and rows.</summary>
    [Collection("site")]
    public partial class AdminTests
    {
        /// <summary>
        /// Shared fixture of the "site" collection, which xUnit passes to the constructor; it
        /// supplies BaseUrl and the Call helper used by As.
        /// </summary>
        private readonly Site site;

        public AdminTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Reads the token from the database on every call rather than from a login reply, so a
        /// token replaced by a later Save_Admin is picked up at once.
        /// </summary>
        private static string Token(int adminID) => (string)DbHelper.Scalar("SELECT Token FROM m_admin WHERE ID=@p0", adminID);

        /// <summary>
        /// Appends the first 8 hex characters of a new GUID, for example "acc" + "3f9a1c2e".
        /// Repeated runs against the same database then rarely trip the server's duplicate-name
        /// checks.
        /// </summary>
        private static string U(string name) => name + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Redirects are off so that a 302 to the login page reaches Page as a status code. Each
        /// client gets its own jar unless one is passed in, which lets a test read or copy the
        /// cookies the server set.
        /// </summary>
        private static HttpClient NewClient(CookieContainer jar = null) =>
            new HttpClient(new HttpClientHandler { CookieContainer = jar ?? new CookieContainer(), AllowAutoRedirect = false });

        /// <summary>Posts to Admin.ashx as the page script does; sign null = the right sign.</summary>
        private HttpResponseMessage Post(HttpClient client, string act, string token, string sign, params string[] fields)
        {
            string ts = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            // The four gate fields come first, then the caller's name/value pairs. A non-null sign
            // replaces the computed one, which lets a test send a well-formed but wrong signature.
            string[] f = new[] { "Act", act, "Timestamp", ts, "Sign", sign ?? Site.Sign(act, ts), "Token", token }.Concat(fields).ToArray();
            // Pairs the flat array two by two: element 2i is the name and 2i+1 the value. With an
            // odd length, the integer division drops the last element.
            var form = Enumerable.Range(0, f.Length / 2).Select(i => new KeyValuePair<string, string>(f[2 * i], f[2 * i + 1]));
            // Blocks on .Result and returns the raw response, so callers can inspect cookies,
            // headers or a file download as well as JSON.
            return client.PostAsync(site.BaseUrl + "/tools/Admin.ashx", new FormUrlEncodedContent(form)).Result;
        }

        /// <summary>
        /// Sends the call with the given token through the fixture rather than a fresh client; used
        /// whenever a test must act as an account other than ID 1.
        /// </summary>
        private JObject As(string token, string act, params string[] fields) => site.Call("Admin.ashx", act, token, fields);

        /// <summary>A call as the seeded admin (ID 1).</summary>
        private JObject Call(string act, params string[] fields) => As(Token(1), act, fields);

        private static void Ok(JObject reply, string msg)
        {
            // The whole reply is the failure message, so a wrong State shows the server's full
            // answer in the test output.
            Assert.True((bool)reply["State"], reply.ToString());
            // msg must match exactly, so a success with an unexpected text also fails.
            Assert.Equal(msg, (string)reply["msg"]);
        }

        private static void Refused(JObject reply, string msg)
        {
            Assert.False((bool)reply["State"], reply.ToString());
            Assert.Equal(msg, (string)reply["msg"]);
        }

        /// <summary>Save_X: "保存成功" with the row's ID.</summary>
        private int Save(string act, params string[] fields)
        {
            JObject reply = Call(act, fields);
            Ok(reply, "保存成功");
            // data holds the saved row's ID, both for a new row and for an update by ID; the cast
            // throws when data is missing.
            return (int)reply["data"];
        }

        /// <summary>
        /// The table name is concatenated into the SQL, so only the fixed names used in these tests
        /// go here. Returns null when no row has the ID, which Deleted and Stored rely on.
        /// </summary>
        private static DataRow Row(string table, int id) =>
            DbHelper.Table("SELECT * FROM [" + table + "] WHERE ID=@p0", id).Rows.Cast<DataRow>().FirstOrDefault();

        /// <summary>The row's columns hold these values (pairs: column, value).</summary>
        private static void Stored(string table, int id, params string[] pairs)
        {
            DataRow row = Row(table, id);
            Assert.NotNull(row);
            for (int i = 0; i < pairs.Length; i += 2)
            {
                // DateTime columns are formatted to whole seconds so expectations can be written
                // as text. Other values use ToString, so a numeric column compares as, for
                // example, "3".
                string text = row[pairs[i]] is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss") : row[pairs[i]].ToString();
                // The failure message names table.column and the text actually stored.
                Assert.True(pairs[i + 1] == text, table + "." + pairs[i] + ": " + text);
            }
        }

        /// <summary>The account's stored password is neither the plain text nor its old DES form, and checks against pwd.</summary>
        private static void PwdStored(int id, string pwd)
        {
            string stored = Row("m_admin", id)["UserPwd"].ToString();
            // Each of the three checks must hold; a stored password equal to the DES output of the
            // plain text fails the check even though it differs from the plain text.
            Assert.True(stored != pwd && stored != DESEncrypt.Encrypt(pwd) && PasswordHash.Verify(pwd, stored), stored);
        }

        /// <summary>
        /// IFNULL turns an empty table's NULL into 0, so MaxSort + 1 is 1 for an empty table.
        /// ARoleIsSavedListedGivenPowersAndDeleted expects this value to be the new row's Sort.
        /// </summary>
        private static int MaxSort(string table) => Convert.ToInt32(DbHelper.Scalar("SELECT IFNULL(MAX(Sort),0) FROM [" + table + "]"));

        /// <summary>Find_X's {List, Count}: the listed item with this ID (null when absent).</summary>
        private static JToken Listed(JObject reply, int id)
        {
            // Checks the reply's success first, then searches only the returned page; callers ask
            // for PageSize 1000 so every row fits on one page.
            Ok(reply, "获取成功");
            return reply["data"]["List"].FirstOrDefault(x => (int)x["ID"] == id);
        }

        private JToken Found(string act, int id, params string[] fields)
        {
            // PageSize is appended after the caller's filters, so filters such as DepartID and
            // RoleID still apply.
            JToken item = Listed(Call(act, fields.Concat(new[] { "PageSize", "1000" }).ToArray()), id);
            Assert.NotNull(item);
            return item;
        }

        private void Deleted(string act, string table, int id)
        {
            // The single ID is sent in IDs. The row must then be gone from the table, not merely
            // hidden.
            Ok(Call(act, "IDs", id.ToString()), "删除成功");
            Assert.Null(Row(table, id));
        }

        /// <summary>
        /// Values are URL-decoded before comparison. Null when the jar holds no cookie of that
        /// name, which the tests use to show a cookie was never set.
        /// </summary>
        private string Cookie(CookieContainer jar, string name) =>
            jar.GetCookies(new Uri(site.BaseUrl))[name] is Cookie c ? WebUtility.UrlDecode(c.Value) : null;

        /// <summary>Only the admin_* cookies of a browser (what a new browser session still holds).</summary>
        private CookieContainer AdminCookies(CookieContainer jar)
        {
            CookieContainer kept = new CookieContainer();
            // Only cookies named admin_* are kept, so any server session cookie is left behind.
            foreach (Cookie c in jar.GetCookies(new Uri(site.BaseUrl)).Cast<Cookie>().Where(c => c.Name.StartsWith("admin_")))
            {
                // Only name and value are copied, which imitates a reopened browser that still
                // holds the remembered cookies.
                kept.Add(new Uri(site.BaseUrl), new Cookie(c.Name, c.Value));
            }
            return kept;
        }

        /// <summary>GET a back-office page: its HTML when it opens, null when it sends the visitor to the login page.</summary>
        private string Page(HttpClient client, string path)
        {
            HttpResponseMessage r = client.GetAsync(site.BaseUrl + path).Result;
            string text = r.Content.ReadAsStringAsync().Result;
            // A 302 whose Location ends with the login page path means the visitor was turned
            // away. Because redirects are off, the response arrives as a status code instead of
            // the login page's HTML.
            if (r.StatusCode == HttpStatusCode.Found && r.Headers.Location.ToString().EndsWith("/Admin/Login.aspx"))
            {
                return null;
            }
            // Any other status than 200 fails with the body as the message.
            Assert.True(r.StatusCode == HttpStatusCode.OK, text);
            return text;
        }

        // ---- Login, session and remember-me ----

        [Fact]
        public void LoginOpensTheBackOfficeAndRemembersTheAccountInCookies()
        {
            // A client with no cookies is sent away from the home page, while the login page
            // itself opens and carries the Login act.
            Assert.Null(Page(NewClient(), "/Admin/Index.aspx"));
            Assert.Contains("data-act=\"Login\"", Page(NewClient(), "/Admin/Login.aspx"));

            CookieContainer jar = new CookieContainer();
            HttpClient browser = NewClient(jar);
            // Logs in with RememberMe true and Source 0; the jar must then hold the user name, the
            // flag and the current token, but never a password cookie.
            JObject reply = Site.Parse(Post(browser, "Login", "", null, "UserName", "admin", "UserPwd", "123456", "RememberMe", "true", "Source", "0"));
            Ok(reply, "登陆成功");
            Assert.Equal(1, (int)reply["data"]["ID"]);
            Assert.Equal(Token(1), (string)reply["data"]["Token"]);
            Assert.Equal(1, (int)reply["data"]["AuditNum"]);
            Assert.Equal("admin", Cookie(jar, "admin_username"));
            Assert.Equal("true", Cookie(jar, "admin_rememberme"));
            Assert.Equal(Token(1), Cookie(jar, "admin_token"));
            Assert.Null(Cookie(jar, "admin_userpwd"));

            // the session opens the home page with the seeded menu and the account's name
            string home = Page(browser, "/Admin/Index.aspx");
            Assert.Contains("系统管理员", home);
            Assert.Contains("<h3>系统管理</h3>", home);
            Assert.Contains("href=\"/Admin/Admin/AdminList.aspx\"", home);

            // the remember-me cookies alone (a new browser session) log in again
            Assert.Contains("href=\"/Admin/Admin/AdminList.aspx\"", Page(NewClient(AdminCookies(jar)), "/Admin/Index.aspx"));

            // without remember-me the cookies hold no token and do not log in
            CookieContainer forgot = new CookieContainer();
            // Without RememberMe, the flag cookie reads "false" and the token cookie is empty, so
            // the copied cookies open nothing.
            Ok(Site.Parse(Post(NewClient(forgot), "Login", "", null, "UserName", "admin", "UserPwd", "123456", "Source", "1")), "登陆成功");
            Assert.Equal("false", Cookie(forgot, "admin_rememberme"));
            Assert.Equal("", Cookie(forgot, "admin_token"));
            Assert.Null(Page(NewClient(AdminCookies(forgot)), "/Admin/Index.aspx"));
        }

        [Fact]
        public void AWrongPasswordOrAnAppLoginOpensNoSession()
        {
            CookieContainer jar = new CookieContainer();
            HttpClient browser = NewClient(jar);
            // A wrong password and empty credentials get the same refusal, and no cookie or
            // session follows either one.
            Refused(Site.Parse(Post(browser, "Login", "", null, "UserName", "admin", "UserPwd", "12345", "Source", "0")), "用户名或密码错误");
            Refused(Site.Parse(Post(browser, "Login", "", null, "UserName", "", "UserPwd", "", "Source", "0")), "用户名或密码错误");
            Assert.Null(Cookie(jar, "admin_username"));
            Assert.Null(Page(browser, "/Admin/Index.aspx"));

            // Source 2 (an app) gets the account and its token, but no session and no cookies
            JObject app = Site.Parse(Post(browser, "Login", "", null, "UserName", "manager", "UserPwd", "123456", "Source", "2"));
            Ok(app, "登陆成功");
            Assert.Equal(Token(2), (string)app["data"]["Token"]);
            // AuditNum comes from account 2's role, as Assert 154 does for account 1.
            Assert.Equal(6, (int)app["data"]["AuditNum"]);
            Assert.Null(Cookie(jar, "admin_username"));
            Assert.Null(Page(browser, "/Admin/Index.aspx"));
        }

        [Fact]
        public void ABadSignIsRefusedBeforeTheTokenAndAMissingOrWrongTokenBeforeTheAct()
        {
            string name = U("范围");
            HttpClient client = NewClient();
            // The token is valid and only the sign is wrong. A sign refusal with F402 therefore
            // shows the signature is checked before the token.
            JObject badSign = Site.Parse(Post(client, "Save_Range", Token(1), "0123456789abcdef0123456789abcdef", "Name", name));
            Refused(badSign, "身份验证失败");
            Assert.Equal(Error.F402, (int)badSign["code"]);
            // Login needs no token, but it is still refused on a bad sign, and its data then
            // carries no account object.
            JObject badLogin = Site.Parse(Post(client, "Login", "", "x", "UserName", "admin", "UserPwd", "123456", "Source", "2"));
            Assert.Equal(Error.F402, (int)badLogin["code"]);
            Assert.NotEqual(JTokenType.Object, badLogin["data"].Type);
            // An empty token and an unknown one both get the login-expired refusal with F401.
            foreach (string token in new[] { "", "no-such-token" })
            {
                JObject reply = As(token, "Save_Range", "Name", name);
                Refused(reply, "登录过期, 请重新登录");
                Assert.Equal(Error.F401, (int)reply["code"]);
            }
            // None of the refused calls wrote a row. The last call sends the same name with a
            // right sign and token and succeeds, so the refusals were not about the name.
            Assert.Equal(0L, DbHelper.Scalar("SELECT COUNT(*) FROM m_range WHERE Name=@p0", name));
            Ok(Call("Save_Range", "Name", name), "保存成功");
        }

        // ---- accounts (m_admin) ----

        [Fact]
        public void AnAccountIsSavedListedUsedAndDeleted()
        {
            string name = U("acc");
            // RoleID 0 is sent, yet RoleID 1 is stored. HeadImg, Edition and the office contact
            // fields are not sent; they come from defaults and from config row 1.
            int id = Save("Save_Admin", "UserName", name, "RealName", "测试员", "UserPwd", "654321", "DepartID", "3", "RoleID", "0", "Power", "menu-1", "Sex", "女");
            Model.ConfigInfo config = ConfigDAL.FindOneByID(1);
            PwdStored(id, "654321");
            Stored("m_admin", id, "UserName", name, "RoleID", "1", "DepartID", "3", "HeadImg", "/img/boy.png",
                "Edition", "1", "Power", "menu-1", "OfficeRealName", config.Contact, "OfficeMobile", config.Phone, "OfficeAddress", config.Address);
            // A new account gets a 32-character token as soon as it is saved.
            Assert.Equal(32, Token(id).Length);

            // listed by department with the names filled and no password; accounts 1 and 2 only for admin 1
            JToken item = Found("Find_Admin", id, "DepartID", "3");
            // The list joins department and role names and blanks UserPwd.
            Assert.Equal("执法一中队", (string)item["DepartName"]);
            Assert.Equal("执法人员", (string)item["RoleName"]);
            Assert.Equal("", (string)item["UserPwd"]);
            Assert.NotNull(Listed(Call("Find_Admin", "PageSize", "1000"), 2));
            JObject byManager = As(Token(2), "Find_Admin", "PageSize", "1000");
            Assert.Null(Listed(byManager, 1));
            Assert.Null(Listed(byManager, 2));
            Assert.NotNull(Listed(byManager, id));

            // the account logs in and changes its password, profile and edition
            HttpClient browser = NewClient();
            JObject login = Site.Parse(Post(browser, "Login", "", null, "UserName", name, "UserPwd", "654321", "Source", "0"));
            string token = (string)login["data"]["Token"];
            // A wrong old password is refused and changes nothing; the right one stores a new
            // hash, checked by PwdStored.
            Refused(Site.Parse(Post(browser, "Update_Pwd", token, null, "OldPwd", "000000", "NewPwd", "111111", "Source", "0")), "旧密码错误");
            Ok(Site.Parse(Post(browser, "Update_Pwd", token, null, "OldPwd", "654321", "NewPwd", "111111", "Source", "0")), "修改成功");
            PwdStored(id, "111111");
            // With Source 2 the account is named by UserID, and the new password works for Login
            // at once.
            Ok(As(token, "Update_Pwd", "UserID", id.ToString(), "OldPwd", "111111", "NewPwd", "222222", "Source", "2"), "修改成功");
            Ok(As(token, "Login", "UserName", name, "UserPwd", "222222", "Source", "2"), "登陆成功");
            // Admin 1 updates another account's profile by ID, and the reply returns that ID.
            Assert.Equal(id, Save("Update_AdminInfo", "ID", id.ToString(), "RealName", "新名字", "HeadImg", "/upload/h.png"));
            Ok(As(token, "Change_Edition", "Edition", "2"), "切换成功");
            Ok(Call("Power_Admin", "ID", id.ToString(), "Power", "menu-2,menu-3"), "设置成功");
            Ok(Call("ModelPower_Admin", "ID", id.ToString(), "ModelPower", "1,2"), "设置成功");
            Stored("m_admin", id, "RealName", "新名字", "HeadImg", "/upload/h.png", "Edition", "2", "Power", "menu-2,menu-3", "ModelPower", "1,2");
            // Change_Edition changes only the caller's own row: account 1 keeps Edition 1.
            Stored("m_admin", 1, "Edition", "1");

            // saved again under its own name: a new token, the form's columns, ModelPower kept
            Assert.Equal(id, Save("Save_Admin", "ID", id.ToString(), "UserName", name, "RealName", "再改", "UserPwd", "333333", "DepartID", "4", "RoleID", "2"));
            Stored("m_admin", id, "RealName", "再改", "DepartID", "4", "RoleID", "2", "ModelPower", "1,2", "HeadImg", "/upload/h.png");
            PwdStored(id, "333333");
            // saved under a new name with the password left empty: the head image and the password stay
            Assert.Equal(id, Save("Save_Admin", "ID", id.ToString(), "UserName", name + "x", "RealName", "再改", "UserPwd", "", "DepartID", "4", "RoleID", "2"));
            Stored("m_admin", id, "UserName", name + "x", "HeadImg", "/upload/h.png");
            Ok(Call("Login", "UserName", name + "x", "UserPwd", "333333", "Source", "2"), "登陆成功");
            // The later saves replaced the token, so the token from the earlier login is now
            // rejected with F401.
            Assert.NotEqual(token, Token(id));
            Assert.Equal(Error.F401, (int)As(token, "Find_Admin")["code"]);
            Deleted("Delete_Admin", "m_admin", id);
        }

        [Fact]
        public void ADuplicateUserOrCauseNameIsRefused()
        {
            string name = U("dup");
            int id = Save("Save_Admin", "UserName", name, "RealName", "甲", "UserPwd", "1");
            // The refusal is based on UserName alone. The count of 1 and the unchanged RealName
            // show that the second save wrote nothing.
            Refused(Call("Save_Admin", "UserName", name, "RealName", "乙", "UserPwd", "2"), "用户名【" + name + "】已存在");
            Assert.Equal(1L, DbHelper.Scalar("SELECT COUNT(*) FROM m_admin WHERE UserName=@p0", name));
            Stored("m_admin", id, "RealName", "甲");

            foreach (string act in new[] { "CauseAction", "EasyCauseAction" })
            {
                // Both acts share the duplicate-name rule and the same message; only the table
                // differs.
                string table = act == "CauseAction" ? "m_cause_action" : "m_easy_cause_action";
                string cause = U("案由");
                int cid = Save("Save_" + act, "Name", cause, "WhichOne", "第一条");
                Refused(Call("Save_" + act, "Name", cause, "WhichOne", "第二条"), "案由【" + cause + "】已存在");
                Assert.Equal(1L, DbHelper.Scalar("SELECT COUNT(*) FROM [" + table + "] WHERE Name=@p0", cause));
                // A save that carries the row's own ID under the same name is an update, not a
                // duplicate.
                Assert.Equal(cid, Save("Save_" + act, "ID", cid.ToString(), "Name", cause, "WhichOne", "第三条"));
                Stored(table, cid, "WhichOne", "第三条");
            }
        }

        // ---- officers (m_user) ----

        [Fact]
        public void AnOfficerIsSavedListedGivenARoleExportedAndDeleted()
        {
            string name = U("执法员");
            // LawImg is sent with the Common.Domain prefix and stored without it. RoleID 1, IsShow
            // 1 and the default head image are filled in by the server.
            int id = Save("Save_User", "RealName", name, "LawNum", "T001", "LawImg", Common.Domain + "/upload/law.png", "DepartID", "4", "Sex", "女");
            Stored("m_user", id, "RealName", name, "LawNum", "T001", "LawImg", "/upload/law.png", "DepartID", "4", "RoleID", "1", "IsShow", "1", "HeadImg", "/img/boy.png", "Sex", "女");
            Assert.Equal(32, DbHelper.Scalar("SELECT Token FROM m_user WHERE ID=@p0", id).ToString().Length);
            // A resave by ID changes LawNum, RoleID and Sex on the same row.
            Assert.Equal(id, Save("Save_User", "ID", id.ToString(), "RealName", name, "LawNum", "T002", "DepartID", "4", "RoleID", "2", "Sex", "男"));
            Stored("m_user", id, "LawNum", "T002", "RoleID", "2");

            JToken item = Found("Find_User", id, "DepartID", "4", "RoleID", "2");
            Assert.Equal("执法二中队", (string)item["DepartName"]);
            Assert.Equal("承办机构负责人", (string)item["RoleName"]);
            Ok(Call("Update_UserRole", "ID", id.ToString(), "Role", "5"), "修改成功");
            Stored("m_user", id, "RoleID", "5");
            // ID 0 matches no row, so the role update reports failure.
            Refused(Call("Update_UserRole", "ID", "0", "Role", "5"), "修改失败");

            // Posted with no fields beyond the gate. The body is an .xls workbook, read here with
            // NPOI's HSSF reader.
            HttpResponseMessage export = Post(NewClient(), "Export_User", Token(1), null);
            Assert.Equal("application/vnd.ms-excel", export.Content.Headers.ContentType.MediaType);
            HSSFWorkbook book = new HSSFWorkbook(new MemoryStream(export.Content.ReadAsByteArrayAsync().Result));
            var sheet = book.GetSheetAt(0);
            Assert.Equal("姓名", sheet.GetRow(0).GetCell(0).StringCellValue);
            // Row 0 is the header and LastRowNum is zero-based, so LastRowNum equals the number of
            // officers, one row each.
            Assert.Equal(Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM m_user")), sheet.LastRowNum);
            // Column 2 must hold the sex from the latest save, "男", not the first one.
            Assert.Contains(Enumerable.Range(1, sheet.LastRowNum), r => sheet.GetRow(r).GetCell(0).StringCellValue == name && sheet.GetRow(r).GetCell(2).StringCellValue == "男");

            // a new officer of the same name starts with the default head image; an edit keeps its own, whatever the name
            DbHelper.Execute("UPDATE m_user SET HeadImg='/upload/u.png' WHERE ID=@p0", id);
            // HeadImg was changed directly in the table, so the next two saves show whether the
            // server resets it or keeps it.
            int twin = Save("Save_User", "RealName", name);
            Stored("m_user", twin, "HeadImg", "/img/boy.png");
            Assert.Equal(id, Save("Save_User", "ID", id.ToString(), "RealName", name + "改"));
            Stored("m_user", id, "HeadImg", "/upload/u.png");
            Deleted("Delete_User", "m_user", twin);
            Deleted("Delete_User", "m_user", id);
        }

        // ---- roles (m_role) ----

        [Fact]
        public void TheHomePageListsOnlyTheMenusTheAccountHolds()
        {
            // The role grants menu-1 and menu-3 only. The account below is saved without Power, so
            // the role's list decides the menu.
            int role = Save("Save_Role", "Name", U("角色"), "AuditNum", "1", "Power", "menu-1,menu-3", "ModelPower", "", "Sort", "1");
            string name = U("菜单");
            int id = Save("Save_Admin", "UserName", name, "RealName", "菜单员", "UserPwd", "654321", "DepartID", "3", "RoleID", role.ToString());
            HttpClient browser = NewClient(new CookieContainer());
            Ok(Site.Parse(Post(browser, "Login", "", null, "UserName", name, "UserPwd", "654321", "Source", "0")), "登陆成功");
            string home = Page(browser, "/Admin/Index.aspx");
            Assert.Contains("href=\"/Admin/Case/CaseList.aspx\"", home);
            Assert.DoesNotContain("/Admin/Case/CaseAdd.aspx", home);
            Assert.DoesNotContain("<h3>系统管理</h3>", home);
            // the account's own Power, once set, is used instead of its role's
            Ok(Call("Power_Admin", "ID", id.ToString(), "Power", "menu-32,menu-33"), "设置成功");
            home = Page(browser, "/Admin/Index.aspx");
            // The account's Power now grants the system-management menu and drops the case list
            // that came from the role.
            Assert.Contains("href=\"/Admin/Admin/AdminList.aspx\"", home);
            Assert.DoesNotContain("/Admin/Case/CaseList.aspx", home);
        }

        [Fact]
        public void ARoleIsSavedListedGivenPowersAndDeleted()
        {
            // The expected Sort is read before the save. The server stores max + 1 and ignores the
            // 99 sent, and a resave without Sort keeps that value.
            int sort = MaxSort("m_role") + 1;
            int id = Save("Save_Role", "Name", U("角色"), "AuditNum", "3", "Power", "menu-1", "ModelPower", "1", "Sort", "99");
            Stored("m_role", id, "AuditNum", "3", "Power", "menu-1", "ModelPower", "1", "Sort", sort.ToString());
            Assert.Equal(id, Save("Save_Role", "ID", id.ToString(), "Name", "改名角色", "AuditNum", "4", "Power", "menu-2", "ModelPower", "2"));
            Stored("m_role", id, "Name", "改名角色", "AuditNum", "4", "Power", "menu-2", "Sort", sort.ToString());
            Found("Find_Role", id);
            Ok(Call("Power_Role", "ID", id.ToString(), "Power", "menu-5,menu-6"), "设置成功");
            Ok(Call("ModelPower_Role", "ID", id.ToString(), "ModelPower", "3,4"), "设置成功");
            Stored("m_role", id, "Power", "menu-5,menu-6", "ModelPower", "3,4");
            // ID 0 updates nothing, so the call is reported as failure.
            Refused(Call("Power_Role", "ID", "0", "Power", "x"), "设置失败");
            Deleted("Delete_Role", "m_role", id);
        }
    }
}
