/*
 * Checks that the admin pages render the rows seeded for them and that their forms save what they
 * post. The constructor logs in as admin once per test, and a random tag marks this test's seeded
 * rows so assertions can pick them out of a shared database. Page fetches a URL through the site's
 * client and asserts that the page itself came back. Submit scrapes the page's form[data-act] into
 * the fields a browser would send, overrides some of them, and posts the result to Admin.ashx
 * under that act. The saved rows are then read back through the DAL classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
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
    /// The pages of issue 12 (cases, causes, guides, parking, simple procedure): each opens on seeded data and shows
    /// what its code loaded; each form, posted with the fields the page itself holds, saves its row.
    /// </summary>
    [Collection("site")]
    public class CasePageTests
    {
        private readonly Site site;
        private readonly string token;
        /// <summary>
        /// Six hex characters from a new GUID; xUnit makes a new instance per test, so each test's
        /// seeded names differ.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 6);

        public CasePageTests(Site site)
        {
            this.site = site;
            // The token is used only for site.Call posts; Page goes through site.Client instead.
            token = (string)site.Call("Admin.ashx", "Login", "", "UserName", "admin", "UserPwd", "123456", "Source", "0")["data"]["Token"];
        }

        /// <summary>Opens a page as the logged-in admin: a 200 on the page itself (not the login page), no error page.</summary>
        private string Page(string url)
        {
            // Result blocks on the async calls, because the tests are synchronous.
            HttpResponseMessage reply = site.Client.GetAsync(url).Result;
            string html = reply.Content.ReadAsStringAsync().Result;
            Assert.True(reply.StatusCode == HttpStatusCode.OK, url + "\n" + html);
            // If the request was redirected, for instance to the login page, the final request
            // path differs from the asked path without its query, and this assertion fails.
            Assert.Equal(url.Split('?')[0], reply.RequestMessage.RequestUri.AbsolutePath);
            return html;
        }

        private static string Attr(string attrs, string name)
        {
            // The lookbehind stops a match inside a longer attribute name. For example, in
            // data-name="x" name="y", Attr(..., "name") returns "y". A missing attribute gives
            // null, which differs from an empty value.
            Match m = Regex.Match(attrs, "(?<![-\\w])" + name + "=\"([^\"]*)\"");
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>
        /// The fields a page's form[data-act] sends as site.js gathers them (files and unchecked boxes left out, a
        /// select's selected or first option), with some set to new values (each must be a field of the form); posts
        /// them to the form's Act.
        /// </summary>
        private JObject Submit(string url, params string[] set)
        {
            // Only the first form carrying data-act is used. Group 1 is the act and group 2 the
            // body up to the nearest closing tag; Singleline lets the body span lines.
            Match form = Regex.Match(Page(url), "<form[^>]*data-act=\"([^\"]+)\"[^>]*>(.*?)</form>", RegexOptions.Singleline);
            Assert.True(form.Success, url);
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
            HashSet<string> names = new HashSet<string>();
            // Group 3 captures the inner text of a select or textarea up to its matching close tag
            // through the backreference; an input has none and leaves it empty.
            foreach (Match m in Regex.Matches(form.Groups[2].Value, "<(input|select|textarea)\\b([^>]*)>(?:(.*?)</\\1>)?", RegexOptions.Singleline))
            {
                string attrs = m.Groups[2].Value, name = Attr(attrs, "name"), type = Attr(attrs, "type");
                if (name == null || type == "file")
                {
                    continue;
                }
                // Names are recorded before the select and checkbox filters, so a field that is
                // left out can still be overridden through set.
                names.Add(name);
                // A textarea's value is its decoded inner text. Other controls take their value
                // attribute, or an empty string when it is absent.
                string value = m.Groups[1].Value == "textarea" ? HttpUtility.HtmlDecode(m.Groups[3].Value) : Attr(attrs, "value") ?? "";
                if (m.Groups[1].Value == "select")
                {
                    List<Match> options = Regex.Matches(m.Groups[3].Value, "<option([^>]*)>(.*?)</option>", RegexOptions.Singleline).Cast<Match>().ToList();
                    // The selected option is sent; failing that, the first option is sent. A
                    // select with no options sends nothing.
                    Match pick = options.FirstOrDefault(o => Regex.IsMatch(o.Groups[1].Value, "\\bselected\\b")) ?? options.FirstOrDefault();
                    if (pick == null)
                    {
                        continue;
                    }
                    value = Attr(pick.Groups[1].Value, "value") ?? HttpUtility.HtmlDecode(pick.Groups[2].Value);
                }
                // An unchecked checkbox or radio is left out, as a browser would do.
                if ((type == "checkbox" || type == "radio") && !attrs.Contains("checked"))
                {
                    continue;
                }
                fields.Add(new KeyValuePair<string, string>(name, value));
            }
            // set holds name/value pairs. Each override replaces every scraped entry of that name
            // and is appended at the end, and an unknown name fails the test.
            for (int i = 0; i < set.Length; i += 2)
            {
                Assert.True(names.Contains(set[i]), url + " has no field " + set[i]);
                fields.RemoveAll(f => f.Key == set[i]);
                fields.Add(new KeyValuePair<string, string>(set[i], set[i + 1]));
            }
            // The fields are flattened back into the alternating name/value form that site.Call
            // takes.
            return site.Call("Admin.ashx", form.Groups[1].Value, token, fields.SelectMany(f => new[] { f.Key, f.Value }).ToArray());
        }

        private static int Saved(JObject reply)
        {
            Assert.True((bool)reply["State"], reply.ToString());
            // Some acts reply with the ID as data and others with an object holding ID; both cases
            // yield the int.
            return reply["data"].Type == JTokenType.Object ? (int)reply["data"]["ID"] : (int)reply["data"];
        }

        [Fact]
        public void EveryPageOpensOnSeededDataWithWhatItsCodeLoaded()
        {
            // The rows are seeded straight through the DAL classes, so each page is checked only
            // against what it loads, without depending on other forms.
            int type = CauseTypeDAL.Save(new CauseTypeInfo { Name = "类型" + tag });
            int range = RangeDAL.Save(new RangeInfo { Name = "基准" + tag });
            int from = CauseFromDAL.Save(new CauseFromInfo { Name = "来源" + tag });
            int ca = CauseActionDAL.Save(new CauseActionInfo { Name = "案由" + tag, CauseTypeID = type, RangeID = range, Violated = "违反" + tag });
            int eca = EasyCauseActionDAL.Save(new EasyCauseActionInfo { Name = "简易案由" + tag, CauseTypeID = type, RangeID = range });
            int id = CaseDAL.Save(new CaseInfo { AdminID = 1, DepartID = 1, Num = "N" + tag, RealName = "当事人" + tag, CauseActionID = ca, CauseActionName = "案由" + tag, ZBRRealName = "张伟", State = 1 });
            AnnexDAL.Save(new AnnexInfo { CaseID = id, Method = "File_Fkpj", Type = 1, Path = "/upload/" + tag + ".jpg" });
            AnnexDAL.Save(new AnnexInfo { CaseID = id, Method = "File_Fkpj", Type = 2, Name = "录音" + tag, Path = "/upload/a.mp3" });
            // Three annexes of types 1 to 3 are filed under one method; the third one's ID is
            // needed to open its edit page.
            int video = AnnexDAL.Save(new AnnexInfo { CaseID = id, Method = "File_Fkpj", Type = 3, Name = "录像" + tag, Path = "/upload/v.mp4" });
            // Marks the filing form read by admin 1, so the case detail page shows it as read.
            HasReadDAL.HasRead(id, 1, "Case_Laspb");
            UserDAL.Save(new UserInfo { RealName = "持证" + tag, LawNum = "L" + tag, LawImg = "/upload/law" + tag + ".jpg" });
            int park = ParkDAL.Save(new ParkInfo { AdminID = 1, DepartID = 3, CarNum = "豫" + tag, Address = "路" + tag, Type = 2, Lat = 34.5m, Lng = 113.5m });
            int easy = EasyDAL.Save(new EasyInfo { AdminID = 1, DepartID = 3, RealName = "简易" + tag, EasyCauseActionID = eca, Type = 2, PunishType = 2, PunishMoney = 200, PayEwm = "/upload/ewm" + tag + ".png", EBill = "/upload/bill" + tag + ".png" });
            int guide = GuideDAL.Save(new GuideInfo { DepartID = 3, RealName = "指导" + tag });
            // c is the case pages' folder. f holds the query that every annex page of this case
            // shares.
            string c = "/Admin/Case/", f = "?CaseID=" + id + "&Method=File_Fkpj";

            // Each page URL maps to the substrings its HTML must contain. The collection
            // initializer adds keys one by one and throws on a repeated URL, so every key must
            // stay distinct.
            Dictionary<string, string[]> pages = new Dictionary<string, string[]>
            {
                { c + "CaseList.aspx", new[] { "案由" + tag, "执法一中队", "DataInfo.aspx?ID=" + id + "\"" } },
                { c + "CaseAdd.aspx", new[] { "真实姓名", "经营者", "data-lawnum=\"SZ00013\" selected" } },
                { c + "CaseAdd.aspx?id=" + id, new[] { "value=\"当事人" + tag + "\"", "selected>案由" + tag, "value=\"N" + tag + "\"" } },
                { c + "CaseDelete.aspx?ID=" + id, new[] { "当事人" + tag, "name=\"DeleteType\" value=\"1\"" } },
                { c + "DataInfo.aspx?ID=" + id, new[] { "当事人" + tag, "href=\"Case_Laspb.aspx?id=" + id + "\"", "已读", "罚款缴纳票据（有附件）" } },
                { c + "UploadImg.aspx" + f, new[] { "/upload/" + tag + ".jpg", "录音" + tag, "录像" + tag, "当事人" + tag } },
                { c + "UploadAudio.aspx" + f, new[] { "name=\"CaseID\" value=\"" + id + "\"", "value=\"File_Fkpj\"" } },
                { c + "UploadVideo.aspx" + f + "&ID=" + video, new[] { "录像" + tag, "name=\"ID\" value=\"" + video + "\"" } },
                { c + "VideoEwm.aspx?Path=/upload/v.mp4", new[] { "src=\"data:image/png;base64," } },
                { c + "VoiceEwm.aspx?Path=/upload/a.mp3", new[] { "src=\"data:image/png;base64," } },
                { c + "VideoPlayer.aspx?Path=/upload/v.mp4", new[] { "src=\"/upload/v.mp4\"" } },
                { c + "CaseAuditList.aspx", new[] { "案由" + tag, "<option>张伟</option>", "data-export=\"Export_AuditCase\"" } },
                { c + "CaseSearchList.aspx", new[] { "案由" + tag, "<option>张伟</option>" } },
                { c + "CaseStatisticsList.aspx", new[] { "来源" + tag, "类型" + tag, "案由" + tag } },
                { c + "CaseRemindList.aspx", new[] { "Find_CaseRemind" } },
                { c + "CaseDataList.aspx", new[] { "value=\"" + DateTime.Now.Year + "\"" } },
                { c + "EasyList.aspx", new[] { "案由" + tag } },
                { c + "CauseActionSelect.aspx?id=" + ca, new[] { "违反" + tag } },
                { c + "UpdateCauseAction.aspx?ID=" + id, new[] { "value=\"案由" + tag + "\"" } },
                { c + "Select_Xzzfz.aspx?CaseID=" + id + "&Method=Case_Zfzfyj", new[] { "/upload/law" + tag + ".jpg", "持证" + tag } },
                { "/Admin/CauseType/CauseTypeList.aspx", new[] { "Find_CauseType" } },
                { "/Admin/CauseType/CauseTypeAdd.aspx?id=" + type, new[] { "类型" + tag } },
                { "/Admin/CauseFrom/CauseFromList.aspx", new[] { "Find_CauseFrom" } },
                { "/Admin/CauseFrom/CauseFromAdd.aspx?id=" + from, new[] { "来源" + tag } },
                { "/Admin/Range/RangeList.aspx", new[] { "Find_Range" } },
                { "/Admin/Range/RangeAdd.aspx?id=" + range, new[] { "基准" + tag } },
                { "/Admin/CauseAction/CauseActionList.aspx", new[] { "类型" + tag } },
                { "/Admin/CauseAction/CauseActionAdd.aspx", new[] { "name=\"Num\" value=\"" + (CauseActionDAL.FindMaxNum() + 1) + "\"" } },
                { "/Admin/CauseAction/CauseActionAdd.aspx?id=" + ca, new[] { "value=\"案由" + tag + "\"", "selected>基准" + tag, "selected>类型" + tag } },
                { "/Admin/EasyCauseAction/EasyCauseActionList.aspx", new[] { "Find_EasyCauseAction" } },
                { "/Admin/EasyCauseAction/EasyCauseActionAdd.aspx?id=" + eca, new[] { "简易案由" + tag, "selected>基准" + tag, ">类型" + tag } },
                { "/Admin/Guide/GuideList.aspx", new[] { "Find_Guide" } },
                { "/Admin/Guide/GuideAdd.aspx?id=" + guide, new[] { "指导" + tag } },
                { "/Admin/Park/ParkList.aspx", new[] { "执法一中队", "<option>张伟</option>", "<b>" + ParkDAL.FindCount(1) + "</b>" } },
                { "/Admin/Park/ParkAdd.aspx?id=" + park, new[] { "豫" + tag } },
                { "/Admin/Park/ParkEdit.aspx?id=" + park, new[] { "豫" + tag } },
                { "/Admin/Park/Pay.aspx?id=" + park, new[] { "豫" + tag, "name=\"PayMoney\" value=\"20\"" } },
                { "/Admin/Park/ParkDetail.aspx?ID=" + park, new[] { "豫" + tag, "在路" + tag + "未按规定停放" } },
                { "/Admin/Park/Map.aspx", new[] { "Lat,Lng" } },
                { "/Admin/ChuFa/ParkAdd.aspx?id=" + park, new[] { "豫" + tag } },
                { "/Admin/Easy/EasyList.aspx?Type=1", new[] { "name=\"Type\" value=\"1\"", "执法一中队" } },
                { "/Admin/Easy/EasyList.aspx?Type=2", new[] { "name=\"Type\" value=\"2\"" } },
                { "/Admin/Easy/EasyList.aspx", new[] { "name=\"Type\" value=\"0\"" } },
                { "/Admin/Easy/EasyList.aspx?Type=", new[] { "name=\"Type\" value=\"0\"" } },
                { "/Admin/Easy/EasyAdd.aspx?id=" + easy, new[] { "简易" + tag, "selected>简易案由" + tag } },
                { "/Admin/Easy/EasyDetail.aspx?ID=" + easy, new[] { "简易" + tag, "罚款人民币：贰佰元整" } },
                { "/Admin/Easy/PayEwm.aspx?id=" + easy, new[] { "<img src=\"/upload/ewm" + tag + ".png\"/>" } },
                { "/Admin/Easy/EBill.aspx?id=" + easy, new[] { "<img src=\"/upload/bill" + tag + ".png\"/>" } },
            };
            // Page checks the status and the final path first. Each missing substring is then
            // reported together with the page that lacks it.
            foreach (KeyValuePair<string, string[]> p in pages)
            {
                string html = Page(p.Key);
                foreach (string expected in p.Value)
                {
                    Assert.True(html.Contains(expected), p.Key + " lacks " + expected);
                }
            }
        }

        [Fact]
        public void TheCaseFormsSaveTheCase()
        {
            // Only three fields are overridden; the reviewer names, law numbers and the rest come
            // from the page's own defaults.
            int id = Saved(Submit("/Admin/Case/CaseAdd.aspx", "RealName", "当事人" + tag, "AFDate", "2024-05-01 09:30", "Mobile", "13900000000"));
            CaseInfo info = CaseDAL.FindOneByID(id);
            Assert.Equal("当事人" + tag, info.RealName);
            Assert.Equal(new DateTime(2024, 5, 1, 9, 30, 0), info.AFDate);
            Assert.Equal("马超", info.XZJGRealName);
            // The reviewer chosen on the page arrives only through the selected option, so this
            // checks the default selection by its law number.
            Assert.Equal("SZ00013", info.XZJGLawNum);
            Assert.NotEqual("", info.FZJGRealName);

            // Posting the edit form returns the same ID; the number from the first save and the
            // name are kept, and only the mobile changes.
            Assert.Equal(id, Saved(Submit("/Admin/Case/CaseAdd.aspx?id=" + id, "Mobile", "13900000009")));
            CaseInfo edited = CaseDAL.FindOneByID(id);
            Assert.Equal(new[] { "当事人" + tag, info.Num, "13900000009" }, new[] { edited.RealName, edited.Num, edited.Mobile });

            Assert.True((bool)Submit("/Admin/Case/UpdateCauseAction.aspx?ID=" + id, "CauseActionName", "新案由" + tag)["State"]);
            Assert.Equal("新案由" + tag, CaseDAL.FindOneByID(id).CauseActionName);

            // The delete form is posted as it stands, with its preselected DeleteType.
            Assert.True((bool)Submit("/Admin/Case/CaseDelete.aspx?ID=" + id)["State"]);
            Assert.Equal(1, CaseDAL.FindOneByID(id).DeleteType);
        }

        [Fact]
        public void TheCaseFormTakesTheNextReviewerWhenFewerThanFour()
        {
            // A case naming a legal reviewer is saved first. The page's reviewer choice is then
            // checked against changes to the user roles.
            CaseDAL.Save(new CaseInfo { AdminID = 1, DepartID = 1, RealName = "当事人" + tag, FZJGRealName = "吴刚" });
            try
            {
                // With users 11 and 12 moved to role 1, the page preselects a different reviewer's
                // law number. With users 9 to 12 all moved, it shows the fallback text instead.
                DbHelper.Execute("UPDATE m_user SET RoleID=1 WHERE ID IN (11, 12)");
                Assert.Contains("data-lawnum=\"SZ00009\" selected", Page("/Admin/Case/CaseAdd.aspx"));
                DbHelper.Execute("UPDATE m_user SET RoleID=1 WHERE ID IN (9, 10)");
                Assert.Contains("法制审核", Page("/Admin/Case/CaseAdd.aspx"));
            }
            finally
            {
                // Restores all four users to role 5 even when an assertion fails, so later tests
                // see the seeded reviewers.
                DbHelper.Execute("UPDATE m_user SET RoleID=5 WHERE ID BETWEEN 9 AND 12");
            }
        }

        [Fact]
        public void TheAnnexFormsSaveTheCaseFiles()
        {
            int id = CaseDAL.Save(new CaseInfo { AdminID = 1, DepartID = 3, RealName = "附件" + tag, State = 1 });
            string f = "?CaseID=" + id + "&Method=File_Fkpj";
            Assert.True((bool)Submit("/Admin/Case/UploadImg.aspx" + f, "Imgs", "/upload/1.jpg", "BillNum", "B" + tag, "PayDate", "2024-06-01")["State"]);
            // The second image save replaces the path of the same annex; Single below proves that
            // no second image annex was added.
            Assert.True((bool)Submit("/Admin/Case/UploadImg.aspx" + f, "Imgs", "/upload/1.jpg,/upload/2.jpg")["State"]);
            List<AnnexInfo> imgs = AnnexDAL.FindListByCaseIDAndMethod(id, "File_Fkpj");
            Assert.Equal("/upload/1.jpg,/upload/2.jpg", Assert.Single(imgs).Path);
            // The bill number sent with the first save survives the second save.
            Assert.Equal("B" + tag, CaseDAL.FindOneByID(id).BillNum);

            int audio = Saved(Submit("/Admin/Case/UploadAudio.aspx" + f, "Path", "/upload/a.mp3", "Name", "录音" + tag));
            int video = Saved(Submit("/Admin/Case/UploadVideo.aspx" + f, "Path", "/upload/v.mp4", "Name", "录像" + tag));
            Assert.Equal(video, Saved(Submit("/Admin/Case/UploadVideo.aspx" + f + "&ID=" + video, "Name", "新录像" + tag)));
            // Types above 1 select the audio and video annexes. The renamed video must keep its ID
            // and show the new name.
            Assert.Equal(new[] { "2:录音" + tag, "3:新录像" + tag }, AnnexDAL.FindListByCaseIDAndMethod(id, "File_Fkpj").Where(a => a.Type > 1).Select(a => a.Type + ":" + a.Name));

            // The upload page must offer a delete button whose data-args carry the audio annex's
            // ID; the braces are escaped because they are regex metacharacters.
            string args = Regex.Match(Page("/Admin/Case/UploadImg.aspx" + f), "data-call=\"Delete_Annex\" data-args='\\{\"ID\":" + audio + "\\}'").Value;
            Assert.NotEqual("", args);
            Assert.True((bool)site.Call("Admin.ashx", "Delete_Annex", token, "ID", audio.ToString())["State"]);
            // A deleted annex comes back as an object with ID 0.
            Assert.Equal(0, AnnexDAL.FindOneByID(audio).ID);

            UserDAL.Save(new UserInfo { RealName = "持证" + tag, LawImg = "/upload/law" + tag + ".jpg" });
            Assert.True((bool)Submit("/Admin/Case/Select_Xzzfz.aspx?CaseID=" + id + "&Method=Case_Zfzfyj", "Imgs", "/upload/law" + tag + ".jpg")["State"]);
            Assert.Equal("/upload/law" + tag + ".jpg", AnnexDAL.FindOneByCaseIDAndMethod(id, "Case_Zfzfyj").Path);
        }

        [Fact]
        public void TheCauseFormsSaveTheirRows()
        {
            int type = Saved(Submit("/Admin/CauseType/CauseTypeAdd.aspx", "Name", "类型" + tag));
            Assert.Equal(type, Saved(Submit("/Admin/CauseType/CauseTypeAdd.aspx?id=" + type, "Name", "新类型" + tag)));
            Assert.Equal("新类型" + tag, CauseTypeDAL.FindOneByID(type).Name);
            Assert.Equal("来源" + tag, CauseFromDAL.FindOneByID(Saved(Submit("/Admin/CauseFrom/CauseFromAdd.aspx", "Name", "来源" + tag))).Name);
            int range = Saved(Submit("/Admin/Range/RangeAdd.aspx", "Name", "基准" + tag));
            Assert.Equal("基准" + tag, RangeDAL.FindOneByID(range).Name);

            CauseActionInfo ca = CauseActionDAL.FindOneByID(Saved(Submit("/Admin/CauseAction/CauseActionAdd.aspx",
                "Name", "案由" + tag, "CauseTypeID", type.ToString(), "RangeID", range.ToString(), "LegalBasis", "依据" + tag)));
            Assert.Equal(new object[] { "案由" + tag, type, range, "依据" + tag }, new object[] { ca.Name, ca.CauseTypeID, ca.RangeID, ca.LegalBasis });
            EasyCauseActionInfo eca = EasyCauseActionDAL.FindOneByID(Saved(Submit("/Admin/EasyCauseAction/EasyCauseActionAdd.aspx",
                "Name", "简易案由" + tag, "RangeID", range.ToString(), "Violated", "违反" + tag)));
            // CauseTypeID is not overridden here, so only the fields that were sent are asserted.
            Assert.Equal(new object[] { "简易案由" + tag, range, "违反" + tag }, new object[] { eca.Name, eca.RangeID, eca.Violated });
        }

        [Fact]
        public void TheGuideFormSavesTheGuide()
        {
            GuideInfo info = GuideDAL.FindOneByID(Saved(Submit("/Admin/Guide/GuideAdd.aspx", "RealName", "指导" + tag, "SignDate", "2024-07-01", "ZBRRealName", "张伟")));
            // AdminID 1 is the logged-in admin that the save records.
            Assert.Equal(new object[] { "指导" + tag, new DateTime(2024, 7, 1), "张伟", 1 }, new object[] { info.RealName, info.SignDate, info.ZBRRealName, info.AdminID });
        }

        [Fact]
        public void TheParkFormsSaveTheRecord()
        {
            int id = Saved(Submit("/Admin/Park/ParkAdd.aspx", "CarNum", "豫" + tag, "Address", "路" + tag, "Lat", "34.75"));
            ParkInfo info = ParkDAL.FindOneByID(id);
            // DepartID 1 is expected although the form never sets it through an override.
            Assert.Equal(new object[] { "豫" + tag, "路" + tag, 34.75m, 1 }, new object[] { info.CarNum, info.Address, info.Lat, info.DepartID });

            Assert.True((bool)Submit("/Admin/Park/ParkEdit.aspx?id=" + id, "RealName", "车主" + tag, "IDCard", "4101")["State"]);
            Assert.Equal("4101", ParkDAL.FindOneByID(id).IDCard);
            Assert.True((bool)Submit("/Admin/ChuFa/ParkAdd.aspx?id=" + id, "Mobile", "13900000003")["State"]);
            // Saving through the ChuFa page leaves the record at Type 2.
            Assert.Equal(2, ParkDAL.FindOneByID(id).Type);
            Assert.True((bool)Submit("/Admin/Park/Pay.aspx?id=" + id)["State"]);
            info = ParkDAL.FindOneByID(id);
            // Pay is posted with the page's default amount of 20; it sets State 1 and keeps the
            // owner name saved through ParkEdit.
            Assert.Equal(new object[] { 1, 20m, "车主" + tag }, new object[] { info.State, info.PayMoney, info.RealName });
        }

        [Fact]
        public void TheSimpleCaseFormsSaveTheRecord()
        {
            // The Type in the query string decides the record's Type, and the edit keeps it.
            int id = Saved(Submit("/Admin/Easy/EasyAdd.aspx?Type=2", "RealName", "简易" + tag, "PunishMoney", "50", "AFDate", "2024-05-02 10:00"));
            EasyInfo info = EasyDAL.FindOneByID(id);
            Assert.Equal(new object[] { "简易" + tag, 2, 50m, 1 }, new object[] { info.RealName, info.Type, info.PunishMoney, info.DepartID });
            Assert.Equal(id, Saved(Submit("/Admin/Easy/EasyAdd.aspx?id=" + id, "Mobile", "13900000004")));
            Assert.Equal(new object[] { "简易" + tag, 2, "13900000004" }, new object[] { EasyDAL.FindOneByID(id).RealName, EasyDAL.FindOneByID(id).Type, EasyDAL.FindOneByID(id).Mobile });

            // PayEwm is posted as a whole img tag, but only its src path is expected to be stored.
            Assert.True((bool)Submit("/Admin/Easy/PayEwm.aspx?id=" + id, "PayEwm", "<img src=\"/upload/ewm" + tag + ".png\"/>")["State"]);
            Assert.True((bool)Submit("/Admin/Easy/EBill.aspx?id=" + id, "EBill", "/upload/bill" + tag + ".png")["State"]);
            info = EasyDAL.FindOneByID(id);
            Assert.Equal(new[] { "/upload/ewm" + tag + ".png", "/upload/bill" + tag + ".png" }, new[] { info.PayEwm, info.EBill });
        }

        [Fact]
        public void TheExportButtonsAnswerWithTheSheet()
        {
            foreach (string page in new[] { "/Admin/Case/CaseAuditList.aspx", "/Admin/Case/CaseStatisticsList.aspx" })
            {
                // The act is read from the button's data-export, which must be followed by the #f
                // filter attribute.
                string act = Regex.Match(Page(page), "data-export=\"([^\"]+)\" data-filter=\"#f\"").Groups[1].Value;
                string ts = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
                // The export is posted directly rather than through site.Call, so the raw body and
                // content type can be read. The Sign is computed from the act and the Unix-seconds
                // timestamp, and DepartID 0 and State 0 are sent as the filter.
                HttpResponseMessage reply = site.Client.PostAsync("/tools/Admin.ashx", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "Act", act }, { "Timestamp", ts }, { "Sign", Site.Sign(act, ts) }, { "Token", token }, { "DepartID", "0" }, { "State", "0" }
                })).Result;
                Assert.Equal("application/vnd.ms-excel", reply.Content.Headers.ContentType.MediaType);
                // Besides the content type, the first four bytes of the body are compared, so an
                // error page sent with a spreadsheet header would still fail.
                Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, reply.Content.ReadAsByteArrayAsync().Result.Take(4));
            }
        }
    }
}
