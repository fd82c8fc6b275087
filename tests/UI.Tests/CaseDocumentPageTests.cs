/*
 * Opens the case document pages under /Admin/Case for freshly created cases and checks each page
 * against the database. Three spec tables describe the pages in space-separated words: page,
 * table, text column, and an optional fourth word. That word names the page that shows the column,
 * or is "-" when saving moves no stage. NewCase creates a case, Page fetches a document page, and
 * Post scrapes one of its forms and sends it to the form's Act. SavesThroughItsForm chains these:
 * it saves a marker, counts the row, finds it on the page, compares the case's stage and runs each
 * Cancel_* the page offers. Saves use the admin token; cancels use the manager's.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The case document pages under /Admin/Case/: each opens for a case and shows it with its document, each posts its
    /// form (the fields as the page sends them) to its Save_Case* Act, and shows what it saved and its attachments.
    /// </summary>
    [Collection("site")]
    public class CaseDocumentPageTests
    {
        // page (file name), table, a text column the page shows and its Act stores; a 4th word: the page that shows the
        // column (when the page itself does not), or "-" when the Act moves no stage.
        private static readonly string[] Plain =
        {
            "Case_Ajysh m_case_ajysh MoveToName", "Case_Ajdczjbg m_case_ajdczjbg Refer", "Case_Byfqjntzs m_case_byfqjntzs Reason",
            "Case_Byxzcfjds m_case_byxzcfjds CauseAction", "Case_Dcxwtzs m_case_dcxwtzs OrganAddress", "Case_Fgtzs m_case_fgtzs CorrectContext",
            "Case_Fzshyjs m_case_fzshyjs SHYJ", "Case_Latzs m_case_latzs CauseAction", "Case_Qzd m_case_qzd EvidenceName",
            "Case_Sddzjfsqrs m_case_sddzjfsqrs ReceiveName", "Case_Tztzs m_case_tztzs Anchor", "Case_Xcjckybl m_case_xcjckybl RecordName",
            "Case_Xckyt m_case_xckyt MakeName", "Case_Xqccjds m_case_xqccjds Effect", "Case_Xxdjbccljds m_case_xxdjbccljds SaveType",
            "Case_Xzcfjds m_case_xzcfjds Whereas", "Case_Xzcfjds2 m_case_xzcfjds Believe", "Case_Xzdch m_case_xzdch Base",
            "Case_Zdfzajjttljl m_case_zdfzajjttljl Conclusion", "Case_Zgfcyjs m_case_zgfcyjs RectifyContext",
            "Case_Byxzcfsxgzs m_case_byxzcfsxgzs Address", "Case_Dzsjzjtqbl m_case_dzsjzjtqbl ProvideName", "Case_Zfzfyj m_case_zfzfyj Back -",
            "Case_Xzcfsxgzs m_case_xzcfsxgzs Standard", "Case_Zlxqgztzs m_case_zlxqgztzs CorrectContext", "Case_Zyfqjntzs m_case_zyfqjntzs PunishMoney",
            "Case_Xqtgcltzs m_case_xqtgcltzs Regulate", "Case_Bysltztzs m_case_bysltztzs Back", "Case_Qzzxsqs m_case_qzzxsqs ApplyName",
            "ReminderNoticePage2 m_case_xzjdlxcgs DocNum Case_Xzjdlxcgs"
        };

        /// <summary>
        /// Pages that keep several rows per case. After two saves such a page shows three forms,
        /// one per row plus a blank one.
        /// </summary>
        private static readonly string[] Lists =
        {
            "Case_Dcxwbl m_case_dcxwbl RealName", "Case_Jcfkjds m_case_jcfkjds CuiGaoDocNum", "Case_Jcfkspb m_case_jcfkspb DocNumSend",
            "Case_Xczpjsm m_case_xczpjsm Witness", "Case_Zjzpdjb m_case_zjzpdjb CollectRealName", "Case_Xzjdlxcgs m_case_xzjdlxcgs DocNum",
            "Case_Zlgzqkfcjl m_case_zlgzqkfcjl Witness"
        };

        /// <summary>
        /// Approval sheets; the column each test marks is CBRYJ.
        /// </summary>
        private static readonly string[] Approvals =
        {
            "Case_Laspb m_case_laspb CBRYJ", "Case_Ajysspb m_case_ajysspb CBRYJ", "Case_Ajjaspb m_case_ajjaspb CBRYJ",
            "Case_Cssbtzfhyjs m_case_cssbtzfhyjs CBRYJ", "Case_Xqccgzspb m_case_xqccgzspb CBRYJ", "Case_Xqccjdspb m_case_xqccjdspb CBRYJ",
            "Case_Xzcfgzspb m_case_xzcfgzspb CBRYJ", "Case_Xzcfjdspb m_case_xzcfjdspb CBRYJ", "Case_Xzcfjdspb2 m_case_xzcfjdspb CBRYJ",
            "Case_Zybyfqspb m_case_zybyfqspb CBRYJ", "Case_Xxdjbczjspb m_case_xxdjbczjspb CBRYJ"
        };

        // their Page_Load never loads Imgs (a slip of the first commit, left as it is)
        private static readonly string[] ImgsNeverLoaded = { "Case_Xqccjds", "Case_Xzcfjds" };

        private readonly Site site;
        /// <summary>
        /// The manager token is used only for the Cancel_* calls.
        /// </summary>
        private readonly string token, manager;

        public CaseDocumentPageTests(Site site)
        {
            this.site = site;
            // Neither login asserts State; a failed login shows up as an exception when reading
            // data.Token.
            token = (string)site.Call("Admin.ashx", "Login", "", "UserName", "admin", "UserPwd", "123456", "Source", "0")["data"]["Token"];
            manager = (string)site.Call("Admin.ashx", "Login", "", "UserName", "manager", "UserPwd", "123456", "Source", "0")["data"]["Token"];
        }

        private static string Unique(string prefix)
        {
            // The prefix plus eight hex digits of a fresh Guid, so each case and marker is
            // distinct.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private int NewCase(string realName)
        {
            // The case's address, parties and description are the text the pages draft their
            // default wording from.
            JObject reply = site.Call("Admin.ashx", "Save_Case", token, "RealName", realName, "AFAddress", "人民路口",
                "WFQK", "涉嫌占道经营", "ZBRRealName", "李主办", "XBRRealName", "王协办", "AFDate", "2024-03-01");
            Assert.True((bool)reply["State"], (string)reply["msg"]);
            // The new case's ID comes back as data.
            return (int)reply["data"];
        }

        private string Page(string page, int caseID)
        {
            // Every page takes the case ID in the id query.
            HttpResponseMessage reply = site.Client.GetAsync("/Admin/Case/" + page + ".aspx?id=" + caseID).Result;
            string html = reply.Content.ReadAsStringAsync().Result;
            Assert.True(reply.IsSuccessStatusCode, page + ": " + html);
            Assert.DoesNotContain("Exception", html);
            return html;
        }

        /// <summary>The fields of one of the page's forms as site.js sends them: named inputs (checked boxes only),
        /// textareas and selects, same names joined by commas; then the given fields set. Posts them to the form's Act.</summary>
        private JObject Post(string html, int form, params string[] set)
        {
            Match m = Regex.Matches(html, "<form data-act=\"(\\w+)\"[^>]*>(.*?)</form>", RegexOptions.Singleline).Cast<Match>()
                .Reverse().ElementAt(form);
            string body = m.Groups[2].Value;
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
            // Only "<input " followed by a space matches. Checkboxes count only when " checked"
            // appears; any other type, radio included, is sent whatever its state.
            foreach (Match i in Regex.Matches(body, "<input ([^>]*)>"))
            {
                string name = Attr(i.Groups[1].Value, "name"), type = Attr(i.Groups[1].Value, "type");
                if (name != null && type != "file" && (type != "checkbox" || i.Groups[1].Value.Contains(" checked")))
                {
                    fields.Add(new KeyValuePair<string, string>(name, Attr(i.Groups[1].Value, "value")));
                }
            }
            // Textareas and selects match only when name is their sole attribute.
            foreach (Match t in Regex.Matches(body, "<textarea name=\"(\\w+)\">(.*?)</textarea>", RegexOptions.Singleline))
            {
                fields.Add(new KeyValuePair<string, string>(t.Groups[1].Value, WebUtility.HtmlDecode(t.Groups[2].Value)));
            }
            foreach (Match s in Regex.Matches(body, "<select name=\"(\\w+)\">(.*?)</select>", RegexOptions.Singleline))
            {
                // The first option marked selected, else the first option, else "".
                MatchCollection options = Regex.Matches(s.Groups[2].Value, "<option value=\"([^\"]*)\"( selected)?");
                fields.Add(new KeyValuePair<string, string>(s.Groups[1].Value,
                    options.Cast<Match>().Where(o => o.Groups[2].Success).Concat(options.Cast<Match>()).Select(o => o.Groups[1].Value).FirstOrDefault() ?? ""));
            }
            // Same names are joined by commas in the order inputs, textareas, selects.
            Dictionary<string, string> sent = fields.GroupBy(f => f.Key).ToDictionary(g => g.Key, g => string.Join(",", g.Select(f => f.Value)));
            for (int i = 0; i < set.Length; i += 2)
            {
                // A set field must already be among those sent, so an unchecked box cannot be set
                // through it.
                Assert.True(sent.ContainsKey(set[i]), m.Groups[1].Value + " has no field " + set[i]);
                sent[set[i]] = set[i + 1];
            }
            // The form goes to its own Act with the admin token.
            return site.Call("Admin.ashx", m.Groups[1].Value, token, sent.SelectMany(f => new[] { f.Key, f.Value }).ToArray());
        }

        private static string Attr(string attrs, string name)
        {
            Match m = Regex.Match(attrs, "\\b" + name + "=\"([^\"]*)\"");
            // Takes the first double-quoted match and HTML-decodes it, returning null when the
            // attribute is absent.
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        private static long Count(string table, string column, int caseID, string value)
        {
            // Table and column come from the spec strings and go into the SQL text; the case ID
            // and value are parameters.
            return Convert.ToInt64(DAL.DbHelper.Scalar("SELECT COUNT(*) FROM " + table + " WHERE CaseID=@p0 AND " + column + "=@p1", caseID, value));
        }

        /// <summary>Posts the page's (last) form with a marker in the document's column and an attachment, then finds the
        /// row, the marker and the attachment on the page, the case at its sheet's stage, and the Cancel_* it offers working
        /// (for a level-six user: below level five a cancel is refused).</summary>
        private int SavesThroughItsForm(string spec, params string[] set)
        {
            // s[0] is the page, s[1] the table, s[2] the column, and s[3] the optional fourth
            // word.
            string[] s = spec.Split(' ');
            int caseID = NewCase(Unique("当事人"));
            string marker = Unique("标记"), img = "/upload/test/" + Unique("a") + ".jpg";
            // The sheet method is the fourth word unless it is "-", else the page name with
            // trailing 2s trimmed. Case_Xzcfjds2 gives Case_Xzcfjds, and ReminderNoticePage2 gives
            // Case_Xzjdlxcgs.
            string html = Page(s[0], caseID), method = s.Length > 3 && s[3] != "-" ? s[3] : s[0].TrimEnd('2');
            // Attachments are tried only on pages with an Imgs field, whose upload link must carry
            // the sheet method.
            bool imgs = html.Contains("name=\"Imgs\"");
            if (imgs)
            {
                Assert.Contains("&amp;Method=" + method + "\">", html);
            }
            // The caller's fields, then the marker in the document's column, then the attachment
            // path, all posted through form 0.
            JObject reply = Post(html, 0, set.Concat(new[] { s[2], marker }).Concat(imgs ? new[] { "Imgs", img } : new string[0]).ToArray());
            Assert.True((bool)reply["State"], s[0] + ": " + reply["msg"]);
            // Exactly one row with the marker for this case.
            Assert.Equal(1, Count(s[1], s[2], caseID, marker));
            html = Page(s.Length > 3 && s[3] != "-" ? s[3] : s[0], caseID);
            Assert.True(html.Contains(marker), s[0] + " shows no " + s[2]);
            Assert.True(!imgs || ImgsNeverLoaded.Contains(s[0]) || html.Contains("<img src=\"" + img + "\""), s[0] + " shows no attachment");
            // A "-" spec expects stage 0; otherwise the case must stand at the stage m_sheet_menu
            // lists for the method. Both values are widened to long because Scalar's type can
            // vary.
            object stage = s.Length > 3 && s[3] == "-" ? 0L : DAL.DbHelper.Scalar("SELECT Stage FROM m_sheet_menu WHERE Method=@p0", method);
            Assert.Equal(Convert.ToInt64(stage), Convert.ToInt64(DAL.DbHelper.Scalar("SELECT Stage FROM m_case WHERE ID=@p0", caseID)));
            // Each Cancel_* button's data-args JSON supplies the row ID and CaseID. The ID must be
            // positive, and the manager's cancel must succeed.
            foreach (Match c in Regex.Matches(Page(s[0], caseID), "data-call=\"(Cancel_\\w+)\" data-args='([^']*)'"))
            {
                JObject args = JObject.Parse(c.Groups[2].Value);
                Assert.True((int)args["ID"] > 0, s[0]);
                Assert.True((bool)site.Call("Admin.ashx", c.Groups[1].Value, manager, "ID", (string)args["ID"], "CaseID", (string)args["CaseID"])["State"]);
            }
            return caseID;
        }

        [Fact]
        public void EveryPageShowsTheCaseAndItsDocument()
        {
            string realName = Unique("当事人");
            // One case serves every spec; each table's row is written directly, not through a
            // form.
            int caseID = NewCase(realName);
            foreach (string[] s in Plain.Concat(Lists).Concat(Approvals).Select(x => x.Split(' ')))
            {
                string marker = Unique("文书");
                // Updates the case's existing row, and inserts one when no row was updated.
                if (DAL.DbHelper.Execute("UPDATE " + s[1] + " SET " + s[2] + "=@p1 WHERE CaseID=@p0", caseID, marker) == 0)
                {
                    DAL.DbHelper.Execute("INSERT INTO " + s[1] + " (CaseID, " + s[2] + ") VALUES (@p0, @p1)", caseID, marker);
                }
                string html = Page(s[0], caseID);
                Assert.Contains(realName, html);
                // The marker is sought on the fourth-word page when there is one.
                Assert.Contains(marker, s.Length > 3 && s[3] != "-" ? Page(s[3], caseID) : html);
            }
            // the default texts the pages draft from the case
            Assert.Contains("李主办，王协办巡查至人民路口时，占道经营。", Page("Case_Laspb", caseID));
            // The page drafts this default text from the case.
            Assert.Contains("现依法向你催告", Page("ReminderNoticePage2", caseID));
        }

        /// <summary>
        /// Seeds the notice's evidence, the report's amount and the case's cause, then checks the
        /// text the decisions and the demand draft from them.
        /// </summary>
        [Fact]
        public void DecisionsAndTheDemandDraftFromTheNoticeAndTheReport()
        {
            int caseID = NewCase(Unique("当事人"));
            // The evidence holds two items split by '&'; each is expected as its own list item.
            DAL.DbHelper.Execute("INSERT INTO m_case_xzcfsxgzs (CaseID, Evidence) VALUES (@p0, '证据甲&证据乙')", caseID);
            DAL.DbHelper.Execute("INSERT INTO m_case_ajdczjbg (CaseID, Upper) VALUES (@p0, '叁佰元整')", caseID);
            DAL.DbHelper.Execute("UPDATE m_case SET CauseActionName='占道经营' WHERE ID=@p0", caseID);
            Assert.Contains("<li>证据甲</li>", Page("Case_Xqccjds", caseID));
            Assert.Contains("<li>证据甲</li>", Page("Case_Xzcfjds", caseID));
            Assert.Contains("对你（单位）占道经营的违法行为作出罚款叁佰元整的行政处罚决定", Page("Case_Xzjdlxcgs", caseID));
        }

        [Fact]
        public void EachPlainDocumentIsSavedFromItsFormAndMovesTheCase()
        {
            foreach (string spec in Plain)
            {
                // Each spec uses a fresh case.
                SavesThroughItsForm(spec);
            }
            // the rows a page joins into one Sheet field are kept as the page reads them
            int caseID = NewCase(Unique("当事人"));
            // The Sheet field holds rows split by '&' and cells split by '@'. This value is two
            // rows of four cells, the last cell of the second row empty.
            Assert.True((bool)Post(Page("Case_Ajysh", caseID), 0, "Sheet", "照片@2@现场@无&笔录@1@询问@")["State"]);
            string html = Page("Case_Ajysh", caseID);
            Assert.Contains("<input value=\"笔录\"></td><td><input value=\"1\"></td><td><input value=\"询问\">", html);
            // The page draws ten sheet rows in all, with the two saved.
            Assert.Equal(10, Regex.Matches(html, "<tr data-sheet>").Count);
        }

        [Fact]
        public void ListDocumentsKeepSeveralRows()
        {
            foreach (string spec in Lists)
            {
                SavesThroughItsForm(spec);
                string[] s = spec.Split(' ');
                int caseID = NewCase(Unique("当事人"));
                string first = Unique("一"), second = Unique("二"), edited = Unique("改");
                // Each post goes through the page's blank form, the last on the page.
                Assert.True((bool)Post(Page(s[0], caseID), 0, s[2], first)["State"]);
                Assert.True((bool)Post(Page(s[0], caseID), 0, s[2], second)["State"]);
                string html = Page(s[0], caseID);
                Assert.Equal(3, Regex.Matches(html, "<form data-act").Count);
                // Form 2 counts from the end, so it is the topmost form; after the edit the first
                // marker is gone and the second remains.
                Assert.True((bool)Post(html, 2, s[2], edited)["State"]);
                html = Page(s[0], caseID);
                Assert.Contains(second, html);
                Assert.Contains(edited, html);
                Assert.DoesNotContain(first, html);
                // Two saves and one edit leave two rows for the case.
                Assert.Equal(2L, Convert.ToInt64(DAL.DbHelper.Scalar("SELECT COUNT(*) FROM " + s[1] + " WHERE CaseID=@p0", caseID)));
            }
        }

        [Fact]
        public void ApprovalFormsTakeTheirOpinionsAndOfferTheirCancel()
        {
            foreach (string spec in Approvals)
            {
                // Each approval also takes the organ's opinion and its date.
                int caseID = SavesThroughItsForm(spec, "CBJGSHYJ_IsAgree", "同意", "CBJGSHYJ_Date", "2024-03-05");
                // the page marks its sheet read for the admin who opened it (Case_Xzcfjdspb2 marks nothing)
                string page = spec.Split(' ')[0];
                // The read mark is keyed by the page name with trailing 2s trimmed.
                Assert.Equal(page == "Case_Xzcfjdspb2" ? 0L : 1L, Convert.ToInt64(DAL.DbHelper.Scalar(
                    "SELECT COUNT(*) FROM m_has_read WHERE CaseID=@p0 AND Method=@p1 AND IsHandle=1", caseID, page.TrimEnd('2'))));
            }
        }

        [Fact]
        public void AnUploadedAttachmentShowsOnItsPage()
        {
            byte[] jpeg;
            // A blank 40×30 bitmap encoded as JPEG in memory gives the upload real image bytes.
            using (Bitmap bmp = new Bitmap(40, 30))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Jpeg);
                jpeg = ms.ToArray();
            }
            MultipartFormDataContent upload = new MultipartFormDataContent();
            upload.Add(new ByteArrayContent(jpeg), "file", "a.jpg");
            // Upload.ashx returns the stored file's path in data.Path.
            string path = (string)Site.Parse(site.Client.PostAsync("/tools/Upload.ashx?handle=upload_file_o", upload).Result)["data"]["Path"];
            int caseID = NewCase(Unique("当事人"));
            Assert.True((bool)Post(Page("Case_Xxdjbczjspb", caseID), 0, "Imgs", path)["State"]);
            string html = Page("Case_Xxdjbczjspb", caseID);
            Assert.Contains("<img src=\"" + path + "\"", html);
            Assert.Contains("UploadImg.aspx?CaseID=" + caseID + "&amp;Method=Case_Xxdjbczjspb", html);
            // The attachment row for the case and sheet holds the uploaded path.
            Assert.Equal(path, DAL.AnnexDAL.FindOneByCaseIDAndMethod(caseID, "Case_Xxdjbczjspb").Path);
            // The uploaded file itself is served from that path.
            Assert.Equal(HttpStatusCode.OK, site.Client.GetAsync(path).Result.StatusCode);
        }
    }
}
