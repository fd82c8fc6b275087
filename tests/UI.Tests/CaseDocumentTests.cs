/*
 * Tests the Admin.ashx case-document acts against the shared running site and then checks the
 * database directly through DbHelper and the DAL classes. Act sends an act with a role's token and
 * alternating name/value fields, and Ok additionally asserts that State is true. Token logs in
 * once per role and caches the result, creating the admin account first for roles other than 1 and
 * 6. Each test builds its own case with NewCase, then posts saves, decisions, cancellations or
 * deletes. It then reads back rows, annex paths, audit records and read marks to check what the
 * handler stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL;
using Model;
using Newtonsoft.Json.Linq;
using Util;
using Xunit;

namespace UI.Tests
{
    /// <summary>tools/Admin.ashx: the case documents (Save_Case*), the approval chain, Cancel_*, Zfzfyj and annexes.</summary>
    [Collection("site")]
    public class CaseDocumentTests
    {
        /// <summary>
        /// Prepended to some upload paths in the requests; the assertions expect the stored paths
        /// without it, so the handler must strip this prefix before filing them.
        /// </summary>
        private const string Domain = "http://127.0.0.1:8080";
        /// <summary>
        /// Role ID to login token. xUnit builds a new instance for every test, so each test logs in
        /// again and, for the other roles, creates a fresh admin.
        /// </summary>
        private readonly Dictionary<int, string> tokens = new Dictionary<int, string>();
        private readonly Site site;

        public CaseDocumentTests(Site site)
        {
            this.site = site;
        }

        private JObject Act(string token, string act, params object[] fields)
        {
            // The fields alternate name, value, name, value. Convert.ToString lets ints and
            // strings be mixed in one call, so 5 becomes "5".
            return site.Call("Admin.ashx", act, token, fields.Select(x => Convert.ToString(x)).ToArray());
        }

        private JObject Ok(string token, string act, params object[] fields)
        {
            JObject reply = Act(token, act, fields);
            // The message carries the act and the whole reply, so a failure shows the handler's
            // msg.
            Assert.True((bool)reply["State"], act + ": " + reply);
            return reply;
        }

        private string Login(string user)
        {
            // Every test account shares this password, because Token creates the extra role
            // accounts with the same one.
            return (string)Ok("", "Login", "UserName", user, "UserPwd", "123456", "Source", "2")["data"]["Token"];
        }

        /// <summary>A token for an admin of the role: 1 is admin, 6 is manager, others are made once with Save_Admin.</summary>
        private string Token(int role)
        {
            // Creating an extra role calls Token(1) recursively, so the admin token is cached
            // before the new account is saved. A role is made only once per test instance.
            if (!tokens.ContainsKey(role))
            {
                // Six hex characters of a new GUID keep the generated user name unique across runs
                // against the same database.
                string user = role == 1 ? "admin" : role == 6 ? "manager" : "a9b_role" + role + "_" + Guid.NewGuid().ToString("N").Substring(0, 6);
                if (role != 1 && role != 6)
                {
                    Ok(Token(1), "Save_Admin", "UserName", user, "UserPwd", "123456", "RealName", "角色" + role, "RoleID", role, "DepartID", 2);
                }
                tokens[role] = Login(user);
            }
            return tokens[role];
        }

        private int NewCase()
        {
            // The reply's data is the new case's ID. A random party name keeps cases apart between
            // tests.
            return (int)Ok(Token(1), "Save_Case", "RealName", "当事人" + Guid.NewGuid().ToString("N").Substring(0, 8), "PersonType", 1,
                "CauseActionID", 1, "AFDate", "2024-02-01", "AFAddress", "人民路", "ZBRRealName", "张伟")["data"];
        }

        private static DataRow Row(string table, int id)
        {
            // Single throws unless exactly one row has the ID, so a missing or duplicated row
            // fails the test here.
            return DbHelper.Table("SELECT * FROM [" + table + "] WHERE ID=@p0", id).Rows.Cast<DataRow>().Single();
        }

        private static DataRow[] Rows(string method, int caseId)
        {
            // Method "Case_Ajysh" maps to table m_case_ajysh. Ordering by ID makes index 0 the
            // earliest saved row of the case.
            return DbHelper.Table("SELECT * FROM [m_" + method.ToLower() + "] WHERE CaseID=@p0 ORDER BY ID", caseId).Rows.Cast<DataRow>().ToArray();
        }

        private static int Count(string sql, params object[] ps)
        {
            return Convert.ToInt32(DbHelper.Scalar(sql, ps));
        }

        private static int Stage(string method)
        {
            // Reads the stage that m_sheet_menu assigns to a method; the tests expect saving that
            // form to move the case to this stage.
            return Count("SELECT Stage FROM m_sheet_menu WHERE Method=@p0", method);
        }

        private static string AnnexPath(int caseId, string method)
        {
            return AnnexDAL.FindOneByCaseIDAndMethod(caseId, method).Path;
        }

        [Fact]
        public void PlainDocumentsSetTheCaseAndFileTheirImages()
        {
            // each form's own save and stage are checked through its page (CaseDocumentPageTests); these carry the rules
            string[][] docs =
            {
                new[] { "Ajysh", "MoveToName" }, new[] { "Ajdczjbg", "Find" }, new[] { "Xzcfjds", "Penalty" },
                new[] { "Latzs", "CauseAction" }, new[] { "Xckyt", "PhotoContext" }
            };
            int caseId = NewCase();
            // Blanks the office name so the assertion after the loop shows that the document saves
            // fill it back in.
            DbHelper.Execute("UPDATE m_case SET OfficeRealName='' WHERE ID=@p0", caseId);
            foreach (string[] doc in docs)
            {
                // ID 0 makes a new row. Img carries the prefix, and Imgs mixes one prefixed path
                // with one plain path, so the filed annex shows both cases stripped to
                // "/upload/...".
                JObject reply = Ok(Token(1), "Save_Case" + doc[0], "ID", 0, "CaseID", caseId, doc[1], "值" + doc[0], "SaveDate", "2024-03-05",
                    "Grade", "一般", "Img", Domain + "/upload/k.jpg", "Imgs", Domain + "/upload/" + doc[0] + ".jpg,/upload/b.jpg");
                Assert.Equal(caseId, Convert.ToInt32(Row("m_case_" + doc[0].ToLower(), (int)reply["data"])["CaseID"]));
                Assert.Equal("/upload/" + doc[0] + ".jpg,/upload/b.jpg", AnnexPath(caseId, "Case_" + doc[0]));
            }
            // Of these forms, only the Xckyt row is checked for its single Img, which is stored
            // without the prefix.
            Assert.Equal("/upload/k.jpg", Rows("Case_Xckyt", caseId)[0]["Img"]);
            CaseInfo info = CaseDAL.FindOneByID(caseId);
            // After all five saves, the case carries SaveDate as LADate, the Grade sent, and State
            // 2.
            Assert.Equal(new DateTime(2024, 3, 5), info.LADate);
            Assert.Equal("一般", info.Grade);
            Assert.Equal(2, info.State);
            Assert.Equal("王明", info.OfficeRealName);

            // a second save with the ID edits the same row; without Imgs the filed images stay
            int id = Convert.ToInt32(Rows("Case_Ajysh", caseId)[0]["ID"]);
            // Saving with an existing ID returns that same ID and updates the row in place; Single
            // below proves that no second row was added.
            Assert.Equal(id, (int)Ok(Token(1), "Save_CaseAjysh", "ID", id, "CaseID", caseId, "MoveToName", "改")["data"]);
            Assert.Equal("改", Rows("Case_Ajysh", caseId).Single()["MoveToName"]);
            Assert.Equal("/upload/Ajysh.jpg,/upload/b.jpg", AnnexPath(caseId, "Case_Ajysh"));
            // An ID offset by 100000 is taken not to exist. Saving against it is expected to fail
            // with the handler's failure msg rather than insert.
            Assert.Equal("保存失败", (string)Act(Token(1), "Save_CaseAjysh", "ID", id + 100000, "CaseID", caseId)["msg"]);
        }

        [Fact]
        public void ListDocumentsKeepEveryRowOfTheCase()
        {
            string[][] docs =
            {
                new[] { "Xczpjsm", "PhotoContext" }, new[] { "Zjzpdjb", "Context" }, new[] { "Zlgzqkfcjl", "RecheckContext" },
                new[] { "Dcxwbl", "AskContext" }, new[] { "Jcfkjds", "CuiGaoDocNum" }, new[] { "Xzjdlxcgs", "Context" }
            };
            int caseId = NewCase();
            foreach (string[] doc in docs)
            {
                // No ID field at all also creates a new row; the reply's data is the new row's ID.
                int first = (int)Ok(Token(1), "Save_Case" + doc[0], "CaseID", caseId, doc[1], "一")["data"];
                Assert.Equal(first, (int)Ok(Token(1), "Save_Case" + doc[0], "ID", first, "CaseID", caseId, doc[1], "一改")["data"]);
                // A second row without an ID is added beside the first rather than replacing it.
                // Photo carries the prefix, which must be stripped.
                Ok(Token(1), "Save_Case" + doc[0], "CaseID", caseId, doc[1], "二", "Back", "重拍", "Photo", Domain + "/upload/p.jpg",
                    "Imgs", "/upload/" + doc[0] + ".jpg");
                DataRow[] rows = Rows("Case_" + doc[0], caseId);
                // In ID order, the edited first row comes before the second one.
                Assert.Equal(new[] { "一改", "二" }, rows.Select(x => (string)x[doc[1]]));
                Assert.Equal(Stage("Case_" + doc[0]), CaseDAL.FindOneByID(caseId).Stage);
                Assert.Equal("/upload/" + doc[0] + ".jpg", AnnexPath(caseId, "Case_" + doc[0]));
            }
            // the photo and recheck forms clear the site address and pass Back to every row of the case
            foreach (string method in new[] { "Case_Xczpjsm", "Case_Zlgzqkfcjl" })
            {
                // The Back sent only with the second save must appear on both rows, but only for
                // these two methods.
                Assert.Equal(new[] { "重拍", "重拍" }, Rows(method, caseId).Select(x => (string)x["Back"]));
                Assert.Equal("/upload/p.jpg", Rows(method, caseId)[1]["Photo"]);
            }
            Assert.Equal(2, CaseXczpjsmDAL.FindListByCaseID(caseId).Count);
            // the legal review opinion keeps its Back to itself
            Ok(Token(1), "Save_CaseFzshyjs", "CaseID", caseId, "Back", "退回");
            Assert.Equal(new[] { "重拍", "重拍" }, Rows("Case_Zlgzqkfcjl", caseId).Select(x => (string)x["Back"]));
        }

        /// <summary>Approval forms: act, the NoteNum its final approval sets (0: none), whether it replies 1/2 rather than its ID.</summary>
        private static readonly object[][] Approvals =
        {
            new object[] { "Laspb", 1, true }, new object[] { "Ajysspb", 0, true }, new object[] { "Ajjaspb", 4, true },
            new object[] { "Xzcfgzspb", 2, true }, new object[] { "Xqccgzspb", 2, true }, new object[] { "Xzcfjdspb", 3, true },
            new object[] { "Xqccjdspb", 3, true }, new object[] { "Zybyfqspb", 0, true }, new object[] { "Cssbtzfhyjs", 0, true },
            new object[] { "Xxdjbczjspb", 0, false }, new object[] { "Jcfkspb", 0, false }
        };

        private int AuditNumOf(string form, int id)
        {
            return Convert.ToInt32(Row("m_case_" + form.ToLower(), id)["AuditNum"]);
        }

        /// <summary>The handler (role 1) files the form; returns its row ID.</summary>
        private int Submit(string form, int caseId)
        {
            // CBRYJ is the opinion that starts the chain; without it the form stays at AuditNum 0,
            // as TheEvidenceFormWaitsForTheHandlersOpinion shows. Single fails if the case already
            // holds a row of this form.
            Ok(Token(1), "Save_Case" + form, "ID", 0, "CaseID", caseId, "CBRYJ", "拟同意", "CBRYJ_Date", "2024-04-01", "CauseFromID", 2,
                "Imgs", "/upload/" + form + ".jpg");
            return Convert.ToInt32(Rows("Case_" + form, caseId).Single()["ID"]);
        }

        private JObject Decide(int role, string form, int id, int caseId, params object[] opinions)
        {
            // The row ID, case and handler opinion always come first; the slot opinions for the
            // deciding level are appended after them.
            return Ok(Token(role), "Save_Case" + form, new object[] { "ID", id, "CaseID", caseId, "CBRYJ", "拟同意" }.Concat(opinions).ToArray());
        }

        private int Records(int caseId, string method, int adminId, string content)
        {
            return Count("SELECT COUNT(*) FROM m_audit_record WHERE CaseID=@p0 AND Method=@p1 AND AdminID=@p2 AND Content=@p3", caseId, method, adminId, content);
        }

        /// <summary>The m_has_read rows of an admin for the case's form, as their IsHandle values</summary>
        private static int[] Reads(int caseId, string method, int adminId)
        {
            return DbHelper.Table("SELECT IsHandle FROM m_has_read WHERE CaseID=@p0 AND Method=@p1 AND AdminID=@p2", caseId, method, adminId)
                .Rows.Cast<DataRow>().Select(x => Convert.ToInt32(x[0])).ToArray();
        }

        [Fact]
        public void ApprovalFormsGoFromTheHandlerThroughLevelFiveToTheFinalApproval()
        {
            foreach (object[] a in Approvals)
            {
                string form = (string)a[0];
                int caseId = NewCase();
                int id = Submit(form, caseId);
                // A handler's submission puts the form at level five.
                Assert.Equal(AuditNum.Five, AuditNumOf(form, id));
                // Only the filing form records the handler's opinion text in the audit record; the
                // other forms record an empty content.
                Assert.Equal(1, Records(caseId, "Case_" + form, 1, form == "Laspb" ? "拟同意" : ""));
                Assert.Equal(Stage("Case_" + form), CaseDAL.FindOneByID(caseId).Stage);
                Assert.Equal("/upload/" + form + ".jpg", AnnexPath(caseId, "Case_" + form));
                // CauseFromID 2, sent with every submission, reaches the case only through the
                // filing form.
                Assert.Equal(form == "Laspb" ? 2 : 0, CaseDAL.FindOneByID(caseId).CauseFromID);

                Decide(5, form, id, caseId, "FGLDSHYJ_IsAgree", "同意", "DWLDSHYJ_IsAgree", "同意", "FZJGSHYJ_IsAgree", "同意", "FZJGSHYJ_Date", "2024-04-02");
                Assert.Equal(AuditNum.Six, AuditNumOf(form, id));
                DataRow decided = Row("m_case_" + form.ToLower(), id);
                Assert.Equal(new[] { "同意", "同意" }, new[] { (string)decided["FGLDSHYJ_IsAgree"], (string)decided["DWLDSHYJ_IsAgree"] });

                JObject reply = Decide(6, form, id, caseId, "XZJGSHYJ_IsAgree", "同意", "XZJGSHYJ_Date", "2024-05-06");
                // For example, Laspb replies 2 on final agreement, while Jcfkspb replies its own
                // row ID.
                Assert.Equal((bool)a[2] ? 2 : id, (int)reply["data"]);
                Assert.Equal(AuditDAL<CaseLaspbInfo>.Closed, AuditNumOf(form, id));
                Assert.Equal("同意", Row("m_case_" + form.ToLower(), id)["XZJGSHYJ_IsAgree"]);
                // The checks take the role-6 login to be admin 2.
                Assert.Equal(1, Records(caseId, "Case_" + form, 2, "同意"));
                CaseInfo info = CaseDAL.FindOneByID(caseId);
                Assert.Equal((int)a[1], info.NoteNum);
                // Only the filing form sets LADate and only the closing form sets JADate, both
                // from XZJGSHYJ_Date; every other form leaves the default date.
                Assert.Equal(form == "Laspb" ? new DateTime(2024, 5, 6) : DateHelper.DefaultDate, info.LADate);
                Assert.Equal(form == "Ajjaspb" ? new DateTime(2024, 5, 6) : DateHelper.DefaultDate, info.JADate);
                // the decider has read it; the case's handler (admin 1) gets a reminder
                Assert.Equal(new[] { 1 }, Reads(caseId, "Case_" + form, 2));
                Assert.Equal(new[] { 0 }, Reads(caseId, "Case_" + form, 1));
            }
        }

        [Fact]
        public void ARefusalSendsTheFormBackAndTheCaseKeepsItsNoteNum()
        {
            int caseId = NewCase();
            // A single case holds one row of every form, so the NoteNum checks below see the
            // effect of all forms together.
            foreach (object[] a in Approvals)
            {
                string form = (string)a[0];
                int id = Submit(form, caseId);
                // Role 6 refuses straight from level five, without a level-five decision; the form
                // falls back to AuditNum One.
                JObject reply = Decide(6, form, id, caseId, "XZJGSHYJ_IsAgree", "不同意", "XZJGSHYJ_Date", "2024-05-06");
                Assert.Equal((bool)a[2] ? 1 : id, (int)reply["data"]);
                Assert.Equal(AuditNum.One, AuditNumOf(form, id));
                Assert.Equal(0, CaseDAL.FindOneByID(caseId).NoteNum);
                // a level-five refusal after an agreement in the same save wins, as the slots run in order
                Decide(5, form, id, caseId, "DWLDSHYJ_IsAgree", "同意", "FZJGSHYJ_IsAgree", "不同意");
                Assert.Equal(AuditNum.One, AuditNumOf(form, id));
            }

            // closing approval passed (4); approving the filing form again does not lower the case's NoteNum
            int ajja = Convert.ToInt32(Rows("Case_Ajjaspb", caseId).Single()["ID"]);
            Decide(6, "Ajjaspb", ajja, caseId, "XZJGSHYJ_IsAgree", "同意");
            int laspb = Convert.ToInt32(Rows("Case_Laspb", caseId).Single()["ID"]);
            Assert.Equal(2, (int)Decide(6, "Laspb", laspb, caseId, "XZJGSHYJ_IsAgree", "同意")["data"]);
            Assert.Equal(4, CaseDAL.FindOneByID(caseId).NoteNum);
            // refused, then approved: the handler still has one unread reminder for the form
            Assert.Equal(new[] { 0 }, Reads(caseId, "Case_Laspb", 1));

            // the command centre (role 8) sends back the form it annotates
            foreach (string form in new[] { "Laspb", "Ajysspb", "Ajjaspb" })
            {
                int id = Convert.ToInt32(Rows("Case_" + form, caseId).Single()["ID"]);
                // Forces the form to level six so that role 8's Back is checked on a form that is
                // in progress.
                DbHelper.Execute("UPDATE [m_case_" + form.ToLower() + "] SET AuditNum=6 WHERE ID=@p0", id);
                Decide(8, form, id, caseId, "Back", "信访件，退回");
                Assert.Equal(AuditNum.One, AuditNumOf(form, id));
            }
        }

        [Fact]
        public void CancelClearsTheLeadersOpinionsOnlyForLevelFiveAndUp()
        {
            string[] forms = { "Laspb", "Ajysspb", "Xzcfgzspb", "Xzcfjdspb", "Zybyfqspb", "Ajjaspb", "Xxdjbczjspb", "Jcfkspb" };
            foreach (string form in forms)
            {
                int caseId = NewCase();
                int id = Submit(form, caseId);
                // Role 6 fills every slot, including CBJGSHYJ, and closes the form, so the
                // cancellation below has approvals to clear.
                Decide(6, form, id, caseId, "CBJGSHYJ_IsAgree", "同意", "DWLDSHYJ_IsAgree", "同意", "FZJGSHYJ_IsAgree", "同意",
                    "XZJGSHYJ_IsAgree", "同意", "DWLDSHYJ_Date", "2024-05-01", "FZJGSHYJ_Date", "2024-05-02", "XZJGSHYJ_Date", "2024-05-03");
                int noteNum = CaseDAL.FindOneByID(caseId).NoteNum;
                string table = "m_case_" + form.ToLower();

                // below level five the cancellation is refused and the row keeps its approvals
                Assert.Equal("取消失败", (string)Act(Token(1), "Cancel_Case" + form, "ID", id, "CaseID", caseId)["msg"]);
                Assert.Equal(AuditDAL<CaseLaspbInfo>.Closed, AuditNumOf(form, id));
                Assert.Equal("同意", Row(table, id)["XZJGSHYJ_IsAgree"]);

                Ok(Token(5), "Cancel_Case" + form, "ID", id, "CaseID", caseId);
                DataRow row = Row(table, id);
                Assert.Equal(AuditNum.One, Convert.ToInt32(row["AuditNum"]));
                foreach (string slot in new[] { "DWLDSHYJ", "FZJGSHYJ", "XZJGSHYJ" })
                {
                    // Not every form has every leader slot, so only the columns that exist are
                    // checked as cleared.
                    if (row.Table.Columns.Contains(slot + "_IsAgree"))
                    {
                        Assert.Equal("", row[slot + "_IsAgree"]);
                        Assert.Equal(DateHelper.DefaultDate, Convert.ToDateTime(row[slot + "_Date"]));
                    }
                }
                // Cancelling keeps the handler's opinion and the CBJGSHYJ slot; only the slots
                // from level five up are reset.
                Assert.Equal("拟同意", row["CBRYJ"]);
                Assert.Equal("同意", row["CBJGSHYJ_IsAgree"]);
                Assert.Equal(noteNum, CaseDAL.FindOneByID(caseId).NoteNum);
                // Even role 6 gets the cancel failure for a row ID that does not exist.
                Assert.Equal("取消失败", (string)Act(Token(6), "Cancel_Case" + form, "ID", id + 100000, "CaseID", caseId)["msg"]);
            }
        }

        [Fact]
        public void TheEvidenceFormWaitsForTheHandlersOpinion()
        {
            int caseId = NewCase();
            // The save omits CBRYJ, so the form never enters the chain: AuditNum stays 0 and no
            // audit record is written.
            int id = (int)Ok(Token(1), "Save_CaseXxdjbczjspb", "ID", 0, "CaseID", caseId, "SaveAddress", "仓库")["data"];
            Assert.Equal(0, AuditNumOf("Xxdjbczjspb", id));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM m_audit_record WHERE CaseID=@p0", caseId));
        }

        [Fact]
        public void ZfzfyjRowsAreSavedListedAndDeleted()
        {
            int caseId = NewCase();
            int id = (int)Ok(Token(1), "Save_CaseZfzfyj", "CaseID", caseId)["data"];
            Assert.Equal(id, (int)Ok(Token(1), "Save_CaseZfzfyj", "ID", id, "CaseID", caseId, "Back", "证件过期")["data"]);
            Assert.Equal("证件过期", Row("m_case_zfzfyj", id)["Back"]);
            // A page size of 100000 returns every row on one page, so the reported Count must
            // equal the whole table's count.
            JObject list = Ok(Token(1), "Find_CaseZfzfyj", "PageSize", 100000);
            Assert.Equal(Count("SELECT COUNT(*) FROM m_case_zfzfyj"), (int)list["data"]["Count"]);
            Assert.Contains(list["data"]["List"], x => (int)x["ID"] == id && (int)x["CaseID"] == caseId);
            // This delete takes the field IDs; Delete_Annex below takes ID.
            Ok(Token(1), "Delete_CaseZfzfyj", "IDs", id);
            Assert.Empty(Rows("Case_Zfzfyj", caseId));
            // Deleting an ID that is already gone replies with the delete failure msg.
            Assert.Equal("删除失败", (string)Act(Token(1), "Delete_CaseZfzfyj", "IDs", id)["msg"]);
        }

        [Fact]
        public void AnnexesAreSavedListedAndDeleted()
        {
            int caseId = NewCase();
            // Path holds two prefixed images separated by a comma. The reply's ImgList splits them
            // and both are stored stripped.
            JObject saved = Ok(Token(1), "Save_Annex", "CaseID", caseId, "Method", "File_Fkpj", "Name", "票据", "Type", 1,
                "Path", Domain + "/upload/a.jpg," + Domain + "/upload/b.jpg");
            int id = (int)saved["data"]["ID"];
            Assert.Equal(new[] { "/upload/a.jpg", "/upload/b.jpg" }, saved["data"]["ImgList"].Select(x => (string)x));
            Assert.Equal("/upload/a.jpg,/upload/b.jpg", AnnexPath(caseId, "File_Fkpj"));
            // Saving with the ID replaces Path outright and adds the Back note.
            Ok(Token(1), "Save_Annex", "ID", id, "CaseID", caseId, "Method", "File_Fkpj", "Path", "/upload/c.jpg", "Back", "模糊");
            DataRow row = Row("m_annex", id);
            Assert.Equal("/upload/c.jpg", row["Path"]);
            Assert.Equal("模糊", row["Back"]);
            JObject list = Ok(Token(1), "Find_Annex", "PageSize", 100000);
            Assert.Equal(Count("SELECT COUNT(*) FROM m_annex"), (int)list["data"]["Count"]);
            Assert.Contains(list["data"]["List"], x => (int)x["ID"] == id && (string)x["Path"] == "/upload/c.jpg");
            Ok(Token(1), "Delete_Annex", "ID", id);
            Assert.Equal(0, Count("SELECT COUNT(*) FROM m_annex WHERE ID=@p0", id));
            Assert.Equal("删除失败", (string)Act(Token(1), "Delete_Annex", "ID", id)["msg"]);
        }
    }
}
