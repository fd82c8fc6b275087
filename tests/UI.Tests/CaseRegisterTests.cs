/*
 * Drives the case register of tools/Admin.ashx through a running site that xUnit builds once for
 * the "site" collection and hands to every test class in it. Login and Call send signed actions,
 * and Ok turns a failed reply into a test failure. Post covers the replies that are not JSON, such
 * as .xls exports. Row and Case read stored state straight from the database, and NewAdmin writes
 * a department and an admin directly through the DAL so a test has numbering of its own.
 * WithNumType switches the shared numbering mode and always puts it back. The database is shared,
 * so tests tag their names and compare against counts taken while they run instead of fixed
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using DAL;
using Model;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace UI.Tests
{
    /// <summary>tools/Admin.ashx: the case register, its numbering, queues and exports, through the site.</summary>
    [Collection("site")]
    public partial class CaseRegisterTests
    {
        /// <summary>
        /// xUnit gives the same Site to every test in the "site" collection and does not run those
        /// tests in parallel, so the database and config changes made here are seen in order.
        /// </summary>
        private readonly Site site;

        public CaseRegisterTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Logs in with an empty token, the shared password 123456 and Source 2, and returns
        /// data.Token. Any user name passed here must have that password.
        /// </summary>
        private string Login(string user) => (string)site.Call("Admin.ashx", "Login", "", "UserName", user, "UserPwd", "123456", "Source", "2")["data"]["Token"];

        private JObject Call(string token, string act, params string[] fields) => site.Call("Admin.ashx", act, token, fields);

        private static JObject Ok(JObject reply)
        {
            // The whole reply is the failure message, so a failed test shows the server's msg.
            Assert.True((bool)reply["State"], reply.ToString());
            return reply;
        }

        /// <summary>A signed post whose reply is not JSON (exports, bare "True"/"False").</summary>
        private HttpResponseMessage Post(string token, string act, params string[] fields)
        {
            // Each post gets a timestamp in Unix seconds, and the signature is computed from the
            // action and that timestamp.
            string ts = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            string[] all = new[] { "Act", act, "Timestamp", ts, "Sign", Site.Sign(act, ts), "Token", token }.Concat(fields).ToArray();
            // The fields are read two at a time as key and value. Integer division drops a
            // trailing unpaired item.
            var form = Enumerable.Range(0, all.Length / 2).Select(i => new KeyValuePair<string, string>(all[2 * i], all[2 * i + 1]));
            // Blocks on the task, so the response is complete when this returns.
            return site.Client.PostAsync("/tools/Admin.ashx", new FormUrlEncodedContent(form)).Result;
        }

        /// <summary>
        /// Eight hex characters of a new GUID, short enough to append to names and plate numbers.
        /// </summary>
        private static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The two-digit year from the local clock, used to build the expected numbering prefix.
        /// </summary>
        private static string Yy => DateTime.Now.ToString("yy");

        private static DataRow Row(string table, int id)
        {
            // The table name is set into the SQL in brackets, and the ID goes in as parameter @p0.
            DataTable dt = DbHelper.Table("SELECT * FROM [" + table + "] WHERE ID=@p0", id);
            // Null means no row, and tests use that to show a hard delete.
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        private static CaseInfo Case(int id) => CaseDAL.FindOneByID(id);

        /// <summary>
        /// Returns the ID of the case created or updated.
        /// </summary>
        private int SaveCase(string token, params string[] fields) => (int)Ok(Call(token, "Save_Case", fields))["data"];

        /// <summary>A department of its own (Num departNum, CaseFirstNum 5) with an admin of that role in it; returns the token.</summary>
        private static string NewAdmin(string departNum, out int departID, int role = 1)
        {
            // The full GUID makes the user name unique and is also stored as the admin's Token.
            // The caller can use it at once without logging in.
            string tag = Guid.NewGuid().ToString("N");
            // DocNum 测综执 and CaseFirstNum 5 are what tests expect on this department's guides and
            // first case number.
            departID = DepartDAL.Save(new DepartInfo { Num = departNum, Name = "部门" + tag.Substring(0, 6), DocNum = "测综执", CaseFirstNum = "5" });
            AdminDAL.Save(new AdminInfo { UserName = "u" + tag, RealName = "办案" + tag.Substring(0, 4), DepartID = departID, RoleID = role, Token = tag, CreateDate = DateTime.Now });
            return tag;
        }

        /// <summary>Runs with m_config's NumType set, then puts the old value back.</summary>
        private static void WithNumType(int numType, Action action)
        {
            object old = DbHelper.Scalar("SELECT NumType FROM m_config WHERE ID=1");
            DbHelper.Execute("UPDATE m_config SET NumType=@p0 WHERE ID=1", numType);
            try
            {
                action();
            }
            finally
            {
                DbHelper.Execute("UPDATE m_config SET NumType=@p0 WHERE ID=1", old);
            }
        }

        [Fact]
        public void ACaseIsSavedListedEditedAndDeleted()
        {
            string token = Login("admin");
            string name = "当事人" + Tag();
            // The cause action is made through the DAL, and the case copies its name into
            // CauseActionName.
            int causeAction = CauseActionDAL.Save(new CauseActionInfo { Name = "案由" + name });
            int id = SaveCase(token, "CauseActionID", causeAction.ToString(), "PersonType", "1", "RealName", name, "ZBRRealName", "张伟", "AFDate", "2024-05-06 08:00", "LADate", "2024-05-07");
            CaseInfo c = Case(id);
            // The server fills in State 1, department and admin 1 from the token, and the DocNum
            // and OfficeRealName; none of these is sent. AFDate keeps its time and LADate is a
            // plain date.
            Assert.Equal(new object[] { 1, 1, 1, "示综执", "王明", "案由" + name, new DateTime(2024, 5, 6, 8, 0, 0), new DateTime(2024, 5, 7) },
                new object[] { c.State, c.DepartID, c.AdminID, c.DocNum, c.OfficeRealName, c.CauseActionName, c.AFDate, c.LADate });

            JObject list = Ok(Call(token, "Find_Case", "IDs", id.ToString()));
            Assert.Equal(1, (int)list["data"]["Count"]);
            Assert.Equal(new[] { name, "系统管理", c.Num }, new[] { (string)list["data"]["List"][0]["RealName"], (string)list["data"]["List"][0]["DepartName"], (string)list["data"]["List"][0]["Num"] });

            // The edit sends the case's current Num back, and saving a case with its own number is
            // allowed.
            Assert.Equal(id, (int)Ok(Call(token, "Save_Case", "ID", id.ToString(), "Num", c.Num, "RealName", name + "改", "CauseActionID", causeAction.ToString(), "LADate", "2024-05-08"))["data"]);
            // An admin of another department cannot change this case's cause action.
            Assert.False((bool)Call(NewAdmin("79", out _), "Update_CauseAction", "ID", id.ToString(), "CauseActionName", "别处改的案由")["State"]);
            Ok(Call(token, "Update_CauseAction", "ID", id.ToString(), "CauseActionName", "改过的案由"));
            c = Case(id);
            Assert.Equal(new object[] { name + "改", "改过的案由", new DateTime(2024, 5, 8) }, new object[] { c.RealName, c.CauseActionName, c.LADate });

            Ok(Call(token, "Delete_Case", "IDs", id.ToString()));
            // Deleting a case is soft: DeleteType becomes 1, Find_Case no longer counts it and a
            // second delete fails.
            Assert.Equal(1, Case(id).DeleteType);
            Assert.Equal(0, (int)Call(token, "Find_Case", "IDs", id.ToString())["data"]["Count"]);
            Assert.False((bool)Call(token, "Delete_Case", "IDs", id.ToString())["State"]);
        }

        [Fact]
        public void AnUploadedFileRecordsPaymentNoticeAndDecisionOnTheCase()
        {
            string token = Login("admin");
            int id = SaveCase(token, "RealName", "上传" + Tag());
            // Host-qualified and relative paths are both kept, with the host stripped, in one
            // comma list. The File_Fkpj upload also stores BillNum and PayDate on the case, and
            // the reply's data is "1".
            JObject reply = Ok(Call(token, "Upload_Img", "CaseID", id.ToString(), "Method", "File_Fkpj", "Imgs", "http://127.0.0.1:8080/upload/a.jpg,/upload/b.jpg", "BillNum", "PJ001", "PayDate", "2024-06-01"));
            Assert.Equal("1", (string)reply["data"]);
            Ok(Call(token, "Upload_Img", "CaseID", id.ToString(), "Method", "File_Xzcfsxgzs_Send", "SendDate", "2024-06-02"));
            Ok(Call(token, "Upload_Img", "CaseID", id.ToString(), "Method", "File_Xzcfjds_Send", "SendDate", "2024-06-03"));

            CaseInfo c = Case(id);
            // The two send uploads fill InformDate and PunishDate, and by the end of the three
            // uploads the case is at State 2.
            Assert.Equal(new object[] { "PJ001", new DateTime(2024, 6, 1), new DateTime(2024, 6, 2), new DateTime(2024, 6, 3), 2 },
                new object[] { c.BillNum, c.PayDate, c.InformDate, c.PunishDate, c.State });
            DataTable annex = DbHelper.Table("SELECT Method, Path FROM m_annex WHERE CaseID=@p0 ORDER BY ID", id);
            // Each upload adds one m_annex row, and ordering by ID gives the calls in order.
            Assert.Equal(new[] { "File_Fkpj", "File_Xzcfsxgzs_Send", "File_Xzcfjds_Send" }, annex.Rows.Cast<DataRow>().Select(r => (string)r["Method"]));
            Assert.Equal("/upload/a.jpg,/upload/b.jpg", annex.Rows[0]["Path"]);
        }

        [Fact]
        public void SettleAndCancelSettleMoveTheStateAndAnEditDoesNotReopen()
        {
            string token = Login("admin");
            int id = SaveCase(token, "RealName", "结案" + Tag());
            Ok(Call(token, "Settle_Case", "ID", id.ToString()));
            CaseInfo c = Case(id);
            // Settling sets State 3 and stamps JADate with the current time, which is checked to
            // within five minutes.
            Assert.Equal(3, c.State);
            Assert.True((DateTime.Now - c.JADate).TotalMinutes < 5);

            Ok(Call(token, "Save_Case", "ID", id.ToString(), "Num", c.Num, "RealName", "结案后修改"));
            // Editing a settled case leaves its State at 3.
            Assert.Equal(3, Case(id).State);

            Assert.Equal("操作成功", (string)Ok(Call(token, "CancelSettle_Case", "ID", id.ToString()))["msg"]);
            // Cancelling moves the case back to State 2 but keeps JADate.
            Assert.Equal(new object[] { 2, c.JADate }, new object[] { Case(id).State, Case(id).JADate });
            // The case is no longer at State 3, so a second cancel fails.
            Assert.Equal("操作失败", (string)Call(token, "CancelSettle_Case", "ID", id.ToString())["msg"]);
        }

        [Fact]
        public void CancelAuditStepsBackTheLastApprovalWhateverTheCallersLevel()
        {
            // A level-Five admin on a case that passed its first approval (NoteNum 1)
            string five = NewAdmin("61", out _, 5);
            // The case belongs to the seeded admin's department, not to the level-Five admin's.
            int passed = SaveCase(Login("admin"), "RealName", "取消审核" + Tag());
            CaseDAL.UpdateNoteNum(passed, 1);
            // AuditNum 6 stands for an approval further along. Cancel_Audit puts it back to 1 and
            // NoteNum back to 0.
            int laspb = DbHelper.Insert("INSERT INTO m_case_laspb (CaseID, AuditNum) VALUES (@p0, 6)", passed);
            JObject reply = Call(five, "Cancel_Audit", "ID", passed.ToString());
            Assert.Equal("取消审核成功", (string)reply["msg"]);
            Assert.Equal(0, Case(passed).NoteNum);
            Assert.Equal(1L, Row("m_case_laspb", laspb)["AuditNum"]);
            DataRow record = DbHelper.Table("SELECT * FROM m_audit_record WHERE CaseID=@p0", passed).Rows[0];
            // The audit record stores Method Case and the NoteNum the case had before the cancel.
            Assert.Equal(new object[] { "Case", "取消审核，NoteNum=1" }, new object[] { record["Method"], record["Content"] });

            // A level-One admin on a case whose filing approval is still under way (NoteNum 0)
            string token = Login("admin");
            int pending = SaveCase(token, "RealName", "取消审核" + Tag());
            laspb = DbHelper.Insert("INSERT INTO m_case_laspb (CaseID, AuditNum) VALUES (@p0, 4)", pending);
            Assert.Equal("取消审核成功", (string)Call(token, "Cancel_Audit", "ID", pending.ToString())["msg"]);
            // AuditNum 4 is also reset to 1, and the record notes NoteNum=0.
            Assert.Equal(1L, Row("m_case_laspb", laspb)["AuditNum"]);
            Assert.Equal("取消审核，NoteNum=0", DbHelper.Scalar("SELECT Content FROM m_audit_record WHERE CaseID=@p0 AND AdminID=1", pending));
            // Once AuditNum is back at 1, a repeat cancel reports failure.
            Assert.Equal("取消审核失败", (string)Call(token, "Cancel_Audit", "ID", pending.ToString())["msg"]);
        }

        [Fact]
        public void PerDepartmentNumbersStartFromTheDepartmentsFirstNumberAndReuseDeletedOnes()
        {
            // Both modes number per department starting from CaseFirstNum 5. Mode 1 puts the
            // two-digit year and department Num in front, so 2025 gives 25770005; mode 4 gives a
            // bare 0005.
            foreach (int mode in new[] { 1, 4 })
            {
                WithNumType(mode, () =>
                {
                    string token = NewAdmin("77", out int depart);
                    string prefix = mode == 1 ? Yy + "77" : "";
                    int first = SaveCase(token, "RealName", "编号" + mode);
                    int second = SaveCase(token, "RealName", "编号" + mode);
                    Assert.Equal(new[] { prefix + "0005", prefix + "0006" }, new[] { Case(first).Num, Case(second).Num });

                    Ok(Call(token, "Delete_Case", "IDs", first.ToString()));
                    // Moves the deleted case's OrderDate to 2 January of this year, so the case
                    // that reuses its number can be seen to take that date.
                    DbHelper.Execute("UPDATE m_case SET OrderDate='" + DateTime.Now.Year + "-01-02 03:04:05' WHERE ID=@p0", first);
                    CaseInfo reused = Case(SaveCase(token, "RealName", "编号" + mode));
                    // The next case reuses 0005 and carries the deleted case's OrderDate instead
                    // of the current time.
                    Assert.Equal(new object[] { prefix + "0005", new DateTime(DateTime.Now.Year, 1, 2, 3, 4, 5) }, new object[] { reused.Num, reused.OrderDate });
                    // With 0005 taken again and 0006 still live, numbering goes on to 0007.
                    Assert.Equal(prefix + "0007", Case(SaveCase(token, "RealName", "编号" + mode)).Num);
                });
            }
            WithNumType(1, () =>
            {
                string token = NewAdmin("A7", out _);
                // Mode 1 needs a numeric department Num, so "A7" is refused.
                Assert.Equal("部门编号不能是字符", (string)Call(token, "Save_Case", "RealName", "编号")["msg"]);
            });
        }

        [Fact]
        public void GlobalNumbersFollowTheLargestAndReuseDeletedOnes()
        {
            string token = Login("admin");
            WithNumType(3, () =>
            {
                // Numbers other tests left free are taken first, and this year has a case
                object free = DbHelper.Scalar("SELECT COUNT(DISTINCT Num) FROM m_case c WHERE DeleteType<>0 AND Num<>'' AND NOT EXISTS (SELECT 1 FROM m_case l WHERE l.DeleteType=0 AND l.Num=c.Num)");
                // Runs free + 1 times; with 3 free numbers it saves 4 cases.
                for (long i = 0; i <= (long)free; i++)
                {
                    SaveCase(token, "RealName", "占号");
                }
                // A live case of last year with the largest number counts for NumType 3, not for 2
                long max = (long)DbHelper.Scalar("SELECT MAX(CAST(Num AS INTEGER)) FROM m_case");
                long yearMax = (long)DbHelper.Scalar("SELECT MAX(CAST(Num AS INTEGER)) FROM m_case WHERE substr(OrderDate,1,4)=@p0", DateTime.Now.Year.ToString());
                // The inserted case is dated a year back and has the largest number, max + 100.
                DbHelper.Execute("INSERT INTO m_case (Num, DepartID, State, OrderDate) VALUES (@p0, 99, 1, @p1)", (max + 100).ToString(), DateTime.Now.AddYears(-1));
                // Mode 2 follows the largest number of this year only. If max and yearMax are both
                // 120, it gives 121 and ignores last year's 220.
                WithNumType(2, () => Assert.Equal(yearMax + 1, long.Parse(Case(SaveCase(token, "RealName", "全局编号")).Num)));

                int a = SaveCase(token, "RealName", "全局编号");
                int b = SaveCase(token, "RealName", "全局编号");
                // Mode 3 follows the largest number overall, so the same example gives 221 and
                // 222.
                Assert.Equal(new[] { max + 101, max + 102 }, new[] { long.Parse(Case(a).Num), long.Parse(Case(b).Num) });
                Ok(Call(token, "Delete_Case", "IDs", a.ToString()));
                // Deleting a frees its number, and the next save in mode 3 takes it before going
                // past the largest.
                Assert.Equal(Case(a).Num, Case(SaveCase(token, "RealName", "全局编号")).Num);
            });
        }

        [Fact]
        public void ACaseNumberIsUniqueWithinItsScope()
        {
            string token = Login("admin");
            CaseInfo a = Case(SaveCase(token, "RealName", "重号"));
            int b = SaveCase(token, "RealName", "重号");
            string taken = "编号【" + a.Num + "】已存在";
            // A duplicate number is refused when creating a case, and also when editing another
            // case to take it.
            Assert.Equal(taken, (string)Call(token, "Save_Case", "Num", a.Num, "RealName", "重号")["msg"]);
            Assert.Equal(taken, (string)Call(token, "Save_Case", "ID", b.ToString(), "Num", a.Num, "RealName", "重号")["msg"]);
            // A case may be saved with the number it already holds.
            Assert.Equal(a.ID, (int)Ok(Call(token, "Save_Case", "ID", a.ID.ToString(), "Num", a.Num, "RealName", "重号改"))["data"]);

            // Another department may hold the same number under NumType 1, not under NumType 3
            string other = NewAdmin("78", out _);
            int c = SaveCase(other, "RealName", "重号");
            // Mode 3 checks numbers across all departments, so the other department's case cannot
            // take a.Num.
            WithNumType(3, () => Assert.Equal(taken, (string)Call(other, "Save_Case", "ID", c.ToString(), "Num", a.Num, "RealName", "重号")["msg"]));
            // Mode 1 checks only within the department, so the same save succeeds; the next line
            // confirms the number was stored.
            WithNumType(1, () => Ok(Call(other, "Save_Case", "ID", c.ToString(), "Num", a.Num, "RealName", "重号")));
            Assert.Equal(a.Num, Case(c).Num);
        }

        [Fact]
        public void TheQueuesListWaitingDueAndSearchedCasesWithTheirCounts()
        {
            string token = Login("admin");
            // Counts are read first because other tests also add waiting cases. The assertion
            // below compares the change, not totals.
            JToken before = Ok(Call(token, "Find_AuditCount"))["data"];
            string tag = Tag();
            int waiting = SaveCase(token, "RealName", "待审" + tag, "ZBRRealName", "主办" + tag);
            // Together with the unhandled read record on the next line, this raises AuditCount and
            // RemindCount by one each.
            DbHelper.Execute("INSERT INTO m_case_laspb (CaseID, AuditNum) VALUES (@p0, 1)", waiting);
            Ok(Call(token, "Save_HasRead", "CaseID", waiting.ToString(), "Method", "Case_Laspb", "IsHandle", "0"));
            JToken after = Ok(Call(token, "Find_AuditCount"))["data"];
            Assert.Equal(new[] { (int)before["AuditCount"] + 1, (int)before["RemindCount"] + 1 }, new[] { (int)after["AuditCount"], (int)after["RemindCount"] });

            JToken row = Ok(Call(token, "Find_CaseAuditList", "ZBRRealName", "主办" + tag, "PageSize", "100"))["data"]["List"].Single(x => (int)x["ID"] == waiting);
            // The waiting case shows Dot 1 and its department's name.
            Assert.Equal(new object[] { 1, "系统管理" }, new object[] { (int)row["Dot"], (string)row["DepartName"] });
            // a waiting case that the pay list (here: settled cases) leaves out still counts
            Assert.Equal(1, (int)Ok(Call(token, "Find_CaseAuditList", "ZBRRealName", "主办" + tag, "State", "3"))["data"]["Count"]);

            string num = Case(waiting).Num;
            JToken found = Ok(Call(token, "Find_CaseSearchList", "Num", num, "ZBRRealName", "主办" + tag, "Year", DateTime.Now.Year.ToString()))["data"];
            Assert.Equal(1, (int)found["Count"]);
            Assert.Equal(new[] { num, "系统管理" }, new[] { (string)found["List"][0]["Num"], (string)found["List"][0]["DepartName"] });

            int due = SaveCase(token, "RealName", "到期" + tag);
            // LADate is set 85 days back and the reminder reports 5 days left. For example, 85
            // days gone leaves 5 before the limit.
            CaseDAL.UpdateLADate(due, DateTime.Today.AddDays(-85));
            JToken remind = Ok(Call(token, "Find_CaseRemind"))["data"]["List"];
            Assert.Equal("剩余5天", (string)remind.Single(x => (int)x["ID"] == due)["PunishDown"]);
            // The waiting case was saved without an LADate and is not in the reminder list.
            Assert.DoesNotContain(remind, x => (int)x["ID"] == waiting);

            JToken chart = Ok(Call(token, "Find_ChartData", "Year", DateTime.Now.Year.ToString()))["data"];
            string year = DateTime.Now.Year.ToString();
            // TotalCount covers live cases of every year. State1Count and the ChartData1 values
            // cover only live cases whose OrderDate falls in the given year.
            Assert.Equal((long)DbHelper.Scalar("SELECT COUNT(*) FROM m_case WHERE DeleteType=0"), (long)chart["TotalCount"]);
            Assert.Equal((long)DbHelper.Scalar("SELECT COUNT(*) FROM m_case WHERE DeleteType=0 AND State=1 AND substr(OrderDate,1,4)=@p0", year), (long)chart["State1Count"]);
            Assert.Equal((long)DbHelper.Scalar("SELECT COUNT(*) FROM m_case WHERE DeleteType=0 AND substr(OrderDate,1,4)=@p0", year), chart["ChartData1"].Sum(x => (long)x["Value"]));
        }

        private static ISheet Xls(HttpResponseMessage reply)
        {
            // An export must be sent as an .xls attachment. Its first sheet is opened with NPOI's
            // HSSF reader.
            Assert.Equal("application/vnd.ms-excel", reply.Content.Headers.ContentType.MediaType);
            Assert.EndsWith(".xls", string.Join("", reply.Content.Headers.GetValues("Content-Disposition")));
            return new HSSFWorkbook(reply.Content.ReadAsStreamAsync().Result).GetSheetAt(0);
        }

        /// <summary>
        /// Reads every cell as text, so the cells these tests read must be string cells.
        /// </summary>
        private static List<string> Cells(IRow row) => row.Cells.Select(c => c.StringCellValue).ToList();

        [Fact]
        public void StatisticsTotalTheFinesAndTheExportsCarryTheRows()
        {
            string token = Login("admin");
            string zbr = "统计" + Tag();
            int first = SaveCase(token, "RealName", "甲", "ZBRRealName", zbr, "PersonType", "1", "IDCard", "410100199001011234");
            int second = SaveCase(token, "RealName", "乙", "ZBRRealName", zbr, "PersonType", "2", "CreditCode", "91410100MA000000X");
            // The fines come from the investigation-report table: 100.5 for the first case and 200
            // for the second.
            DbHelper.Execute("INSERT INTO m_case_ajdczjbg (CaseID, Lower) VALUES (@p0, 100.5), (@p1, 200)", first, second);
            CaseInfo one = Case(first);

            JToken data = Ok(Call(token, "Find_CaseStatisticsList", "ZBRRealName", zbr))["data"];
            Assert.Equal(2, (int)data["Count"]);
            // The total row is HTML. The money is in red with two decimals (300.50) and the count
            // is in blue.
            Assert.Equal(new[] { "<font class='red'>300.50</font>", "<font class='blue'>2</font>" }, new[] { (string)data["TotalRow"]["TotalMoney"], (string)data["TotalRow"]["TotalCount"] });
            // NumText is the DocNum, the year in brackets, then 第, the Num and 号.
            Assert.Equal("示综执〔" + one.OrderDate.Year + "〕第" + one.Num + "号", (string)data["List"].Single(x => (int)x["ID"] == first)["NumText"]);
            // MinMoney 150 keeps only the 200 case.
            Assert.Equal(second, (int)Ok(Call(token, "Find_CaseStatisticsList", "ZBRRealName", zbr, "MinMoney", "150"))["data"]["List"].Single()["ID"]);

            ISheet stats = Xls(Post(token, "Export_StatisticsCase", "ZBRRealName", zbr));
            Assert.Equal(18, stats.GetRow(0).Cells.Count);
            // LastRowNum is zero-based: row 0 is the header, rows 1 and 2 are the two cases and
            // row 3 is the total.
            Assert.Equal(3, stats.LastRowNum);
            List<string> row = Cells(stats.GetRow(2));
            // Row 2 holds the first case, 甲, with serial 2. The ID card number starts with an
            // apostrophe and the money is shown as 100.50.
            Assert.Equal(new[] { "2", "甲", "'410100199001011234", "示综执综罚决字〔" + one.OrderDate.Year + "〕第" + one.Num + "号", "100.50", "罚款", zbr },
                new[] { row[0], row[1], row[2], row[5], row[6], row[9], row[14] });
            // The total row shows 300.5 rather than the list's 300.50.
            Assert.Equal(new[] { "合计", "2", "300.5" }, new[] { Cells(stats.GetRow(3))[0], Cells(stats.GetRow(3))[1], Cells(stats.GetRow(3))[6] });

            ISheet audit = Xls(Post(token, "Export_AuditCase", "ZBRRealName", zbr));
            Assert.Equal(new[] { "年度", "编号", "当事人", "案发时间", "立案时间", "决定日期", "结案时间", "执行部门", "主办人", "协办人", "归档日期" }, Cells(audit.GetRow(0)));
            // This export has no total row: a header and two cases give LastRowNum 2.
            Assert.Equal(2, audit.LastRowNum);
            // For 甲, the year, number and name are filled, the case-found time is blank, and the
            // department and lead handler are filled.
            Assert.Equal(new[] { DateTime.Now.Year.ToString(), one.Num, "甲", "", "系统管理", zbr }, Cells(audit.GetRow(2)).Where((c, i) => new[] { 0, 1, 2, 3, 7, 8 }.Contains(i)));
        }
    }
}
