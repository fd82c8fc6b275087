/*
 * Exercises the mobile API handler over HTTP: its request gate, login and password change, SMS
 * codes, home and account info, head-image upload, case lists and the level-by-level approval of
 * case forms. Accounts and cases are created through the back-office handler with the admin token.
 * AdminToken caches that token after one API login, and Login signs in a fresh account of a chosen
 * role and returns its token. Seed writes form and annex rows straight into the database, so a
 * test can start a form at a chosen approval level. Level, Cell and the DAL finders then read the
 * results after each submission.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using DAL;
using Newtonsoft.Json.Linq;
using Xunit;

namespace UI.Tests
{
    /// <summary>tools/API.ashx: the request gate, account, home and case acts, through the site.</summary>
    [Collection("site")]
    public class ApiCaseTests
    {
        private readonly Site site;
        /// <summary>
        /// xUnit creates a new instance for each test, so this cache lasts one test and admin logs
        /// in at most once per test.
        /// </summary>
        private string adminToken;

        public ApiCaseTests(Site site)
        {
            this.site = site;
        }

        private JObject Api(string act, string token, params string[] fields)
        {
            return site.Call("API.ashx", act, token, fields);
        }

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private string AdminToken()
        {
            // The API's Login reply nests the token under data.Admin, unlike the back-office
            // reply, which puts it directly under data.
            return adminToken ?? (adminToken = (string)Api("Login", "", "UserName", "admin", "UserPwd", "123456")["data"]["Admin"]["Token"]);
        }

        /// <summary>An account with this role, saved through Admin.ashx Save_Admin and logged in through API Login: its token.</summary>
        private string Login(int roleID, int departID = 1)
        {
            // Each call makes a new account with a unique name. Its password is "pw" plus the
            // role, for example "pw2" for role 2, and the same string is used for the login below.
            string name = Unique("a10a");
            JObject saved = site.Call("Admin.ashx", "Save_Admin", AdminToken(), "DepartID", departID.ToString(), "RoleID", roleID.ToString(),
                "UserName", name, "RealName", name, "UserPwd", "pw" + roleID);
            Assert.True((bool)saved["State"], saved.ToString());
            return (string)Api("Login", "", "UserName", name, "UserPwd", "pw" + roleID)["data"]["Admin"]["Token"];
        }

        /// <summary>A case saved by admin through Admin.ashx Save_Case: its ID.</summary>
        private int NewCase(string realName)
        {
            // Every case here is saved with Type 1; data holds the new case's ID.
            JObject saved = site.Call("Admin.ashx", "Save_Case", AdminToken(), "RealName", realName, "Type", "1");
            Assert.True((bool)saved["State"], saved.ToString());
            return (int)saved["data"];
        }

        private static int Seed(string table, int caseID, params object[] columns)
        {
            // Even positions of columns are column names and odd positions their values, with
            // CaseID always first. Example: Seed("m_case_laspb", 7, "AuditNum", 2) builds INSERT
            // INTO [m_case_laspb] (CaseID,AuditNum) VALUES (@p0,@p1) with the values 7 and 2.
            string names = "CaseID" + string.Concat(columns.Where((c, i) => i % 2 == 0).Select(c => "," + c));
            object[] values = new object[] { caseID }.Concat(columns.Where((c, i) => i % 2 == 1)).ToArray();
            // The tests compare this return value with row IDs the API reports, for example the
            // form and annex IDs in CaseInfoAndAnnexInfoGiveTheFormAndItsImages.
            return DbHelper.Insert("INSERT INTO [" + table + "] (" + names + ") VALUES (" + string.Join(",", values.Select((v, i) => "@p" + i)) + ")", values);
        }

        private static object Cell(string sql, params object[] ps)
        {
            return DbHelper.Scalar(sql, ps);
        }

        private static int Level(string form, int caseID)
        {
            // The form name maps to its table by lower-casing, for example Laspb to m_case_laspb.
            // A case is expected to have one row per form; the scalar is the AuditNum of the first
            // row returned.
            return Convert.ToInt32(Cell("SELECT AuditNum FROM [m_case_" + form.ToLower() + "] WHERE CaseID=@p0", caseID));
        }

        private JObject Submit(string form, string token, int caseID, params string[] fields)
        {
            // The act is Save_Case plus the form name, with CaseID sent first. The fields carry
            // the opinion of the caller's level, such as CBJGSHYJ_IsAgree for level 2.
            return Api("Save_Case" + form, token, new[] { "CaseID", caseID.ToString() }.Concat(fields).ToArray());
        }

        private JObject Raw(string act, string timestamp, string sign, string token)
        {
            // Sends the four gate fields exactly as given, without the fixture's signing, so a
            // test can send a stale timestamp or a sign made for another act.
            FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "Act", act }, { "Timestamp", timestamp }, { "Sign", sign }, { "Token", token }
            });
            return Site.Parse(site.Client.PostAsync("/tools/API.ashx", form).Result);
        }

        [Fact]
        public void TheGateRefusesOldTimestampsBadSignsAndMissingTokens()
        {
            // A timestamp 400 seconds old is refused as expired even though its sign is correct.
            string old = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 400).ToString();
            JObject reply = Raw("Find_ConfigInfo", old, Site.Sign("Find_ConfigInfo", old), "");
            Assert.False((bool)reply["State"]);
            Assert.Equal("链接已过期", (string)reply["msg"]);

            string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            // The sign is made for Find_ConfigInfo but sent with Find_AdminInfo, so the call gets
            // 402 although the token is valid.
            reply = Raw("Find_AdminInfo", now, Site.Sign("Find_ConfigInfo", now), AdminToken());
            Assert.Equal(402, (int)reply["code"]);

            Assert.Equal(401, (int)Api("Find_AdminInfo", "")["code"]);
            Assert.Equal(401, (int)Api("Find_AdminInfo", "no-such-token")["code"]);
            Assert.True((bool)Api("Find_AdminInfo", AdminToken())["State"]);
        }

        [Fact]
        public void InitHomeLearnsTheCallerWhenATokenIsSent()
        {
            // With no token, the home falls back to CaseType 0 and the no-system name.
            JObject anonymous = Api("Init_Home", "")["data"] as JObject;
            Assert.Equal(0, (int)anonymous["CaseType"]);
            Assert.Equal("尚未开通任何系统", (string)anonymous["SysName"]);

            string two = Login(2);
            int caseID = NewCase(Unique("首页"));
            // A Laspb form at AuditNum 2 gives the role-2 account something to approve. The count
            // is checked as at least 1 because other cases in the shared database may add more.
            Seed("m_case_laspb", caseID, "AuditNum", 2);
            JObject home = Api("Init_Home", two, "CaseType", "2")["data"] as JObject;
            Assert.Equal(2, (int)home["CaseType"]);
            Assert.Equal("简易程序系统", (string)home["SysName"]);
            Assert.Equal(4, ((JArray)home["SysList"]).Count);
            Assert.True((int)home["AuditCount"] >= 1);
            Assert.Equal("示例单位", (string)home["ComName"]);
        }

        [Fact]
        public void LoginAndPasswordChange()
        {
            string name = Unique("pwd");
            int id = (int)site.Call("Admin.ashx", "Save_Admin", AdminToken(), "DepartID", "3", "RoleID", "3", "UserName", name, "UserPwd", "old-pw")["data"];
            JObject login = Api("Login", "", "UserName", name, "UserPwd", "old-pw");
            Assert.Equal(id, (int)login["data"]["Admin"]["ID"]);
            // The account was saved with role 3, and Login reports AuditNum 3 for it.
            Assert.Equal(3, (int)login["data"]["AuditNum"]);
            string token = (string)login["data"]["Admin"]["Token"];
            // The token in the reply is the one stored on the account row.
            Assert.Equal(token, (string)Cell("SELECT Token FROM m_admin WHERE ID=@p0", id));
            Assert.Equal("用户名或密码错误", (string)Api("Login", "", "UserName", name, "UserPwd", "wrong")["msg"]);

            Assert.Equal("旧密码错误", (string)Api("Update_Pwd", token, "OldPwd", "wrong", "NewPwd", "new-pw")["msg"]);
            Assert.True((bool)Api("Update_Pwd", token, "OldPwd", "old-pw", "NewPwd", "new-pw")["State"]);
            string stored = (string)Cell("SELECT UserPwd FROM m_admin WHERE ID=@p0", id);
            // The stored password must be a hash that verifies, not the plain text and not its DES
            // form.
            Assert.True(stored != "new-pw" && stored != Util.DESEncrypt.Encrypt("new-pw") && Util.PasswordHash.Verify("new-pw", stored), stored);
            Assert.True((bool)Api("Login", "", "UserName", name, "UserPwd", "new-pw")["State"]);
            // After the change only the new password logs in.
            Assert.False((bool)Api("Login", "", "UserName", name, "UserPwd", "old-pw")["State"]);
        }

        private string SmsLog()
        {
            string path = Path.Combine(site.Root, "App_Data", "sms.log");
            // The site's SMS log under App_Data; empty text when the file does not exist yet.
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        private static string NewMobile()
        {
            // "139" followed by 8 digits taken from the tick count (characters 10 to 17), so
            // numbers differ between runs and between tests.
            return "139" + DateTime.Now.Ticks.ToString().Substring(10, 8);
        }

        [Fact]
        public void SmsCodesAreStoredAndSentThroughTheGateway()
        {
            string mobile = NewMobile();
            Assert.True((bool)Api("Send_RegistSmsCode", "", "Mobile", mobile)["State"]);
            string code = (string)Cell("SELECT Code FROM m_sms_code WHERE Mobile=@p0", mobile);
            // The code is six digits with no leading zero, and exactly one log line holds it, and
            // that line also holds the mobile.
            Assert.Matches("^[1-9][0-9]{5}$", code);
            Assert.Contains(mobile, SmsLog().Split('\n').Single(l => l.Contains(code)));

            // A code for a new password needs an officer with this mobile. Once UserDAL.Save adds
            // one, a registration code is refused and a new-password code is sent.
            Assert.Equal("该手机号不存在", (string)Api("Send_BackPwdSmsCode", "", "Mobile", mobile)["msg"]);
            UserDAL.Save(new Model.UserInfo { RealName = Unique("短信"), Mobile = mobile, IsShow = 1 });
            Assert.Equal("该手机号已绑定其他账号，不能重复绑定", (string)Api("Send_RegistSmsCode", "", "Mobile", mobile)["msg"]);
            Assert.True((bool)Api("Send_BackPwdSmsCode", "", "Mobile", mobile)["State"]);
            // Two codes are stored and two log lines written, one for each successful send; the
            // refused call added neither.
            Assert.Equal(2L, Cell("SELECT COUNT(*) FROM m_sms_code WHERE Mobile=@p0", mobile));
            Assert.Equal(2, SmsLog().Split('\n').Count(l => l.Contains(mobile)));
        }

        [Fact]
        public void TheDailySmsLimitCountsOnlyToday()
        {
            string mobile = NewMobile();
            // Today.AddMinutes(-1) is 23:59 yesterday, so these six codes fall outside today's
            // count.
            for (int i = 0; i < 6; i++)
            {
                SmsCodeDAL.Save(new Model.SmsCodeInfo { Mobile = mobile, Code = "111111", CreateDate = DateTime.Today.AddMinutes(-1) });
            }
            for (int i = 0; i < 4; i++)
            {
                SmsCodeDAL.Save(new Model.SmsCodeInfo { Mobile = mobile, Code = "222222", CreateDate = DateTime.Now });
            }
            // Four codes today plus this send make 5, the limit, so the next request is refused.
            Assert.True((bool)Api("Send_RegistSmsCode", "", "Mobile", mobile)["State"]);
            JObject refused = Api("Send_RegistSmsCode", "", "Mobile", mobile);
            Assert.Equal("当日验证码接收数量已达到上限5条", (string)refused["msg"]);
            // The 10 seeded rows plus the one send make 11. The refused request stored nothing,
            // and only the one real send reached the log.
            Assert.Equal(11L, Cell("SELECT COUNT(*) FROM m_sms_code WHERE Mobile=@p0", mobile));
            Assert.Equal(1, SmsLog().Split('\n').Count(l => l.Contains(mobile)));
        }

        [Fact]
        public void FindAdminInfoGivesTheDepartAndTheSystems()
        {
            // A role-1 account in department 3 sees all four systems, so the requested CaseType 3
            // is kept.
            string token = Login(1, 3);
            JObject data = (JObject)Api("Find_AdminInfo", token, "CaseType", "3")["data"];
            Assert.Equal("执法一中队", (string)data["Admin"]["DepartName"]);
            Assert.Equal(3, (int)data["CaseType"]);
            Assert.Equal("违停管理系统", (string)data["SysName"]);
            Assert.Equal(new[] { 1, 2, 3, 4 }, data["SysList"].Select(x => (int)x["CaseType"]));

            // a grant of "23" is no grant of 2 or 3
            DbHelper.Execute("UPDATE m_admin SET ModelPower='1,23' WHERE Token=@p0", token);
            data = (JObject)Api("Find_AdminInfo", token, "CaseType", "3")["data"];
            // CaseType 3 is not in the granted list, so the reply falls back to 1, the only system
            // granted.
            Assert.Equal(1, (int)data["CaseType"]);
            Assert.Equal(new[] { 1 }, data["SysList"].Select(x => (int)x["CaseType"]));
        }

        [Fact]
        public void ConfigCitiesAndTheLatestAppVersionNeedNoToken()
        {
            Assert.Equal("示例市综合行政执法局", (string)Api("Find_ConfigInfo", "")["data"]["Info"]["ComName"]);

            AreaDAL.Save(new Model.AreaInfo { Name = Unique("区") });
            // The list holds every m_area row, including the one just added, so the counts match.
            Assert.Equal(Convert.ToInt32(Cell("SELECT COUNT(*) FROM m_area")), ((JArray)Api("Find_CityData", "")["data"]["List"]).Count);

            string version = Unique("v");
            // VersionCode 7 and the unique name identify this row in the reply.
            UpgradeDAL.Save(new Model.UpgradeInfo { VersionName = version, VersionCode = 7, AppUrl = "/app.apk" });
            JObject upgrade = (JObject)Api("Update_Client", "")["data"];
            Assert.Equal(version, (string)upgrade["VersionName"]);
            Assert.Equal(7, (int)upgrade["VersionCode"]);
        }

        [Fact]
        public void TheHeadImageIsSavedWithItsThumbnails()
        {
            // A blank 400x300 JPEG made in memory and sent as base64.
            byte[] jpeg;
            using (Bitmap bmp = new Bitmap(400, 300))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Jpeg);
                jpeg = ms.ToArray();
            }
            string token = Login(2);
            string id = Cell("SELECT ID FROM m_admin WHERE Token=@p0", token).ToString();
            JObject reply = Api("Upload_HeadImg", token, "HeadImg", Convert.ToBase64String(jpeg));
            // The returned URL points at the 150-pixel file under the account's ID, followed by an
            // id query.
            Assert.StartsWith(Util.Common.Domain + "/upload/" + id + "/headimg_150.jpg?id=", (string)reply["data"]["HeadImg"]);
            // Each of the four files under upload/<account ID> must be exactly as wide as its
            // size.
            foreach (int size in new[] { 30, 50, 80, 150 })
            {
                using (Image img = Image.FromFile(Path.Combine(site.Root, "upload", id, "headimg_" + size + ".jpg")))
                {
                    Assert.Equal(size, img.Width);
                }
            }
        }

        [Fact]
        public void CaseListsPutWaitingCasesFirst()
        {
            string two = Login(2);
            int waiting = NewCase(Unique("待审"));
            int other = NewCase(Unique("办理"));
            // The waiting case's form sits at level 2, the role-2 caller's level, so it gets Dot
            // 1; the other case's form at level 4 gets Dot 0.
            Seed("m_case_laspb", waiting, "AuditNum", 2);
            Seed("m_case_laspb", other, "AuditNum", 4);

            JObject audit = (JObject)Api("Find_CaseAuditList", two, "PageSize", "200")["data"];
            JToken first = audit["List"].First(x => (int)x["ID"] == waiting);
            Assert.Equal(1, (int)first["Dot"]);
            Assert.Equal("系统管理", (string)first["DepartName"]);
            Assert.Equal(0, (int)audit["List"].First(x => (int)x["ID"] == other)["Dot"]);
            // Count covers every open, undeleted case (State 1 and DeleteType 0), not only those
            // with a Dot.
            Assert.Equal(Convert.ToInt32(Cell("SELECT COUNT(*) FROM m_case WHERE State=1 AND DeleteType=0")), (int)audit["Count"]);

            // Settling moves the other case to State 3: the open search drops it and the State 3
            // search finds it.
            CaseDAL.Settle(other, 0, DateTime.Today);
            JObject open = (JObject)Api("Find_CaseSearchList", two, "State", "1", "PageSize", "200")["data"];
            Assert.Contains(open["List"], x => (int)x["ID"] == waiting && (string)x["DepartName"] == "系统管理");
            Assert.DoesNotContain(open["List"], x => (int)x["ID"] == other);
            Assert.Contains(Api("Find_CaseSearchList", two, "State", "3", "PageSize", "200")["data"]["List"], x => (int)x["ID"] == other);
        }

        [Fact]
        public void TheSheetMenuShowsIconsAndReminders()
        {
            string two = Login(2);
            int caseID = NewCase(Unique("侧栏"));
            Seed("m_case_laspb", caseID, "AuditNum", 2);
            // The Latzs row has only a Back text and the annex row marks File_Fkpj; Case_Qzd gets
            // no row at all.
            Seed("m_case_latzs", caseID, "Back", "请补充");
            Seed("m_annex", caseID, "Method", "File_Fkpj", "Path", "/upload/a.jpg");

            JArray list = (JArray)Api("Find_SheetMenu", two, "ID", caseID.ToString())["data"]["List"];
            Func<string, JToken> item = m => list.Single(x => (string)x["Method"] == m);
            // Laspb at level 2 matches role 2, so it gets the success icon and a reminder. Latzs,
            // holding a Back text, gets the error icon, the annex marks File_Fkpj done, and Qzd
            // with no row has no icon.
            Assert.Equal("/static/success.png", (string)item("Case_Laspb")["Icon"]);
            Assert.Equal(1, (int)item("Case_Laspb")["IsRemind"]);
            Assert.Equal("/static/error.png", (string)item("Case_Latzs")["Icon"]);
            Assert.Equal("/static/success.png", (string)item("File_Fkpj")["Icon"]);
            Assert.Equal("", (string)item("Case_Qzd")["Icon"]);
            Assert.Equal(0, (int)item("Case_Qzd")["IsRemind"]);
            // Every visible menu item is listed, and Count is the number of reminders, 1 here.
            Assert.Equal(Convert.ToInt32(Cell("SELECT COUNT(*) FROM m_sheet_menu WHERE IsShow=1")), list.Count);
            Assert.Equal(1, (int)Api("Find_SheetMenu", two, "ID", caseID.ToString())["data"]["Count"]);

            // A role-4 account is not reminded of a form that waits at level 2.
            Assert.Equal(0, (int)Api("Find_SheetMenu", Login(4), "ID", caseID.ToString())["data"]["List"].Single(x => (string)x["Method"] == "Case_Laspb")["IsRemind"]);
        }

        [Fact]
        public void CaseInfoAndAnnexInfoGiveTheFormAndItsImages()
        {
            string token = Login(2);
            string name = Unique("表单");
            int caseID = NewCase(name);
            int formID = Seed("m_case_laspb", caseID, "AJJYQK", "案情", "AuditNum", 2);
            int annexID = Seed("m_annex", caseID, "Method", "Case_Laspb", "Path", "/upload/1.jpg,/upload/2.jpg");

            JObject data = (JObject)Api("Find_CaseInfo", token, "CaseID", caseID.ToString(), "Method", "Case_Laspb")["data"];
            Assert.Equal(name, (string)data["Info"]["RealName"]);
            Assert.Equal(formID, (int)data["Entity"]["ID"]);
            Assert.Equal("案情", (string)data["Entity"]["AJJYQK"]);
            // auto_str3 in the expanded context carries the case name.
            Assert.Contains(name, (string)data["Expand"]["Context"]["auto_str3"]);
            Assert.Equal(annexID, (int)data["AnnexID"]);
            // The comma-separated Path becomes ImgList, in its original order.
            Assert.Equal(new[] { "/upload/1.jpg", "/upload/2.jpg" }, data["ImgList"].Select(x => (string)x));
            // A form with no row yields an empty Entity object rather than null.
            Assert.Empty((JObject)Api("Find_CaseInfo", token, "CaseID", caseID.ToString(), "Method", "Case_Qzd")["data"]["Entity"]);

            JObject annex = (JObject)Api("Find_AnnexInfo", token, "CaseID", caseID.ToString(), "Method", "Case_Laspb")["data"];
            // In Find_AnnexInfo, Entity is the case row and Info the annex row with its image
            // list.
            Assert.Equal(caseID, (int)annex["Entity"]["ID"]);
            Assert.Equal(annexID, (int)annex["Info"]["ID"]);
            Assert.Equal(2, ((JArray)annex["Info"]["ImgList"]).Count);
        }

        /// <summary>
        /// The eight approval forms. The tests check case fields (NoteNum, LADate, Stage, State,
        /// JADate) for the first four only; the last four are checked only for their own level.
        /// </summary>
        private static readonly string[] Forms = { "Laspb", "Xzcfgzspb", "Xzcfjdspb", "Ajjaspb", "Ajysspb", "Cssbtzfhyjs", "Zybyfqspb", "Xxdjbczjspb" };

        [Fact]
        public void FinalApprovalsMoveTheCase()
        {
            string four = Login(4);
            int caseID = NewCase(Unique("审批"));
            foreach (string form in Forms)
            {
                // Every form starts at level 4, so the role-4 account's consent is the final step
                // and returns 2.
                Seed("m_case_" + form.ToLower(), caseID, "AuditNum", 4);
            }
            Func<Model.CaseInfo> row = () => CaseDAL.FindOneByID(caseID);

            // Final consent on Laspb sets NoteNum 1, takes LADate from XZJGSHYJ_Date and sets
            // Stage 1.
            Assert.Equal(2, (int)Submit("Laspb", four, caseID, "XZJGSHYJ_IsAgree", "同意", "XZJGSHYJ_Date", "2024-03-05")["data"]);
            Assert.Equal(1, row().NoteNum);
            Assert.Equal(new DateTime(2024, 3, 5), row().LADate);
            Assert.Equal(1, row().Stage);
            Assert.Equal("同意", CaseLaspbDAL.FindOneByCaseID(caseID).XZJGSHYJ_IsAgree);

            // Xzcfgzspb raises NoteNum to 2 and Stage to 3; Xzcfjdspb then raises NoteNum to 3.
            Submit("Xzcfgzspb", four, caseID, "XZJGSHYJ_IsAgree", "同意");
            Assert.Equal(2, row().NoteNum);
            Assert.Equal(3, row().Stage);
            Submit("Xzcfjdspb", four, caseID, "XZJGSHYJ_IsAgree", "同意");
            Assert.Equal(3, row().NoteNum);

            Assert.Equal(1, row().State);
            // Ajjaspb moves State from 1 to 2 and takes JADate from the sent date, but leaves
            // NoteNum at 3.
            Assert.Equal(2, (int)Submit("Ajjaspb", four, caseID, "XZJGSHYJ_IsAgree", "同意", "XZJGSHYJ_Date", "2024-06-01")["data"]);
            Assert.Equal(2, row().State);
            Assert.Equal(new DateTime(2024, 6, 1), row().JADate);
            Assert.Equal(3, row().NoteNum);

            foreach (string form in Forms.Skip(4))
            {
                JObject reply = Submit(form, four, caseID, "XZJGSHYJ_IsAgree", "同意");
                Assert.Equal(2, (int)reply["data"]);
            }
            foreach (string form in Forms)
            {
                // Each final consent leaves its form at AuditNum.Five and writes one "同意" record,
                // 8 in all.
                Assert.Equal(Util.AuditNum.Five, Level(form, caseID));
            }
            Assert.Equal(8L, Cell("SELECT COUNT(*) FROM m_audit_record WHERE CaseID=@p0 AND Content='同意'", caseID));
        }

        [Fact]
        public void EachLevelPassesTheFormOnOrSendsItBack()
        {
            string two = Login(2), three = Login(3), four = Login(4);
            int caseID = NewCase(Unique("逐级"));
            Seed("m_case_xzcfgzspb", caseID, "AuditNum", 2);
            Seed("m_case_laspb", caseID, "AuditNum", 2);

            // three levels: Two, Three, Four
            Assert.Equal(1, (int)Submit("Xzcfgzspb", two, caseID, "CBJGSHYJ_IsAgree", "同意", "CBJGSHYJ_Reason", "旧理由")["data"]);
            Assert.Equal(3, Level("Xzcfgzspb", caseID));
            Assert.Equal("", CaseXzcfgzspbDAL.FindOneByCaseID(caseID).CBJGSHYJ_Reason);
            Submit("Xzcfgzspb", three, caseID, "FZJGSHYJ_IsAgree", "不同意", "FZJGSHYJ_Reason", "依据不足");
            Assert.Equal(2, Level("Xzcfgzspb", caseID));
            Assert.Equal("依据不足", CaseXzcfgzspbDAL.FindOneByCaseID(caseID).FZJGSHYJ_Reason);
            Submit("Xzcfgzspb", two, caseID, "CBJGSHYJ_IsAgree", "同意");
            Submit("Xzcfgzspb", three, caseID, "FZJGSHYJ_IsAgree", "同意");
            Assert.Equal(4, Level("Xzcfgzspb", caseID));
            // A refusal at level 4 returns the form to 3 and replies 1; a refusal at level 2 drops
            // it to 1.
            Assert.Equal(1, (int)Submit("Xzcfgzspb", four, caseID, "XZJGSHYJ_IsAgree", "不同意")["data"]);
            Assert.Equal(3, Level("Xzcfgzspb", caseID));
            Submit("Xzcfgzspb", two, caseID, "CBJGSHYJ_IsAgree", "不同意");
            Assert.Equal(1, Level("Xzcfgzspb", caseID));

            // two levels: Two, Four (Three has no step)
            Submit("Laspb", two, caseID, "CBJGSHYJ_IsAgree", "同意");
            // Consent at level 2 goes straight to 4. A level-3 account cannot move the form, and a
            // refusal at 4 returns it to 2.
            Assert.Equal(4, Level("Laspb", caseID));
            Submit("Laspb", three, caseID, "FZJGSHYJ_IsAgree", "不同意");
            Assert.Equal(4, Level("Laspb", caseID));
            Submit("Laspb", four, caseID, "XZJGSHYJ_IsAgree", "不同意");
            Assert.Equal(2, Level("Laspb", caseID));
            Submit("Laspb", two, caseID, "CBJGSHYJ_IsAgree", "不同意", "CBJGSHYJ_Reason", "材料不全");
            Assert.Equal(1, Level("Laspb", caseID));
            Assert.Equal("材料不全", CaseLaspbDAL.FindOneByCaseID(caseID).CBJGSHYJ_Reason);
            // No final consent was given, so NoteNum stays 0.
            Assert.Equal(0, CaseDAL.FindOneByID(caseID).NoteNum);
            // Xzcfgzspb made 6 submissions and Laspb 4, yet only 9 records exist: the level-3
            // refusal on Laspb, which changed nothing, wrote no record.
            Assert.Equal(new[] { "同意", "不同意", "同意", "同意", "不同意", "不同意", "同意", "不同意", "不同意" },
                DbHelper.Table("SELECT Content FROM m_audit_record WHERE CaseID=@p0 ORDER BY ID", caseID).Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));
        }

        [Fact]
        public void ASubmissionWithoutItsFormFails()
        {
            int caseID = NewCase(Unique("无表"));
            // The case has no Laspb row, so the submission fails and no audit record is written.
            Assert.Equal("提交失败", (string)Submit("Laspb", Login(2), caseID, "CBJGSHYJ_IsAgree", "同意")["msg"]);
            Assert.Equal(0L, Cell("SELECT COUNT(*) FROM m_audit_record WHERE CaseID=@p0", caseID));
        }

        [Fact]
        public void ARegistrationApprovalIsSavedForACaseWithoutOne()
        {
            int caseID = NewCase(Unique("登记"));
            // Xxdjbczjspb differs: with no row yet, the final consent creates one and returns 2.
            Assert.Equal(2, (int)Submit("Xxdjbczjspb", Login(4), caseID, "XZJGSHYJ_IsAgree", "同意")["data"]);
            Assert.Equal("同意", CaseXxdjbczjspbDAL.FindOneByCaseID(caseID).XZJGSHYJ_IsAgree);
        }

        [Fact]
        public void SettleCancelAuditAndDeleteACase()
        {
            string four = Login(4);
            int caseID = NewCase(Unique("结案"));
            Seed("m_case_laspb", caseID, "AuditNum", 4);
            Submit("Laspb", four, caseID, "XZJGSHYJ_IsAgree", "同意");
            Assert.Equal(1, CaseDAL.FindOneByID(caseID).NoteNum);

            // The cancel resets NoteNum to 0 and Laspb to level 1, and records the old NoteNum
            // under Method 'Case'. A second cancel on the same state fails.
            Assert.True((bool)Api("Cancel_Audit", four, "ID", caseID.ToString())["State"]);
            Assert.Equal(0, CaseDAL.FindOneByID(caseID).NoteNum);
            Assert.Equal(1, Level("Laspb", caseID));
            Assert.Equal(1L, Cell("SELECT COUNT(*) FROM m_audit_record WHERE CaseID=@p0 AND Method='Case' AND Content='取消审核，NoteNum=1'", caseID));
            Assert.Equal("取消审核失败", (string)Api("Cancel_Audit", four, "ID", caseID.ToString())["msg"]);
            // With Laspb put back to level 2, a cancel succeeds again and returns the form to 1.
            DbHelper.Execute("UPDATE m_case_laspb SET AuditNum=2 WHERE CaseID=@p0", caseID);
            Assert.True((bool)Api("Cancel_Audit", four, "ID", caseID.ToString())["State"]);
            Assert.Equal(1, Level("Laspb", caseID));

            // Settling needs JADate; with it the case gets State 3 and that date.
            Assert.Equal("结案日期不能为空", (string)Api("Settle_Case", four, "CaseID", caseID.ToString())["msg"]);
            Assert.True((bool)Api("Settle_Case", four, "CaseID", caseID.ToString(), "JADate", "2024-08-08")["State"]);
            Model.CaseInfo settled = CaseDAL.FindOneByID(caseID);
            Assert.Equal(3, settled.State);
            Assert.Equal(new DateTime(2024, 8, 8), settled.JADate);

            // an account of a department that cannot see the case (执法一中队 sees only itself) is told it does not exist
            Assert.Equal("案件不存在", (string)Api("Delete_Case", Login(1, 3), "ID", caseID.ToString())["msg"]);
            Assert.Equal(0, CaseDAL.FindOneByID(caseID).DeleteType);
            Assert.True((bool)Api("Delete_Case", four, "ID", caseID.ToString())["State"]);
            Assert.Equal(1, CaseDAL.FindOneByID(caseID).DeleteType);
            // Delete sets DeleteType 1, and deleting the case a second time is refused.
            Assert.False((bool)Api("Delete_Case", four, "ID", caseID.ToString())["State"]);
        }

        [Fact]
        public void CaseDocumentsAreSavedListedShownAndDeleted()
        {
            string token = Login(1);
            int caseID = NewCase(Unique("文书"));
            // Each entry is a form suffix, a column of its table, and a value. The loop saves,
            // lists, edits, reads back and deletes one row per form.
            string[][] docs =
            {
                new[] { "Zfzfyj", "Back", "退回" },
                new[] { "Zdfzajjttljl", "Conclusion", "结论" },
                new[] { "Jcfkjds", "CuiGaoDocNum", "催告1号" },
                new[] { "Jcfkspb", "CBJGSHYJ_IsAgree", "同意" },
                new[] { "Xqccgzspb", "FZJGSHYJ_Reason", "理由" },
                new[] { "Fzshyjs", "SHYJ", "审核意见" },
            };
            foreach (string[] doc in docs)
            {
                string table = "m_case_" + doc[0].ToLower(), column = doc[1];
                Assert.True((bool)Api("Save_Case" + doc[0], token, "CaseID", caseID.ToString(), column, doc[2])["State"], doc[0]);
                // The new row's ID is read by CaseID, since the save reply is not used for it.
                int id = Convert.ToInt32(Cell("SELECT ID FROM [" + table + "] WHERE CaseID=@p0", caseID));
                Assert.Equal(doc[2], (string)Cell("SELECT [" + column + "] FROM [" + table + "] WHERE ID=@p0", id));

                JObject list = (JObject)Api("Find_Case" + doc[0], token, "PageSize", "1000")["data"];
                // Count matches the whole table, since no filter is sent.
                Assert.Equal(Convert.ToInt32(Cell("SELECT COUNT(*) FROM [" + table + "]")), (int)list["Count"]);
                Assert.Contains(list["List"], x => (int)x["ID"] == id);

                // A resave with ID updates the same row; the Info act reads the changed value
                // back.
                Assert.True((bool)Api("Save_Case" + doc[0], token, "ID", id.ToString(), "CaseID", caseID.ToString(), column, doc[2] + "2")["State"], doc[0]);
                Assert.Equal(doc[2] + "2", (string)Api("Find_Case" + doc[0] + "Info", token, "ID", id.ToString())["data"]["Info"][column]);

                Assert.True((bool)Api("Delete_Case" + doc[0], token, "ID", id.ToString())["State"], doc[0]);
                Assert.Equal(0L, Cell("SELECT COUNT(*) FROM [" + table + "] WHERE ID=@p0", id));
                // Deleting an ID that no longer exists is refused.
                Assert.Equal("删除失败", (string)Api("Delete_Case" + doc[0], token, "ID", id.ToString())["msg"]);
            }
        }
    }
}
