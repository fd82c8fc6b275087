/*
 * Drives the API.ashx handler end to end through a shared site fixture, checking both the JSON
 * replies and the rows the calls leave in the database. Thin helpers turn field pairs into string
 * posts, assert success or a given refusal message, log in, and create a fresh department with its
 * own admin so per-department numbering and ownership rules start from a clean state. Default
 * payloads for simple cases and parking tickets go through a merge step that lets each test
 * override single fields by name. Time-window rules are reached by rewriting CreateDate in the
 * database rather than waiting.
 */
using System;
using System.IO;
using System.Linq;
using DAL;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace UI.Tests
{
    /// <summary>tools/API.ashx field work: guidance, simple cases (Easy), their causes, parking; each through API's ProcessRequest.</summary>
    [Collection("site")]
    public class ApiFieldTests
    {
        /// <summary>
        /// Prefixed to image and signature URLs so the tests can check that the server stores only
        /// the path part.
        /// </summary>
        private const string Host = "http://127.0.0.1:8080";
        /// <summary>
        /// xUnit injects one fixture for the whole "site" collection, so these tests share a
        /// database and do not run in parallel with others in that collection.
        /// </summary>
        private readonly Site site;

        public ApiFieldTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Every field value is turned into a string with Convert.ToString before posting, so ints
        /// and strings can be mixed in the pair list.
        /// </summary>
        private JObject Api(string act, string token, params object[] fields)
        {
            return site.Call("API.ashx", act, token, fields.Select(x => Convert.ToString(x)).ToArray());
        }

        /// <summary>
        /// Passing the whole reply as the message makes a failing assertion print the server's
        /// answer; the payload is read from "data".
        /// </summary>
        private static JToken Ok(JObject reply)
        {
            Assert.True((bool)reply["State"], reply.ToString());
            return reply["data"];
        }

        /// <summary>
        /// A refusal must carry State false and exactly the given message text.
        /// </summary>
        private static void Refused(string msg, JObject reply)
        {
            Assert.False((bool)reply["State"], reply.ToString());
            Assert.Equal(msg, (string)reply["msg"]);
        }

        /// <summary>
        /// Eight hex characters from a new GUID keep names, plates and ID cards distinct across
        /// runs on the shared database.
        /// </summary>
        private static string Uniq(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Every account the tests create uses the same password, so one login helper serves both
        /// the built-in admin and new users.
        /// </summary>
        private string Token(string user)
        {
            return (string)Ok(Api("Login", "", "UserName", user, "UserPwd", "123456", "Source", "1"))["Admin"]["Token"];
        }

        /// <summary>A new department (Easy numbering is per department) and an admin of the role in it: its ID and token.</summary>
        private Tuple<int, int, string> NewAdmin(int roleID, string departNum = "88")
        {
            // Only the built-in admin's token is used to create the department and account.
            string admin = Token("admin");
            // The department's DocNum becomes the prefix of the document numbers asserted later,
            // and Num feeds the Easy case numbers.
            int depart = (int)Ok(site.Call("Admin.ashx", "Save_Depart", admin, "Num", departNum, "Name", Uniq("部门"), "DocNum", "测执"));
            string user = Uniq("u");
            int id = (int)Ok(site.Call("Admin.ashx", "Save_Admin", admin, "DepartID", depart.ToString(), "RoleID", roleID.ToString(),
                "UserName", user, "RealName", "测试" + user, "UserPwd", "123456"));
            // Returned as (department ID, admin ID, token of the new admin).
            return Tuple.Create(depart, id, Token(user));
        }

        private static void Age(string table, int id, TimeSpan by)
        {
            // Moves CreateDate back by the given span so the 20-minute, one-day and seven-day
            // rules can be crossed at once; exactly one row must change, so a wrong ID fails here.
            Assert.Equal(1, DbHelper.Execute("UPDATE [" + table + "] SET CreateDate=@p0 WHERE ID=@p1", DateTime.Now - by, id));
        }

        /// <summary>Save_EasyCauseAction replies Info.ID 0 after an insert, so the ID comes from the table.</summary>
        private int NewEasyCause(string token, string name)
        {
            Ok(Api("Save_EasyCauseAction", token, "Num", 91, "Name", name, "WhichOne", "第十条", "Sort", 3));
            // The name is unique from Uniq, so the lookup by name finds exactly the row just
            // inserted.
            return EasyCauseActionDAL.FindOneByName(name).ID;
        }

        /// <summary>Posts the default fields with those given replacing the ones of the same name.</summary>
        private JObject Post(string act, string token, object[] defaults, object[] more)
        {
            // Names of the overriding pairs; a trailing unpaired item in either array is ignored
            // by the division by two.
            var given = Enumerable.Range(0, more.Length / 2).Select(i => (string)more[2 * i]).ToList();
            // Example: defaults {Type,2,RealName,A} with more {RealName,""} keep only {Type,2};
            // the overriding pairs are then appended, giving {Type,2,RealName,""}.
            var kept = Enumerable.Range(0, defaults.Length / 2).Where(i => !given.Contains((string)defaults[2 * i])).SelectMany(i => new[] { defaults[2 * i], defaults[2 * i + 1] });
            return Api(act, token, kept.Concat(more).ToArray());
        }

        private JObject SaveEasy(string token, int type, params object[] more)
        {
            // Defaults carry no IDCard, so saves without an override never collide with the
            // seven-day correction-order rule.
            return Post("Save_Easy", token, new object[] { "Type", type, "EasyCauseActionName", "占道经营", "Violated", "《示例条例》第十条",
                "LegalBasis", "《示例条例》第三十条第（一）项：处罚款", "AFAddress", "人民路", "AFDate", "2026-12-01 09:30", "RealName", "张三" }, more);
        }

        private JObject SavePark(string token, string carNum, params object[] more)
        {
            // The Address default ends with extra text and the image URL carries host and size
            // suffix; the park test expects both to be trimmed when stored.
            return Post("Save_Park", token, new object[] { "CarNum", carNum, "RealName", "车主", "Mobile", "13900000000", "CarColor", "白",
                "CarType", "小型汽车", "Address", "河南省示例市人民路地图位置", "Imgs", Host + "/upload/p_200.jpg" }, more);
        }

        [Fact]
        public void GuideIsSavedListedShownEditedAndDeleted()
        {
            string t = Token("admin");
            string name = Uniq("指导");
            // Guide saves go through the built-in admin, whose ID 1 is expected as the stored
            // AdminID.
            Ok(Api("Save_Guide", t, "DepartID", 3, "Num", "7", "DocNum", "示综执", "RealName", name, "Purpose", "规范经营", "Type", "1,2",
                "SignName", "/upload/s.png", "SignDate", "2026-12-01 10:00", "ZBRRealName", "张伟"));
            GuideInfo row = DbHelper.Query<GuideInfo>("SELECT * FROM m_guide WHERE RealName=@p0", name).Single();
            Assert.Equal(new object[] { 1, 3, "7", "规范经营", "1,2", "/upload/s.png", "张伟" },
                new object[] { row.AdminID, row.DepartID, row.Num, row.Purpose, row.Type, row.SignName, row.ZBRRealName });
            Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), row.SignDate);

            JToken list = Ok(Api("Find_Guide", t, "PageSize", 1000));
            // With PageSize 1000 the list count must equal every row in m_guide, not just one
            // page.
            Assert.Equal(Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM m_guide")), (int)list["Count"]);
            Assert.Contains(list["List"], x => (int)x["ID"] == row.ID);
            Assert.Equal(name, (string)Ok(Api("Find_GuideInfo", t, "ID", row.ID))["Info"]["RealName"]);

            // Posting with ID edits the existing guide instead of inserting a new one.
            Ok(Api("Save_Guide", t, "ID", row.ID, "DepartID", 3, "Num", "8", "RealName", name, "Purpose", "复查"));
            row = GuideDAL.FindOneByID(row.ID);
            Assert.Equal(new object[] { "8", "复查" }, new object[] { row.Num, row.Purpose });

            Ok(Api("Delete_Guide", t, "ID", row.ID));
            // FindOneByID returns an object with ID 0 when no row exists, so this proves a hard
            // delete.
            Assert.Equal(0, GuideDAL.FindOneByID(row.ID).ID);
            // Deleting a row that no longer exists is refused rather than silently succeeding.
            Refused("删除失败", Api("Delete_Guide", t, "ID", row.ID));
        }

        [Fact]
        public void EasyPenaltyIsSavedListedSignedPrintedSettledAndDeleted()
        {
            var a = NewAdmin(1);
            string t = a.Item3;
            int cause = NewEasyCause(t, Uniq("案由"));
            // Type 2 is the penalty decision; the two image URLs carry a host and size suffixes,
            // and the office fields are also written onto the acting admin's record.
            JToken info = Ok(SaveEasy(t, 2, "EasyCauseActionID", cause, "Brief", "当事人张三，", "Defense", "无异议", "Accept", "采纳", "Grade", "一般",
                "Measure", "罚款200元。", "PunishType", 2, "PunishMoney", "200", "IDCard", Uniq("41"), "Imgs", Host + "/upload/a_200.jpg,/upload/b_1000.jpg",
                "OfficeRealName", "李四", "OfficeMobile", "0000-1", "OfficeAddress", "一号楼"))["Info"];
            int id = (int)info["ID"];
            EasyInfo row = EasyDAL.FindOneByID(id);
            // Expected values: the new admin and department as owner, State 0, DocNum copied from
            // the department, Imgs without host or size suffixes, and a 6-character SmsNum.
            Assert.Equal(new object[] { a.Item2, a.Item1, 2, 0, "测执", (string)info["Num"], "/upload/a.jpg,/upload/b.jpg", 200m, 6 },
                new object[] { row.AdminID, row.DepartID, row.Type, row.State, row.DocNum, row.Num, row.Imgs, row.PunishMoney, row.SmsNum.Length });
            Assert.True(DateTime.Now - row.CreateDate < TimeSpan.FromMinutes(5), row.CreateDate.ToString());
            Assert.Equal("李四", AdminDAL.FindOneByID(a.Item2).OfficeRealName);

            JToken list = Ok(Api("Find_Easy", t, "Type", 2, "State", 0));
            // The admin and department are brand new, so this case is the only one the count can
            // include.
            Assert.Equal(1, (int)list["Count"]);
            Assert.Equal(id, (int)list["List"][0]["ID"]);
            Assert.Equal(DepartDAL.FindOneByID(a.Item1).Name, (string)list["List"][0]["DepartName"]);

            Ok(Api("Save_SignName", t, "ID", id, "SignName", Host + "/upload/sign.png"));
            Assert.Equal("/upload/sign.png", EasyDAL.FindOneByID(id).SignName);

            JToken doc = Ok(Api("Find_EasyInfo", t, "ID", id));
            // The document number is composed as department DocNum, a fixed word, the order year
            // in brackets, then the case Num.
            Assert.Equal("测执当罚决字〔" + row.OrderDate.Year + "〕第" + row.Num + "号", (string)doc["Info"]["DocNum"]);
            Assert.StartsWith("当事人张三，于2026年12月01日09时30分在人民路占道经营", (string)doc["EasyChuFa1"]);
            Assert.Contains("无异议，采纳", (string)doc["EasyChuFa1"]);
            Assert.Contains("《示例条例》第三十条第（一）项罚款200元", (string)doc["EasyChuFa1"]);
            // The penalty sentence states the amount in Chinese capital numerals followed by the
            // figure.
            Assert.Equal("罚款人民币：贰佰元整（¥200元）。", (string)doc["EasyChuFa3"]);
            Assert.Equal(cause, (int)doc["EasyCauseAction"]["ID"]);
            Assert.Equal(1, (int)doc["CanDelete"]);
            // Correction-order text is absent from a Type 2 document.
            Assert.Null(doc["EasyZeGai1"]);

            // Settling sets State 1 and stamps JADate, moving the case from the State 0 list to
            // the State 1 list.
            Ok(Api("Settle_Easy", t, "ID", id));
            row = EasyDAL.FindOneByID(id);
            Assert.Equal(1, row.State);
            Assert.True(DateTime.Now - row.JADate < TimeSpan.FromMinutes(5));
            Assert.Equal(1, (int)Ok(Api("Find_Easy", t, "Type", 2, "State", 1))["Count"]);

            // An admin of another new department may not delete the case; the creator then can.
            Refused("删除失败", Api("Delete_Easy", NewAdmin(1).Item3, "ID", id));
            Ok(Api("Delete_Easy", t, "ID", id));
            // Deletion is soft: the row stays with DeleteType 1 and drops out of the list, and a
            // second delete is refused.
            Assert.Equal(1, EasyDAL.FindOneByID(id).DeleteType);
            Assert.Equal(0, (int)Ok(Api("Find_Easy", t, "Type", 2, "State", 1))["Count"]);
            Refused("删除失败", Api("Delete_Easy", t, "ID", id));
        }

        [Fact]
        public void TheCorrectionOrderDocumentFillsItsTemplates()
        {
            var a = NewAdmin(1);
            // Type 1 is the correction order; the test checks that its templates take the
            // correction date and content.
            int id = (int)Ok(SaveEasy(a.Item3, 1, "CorrectType", 2, "CorrectDate", "2026-12-05 17:00", "CorrectContext", "撤除摊位。"))["Info"]["ID"];
            JToken doc = Ok(Api("Find_EasyInfo", a.Item3, "ID", id));
            Assert.StartsWith("经查，你（单位）于2026年12月01日09时30分在人民路占道经营，违反了《示例条例》第十条的规定。", (string)doc["EasyZeGai1"]);
            Assert.Contains("撤除摊位", (string)doc["EasyZeGai2"]);
            Assert.Contains("示例市人民政府", (string)doc["EasyZeGai3"]);
            Assert.StartsWith("测执责(限)改通字〔", (string)doc["Info"]["DocNum"]);
            // The reply reports PersonType 1 for this case, which was saved without a PersonType
            // field.
            Assert.Equal(1, (int)doc["Info"]["PersonType"]);
        }

        [Fact]
        public void CausesAreListedSavedShownAndDeleted()
        {
            string t = Token("admin");
            string name = Uniq("案由");
            // General causes are saved through Admin.ashx, while API.ashx only lists them,
            // returning every row of m_cause_action.
            Ok(site.Call("Admin.ashx", "Save_CauseAction", t, "Name", name, "Num", "5"));
            JToken causes = Ok(Api("Find_CauseAction", t));
            Assert.Contains(causes["List"], x => (string)x["Name"] == name);
            Assert.Equal(Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM m_cause_action")), causes["List"].Count());

            int id = NewEasyCause(t, name);
            EasyCauseActionInfo row = EasyCauseActionDAL.FindOneByID(id);
            Assert.Equal(new object[] { 91, name, "第十条", 3 }, new object[] { row.Num, row.Name, row.WhichOne, row.Sort });
            Assert.Contains(Ok(Api("Find_EasyCauseAction", t))["List"], x => (int)x["ID"] == id);
            // Saving with an ID updates Num, Name, WhichOne and Sort of the same row.
            Ok(Api("Save_EasyCauseAction", t, "ID", id, "Num", 92, "Name", name + "改", "WhichOne", "第十一条", "Sort", 4));
            Assert.Equal(name + "改", (string)Ok(Api("Find_EasyCauseActionInfo", t, "ID", id))["Info"]["Name"]);
            Assert.Equal(92, EasyCauseActionDAL.FindOneByID(id).Num);
            Ok(Api("Delete_EasyCauseAction", t, "ID", id));
            Assert.Equal(0, EasyCauseActionDAL.FindOneByID(id).ID);
        }

        [Fact]
        public void AParkTicketIsSavedListedShownSignedPunishedAndPaid()
        {
            string t = Token("admin");
            string car = Uniq("豫A");
            // The first ticket for the plate is backdated two days so the second save passes the
            // once-a-day rule.
            int old = (int)Ok(SavePark(t, car, "RealName", "旧车主"))["Info"]["ID"];
            Age("m_park", old, TimeSpan.FromDays(2));
            // RealName is left empty here; the notice read later is expected to show the earlier
            // owner's name.
            JToken info = Ok(SavePark(t, car, "RealName", ""))["Info"];
            int id = (int)info["ID"];
            ParkInfo row = ParkDAL.FindOneByID(id);
            // Expected: admin 1 as owner, unpaid State 0, Type 1, one send, penalty type 1,
            // 6-character SmsNum, 5-character Num, trimmed address and image path.
            Assert.Equal(new object[] { 1, 0, 1, 1, 1, 6, 5, "河南省示例市人民路", "/upload/p.jpg" },
                new object[] { row.AdminID, row.State, row.Type, row.SendCount, row.PenaltyType, row.SmsNum.Length, row.Num.Length, row.Address, row.Imgs });
            // Ticket numbers follow on from the previous ticket by one.
            Assert.Equal(int.Parse(ParkDAL.FindOneByID(old).Num) + 1, int.Parse(row.Num));
            // The save writes an SMS entry mentioning the plate into App_Data/sms.log.
            Assert.Contains(car, File.ReadAllText(Path.Combine(site.Root, "App_Data", "sms.log")));

            // Editing with ID keeps the ticket's Num while changing the address.
            Ok(SavePark(t, car, "ID", id, "RealName", "", "Address", "解放路"));
            row = ParkDAL.FindOneByID(id);
            Assert.Equal(new object[] { "解放路", (string)info["Num"] }, new object[] { row.Address, row.Num });

            JToken list = Ok(Api("Find_Park", t, "State", 0, "PageSize", 1000));
            // ParkCount counts all tickets of the same plate, here the old one and the new one.
            Assert.Equal(2, (int)list["List"].First(x => (int)x["ID"] == id)["ParkCount"]);
            JToken byCar = Ok(Api("Find_ParkByCarNum", t, "State", 0, "CarNum", car));
            // Tickets of a plate come back newest first; Count0 counts the unpaid ones.
            Assert.Equal(new[] { id, old }, byCar["List"].Select(x => (int)x["ID"]));
            Assert.Equal(2, (int)byCar["Count0"]);
            JToken template = Ok(Api("Init_Park", t, "CarNum", car))["Info"];
            Assert.Equal(new object[] { 0, car, "" }, new object[] { (int)template["ID"], (string)template["CarNum"], (string)template["Address"] });

            JToken notice = Ok(Api("Find_ParkInfo", t, "ID", id, "Type", 2));
            Assert.Equal("旧车主", (string)notice["Info"]["RealName"]);
            Assert.Equal(200m, (decimal)notice["Info"]["PayMoney"]);
            Assert.Contains("解放路", (string)notice["ParkChuFa1"]);
            // Inside 20 minutes IsOutTime is 0, and the built-in admin gets IsAdmin 0, unlike the
            // squad-leader role in the revoke test.
            Assert.Equal(new[] { 0, 0 }, new[] { (int)notice["IsOutTime"], (int)notice["IsAdmin"] });
            // ID 0 yields a blank notice prefilled with the acting admin's name and preset colour
            // and vehicle type.
            JToken fresh = Ok(Api("Find_ParkInfo", t, "ID", 0, "Type", 1));
            Assert.Equal(new object[] { "系统管理员", "黑", "小型汽车" },
                new object[] { (string)fresh["Info"]["ZBRRealName"], (string)fresh["Info"]["CarColor"], (string)fresh["Info"]["CarType"] });
            Assert.NotNull(fresh["ParkGaoZhi"]);

            Ok(Api("Save_ParkSignName", t, "ID", id, "SignName", Host + "/upload/ps.png"));
            Assert.Equal("/upload/ps.png", ParkDAL.FindOneByID(id).SignName);
            // The H5 signing path needs no token but expects the ID DES-encrypted; a plain ID is
            // refused with the signing-failure message.
            Ok(Api("Save_ParkSignNameOfH5", "", "ID", Util.DESEncrypt.Encrypt(id.ToString()), "SignName", "/upload/h5.png"));
            Assert.Equal("/upload/h5.png", ParkDAL.FindOneByID(id).SignName);
            Refused("签名失败", Api("Save_ParkSignNameOfH5", "", "ID", id, "SignName", "/upload/x.png"));

            // The penalty step sets Type 2 and also writes the new owner name onto the plate's
            // older ticket.
            Ok(Api("ChuFa_Park", t, "ID", id, "RealName", "王五", "Mobile", "13911111111"));
            Assert.Equal(2, ParkDAL.FindOneByID(id).Type);
            Assert.Equal("王五", ParkDAL.FindOneByID(old).RealName);

            Ok(Api("Pay_Park", t, "ID", id, "RealName", "王五", "Mobile", "13911111111", "PayMoney", "200"));
            row = ParkDAL.FindOneByID(id);
            // Paying sets State 1, the amount, and HandleID to the acting admin, which leaves one
            // unpaid ticket for the plate.
            Assert.Equal(new object[] { 1, 200m, 1 }, new object[] { row.State, row.PayMoney, row.HandleID });
            Assert.Equal(1, (int)Ok(Api("Find_ParkByCarNum", t, "State", 0, "CarNum", car))["Count0"]);
        }

        [Fact]
        public void APlateIsTicketedOnceADay()
        {
            string t = Token("admin");
            string car = Uniq("豫B");
            int id = (int)Ok(SavePark(t, car))["Info"]["ID"];
            // A second ticket for the same plate within one day is refused, while editing the
            // existing ticket and ticketing another plate still succeed.
            Refused("1天之内不能重复处罚", SavePark(t, car));
            Ok(SavePark(t, car, "ID", id, "Address", "改地址"));
            Ok(SavePark(t, Uniq("豫B")));
            // At 23 hours the rule still applies; at 25 hours a new ticket with a new ID is
            // created.
            Age("m_park", id, TimeSpan.FromHours(23));
            Refused("1天之内不能重复处罚", SavePark(t, car));
            Age("m_park", id, TimeSpan.FromHours(25));
            Assert.NotEqual(id, (int)Ok(SavePark(t, car))["Info"]["ID"]);
        }

        [Fact]
        public void ATicketIsRevokedWithinTwentyMinutesExceptByTheSquadLeaderCancelling()
        {
            string t = Token("admin");
            string zdz = NewAdmin(Util.Role.ZDZ).Item3;
            Func<int> ticket = () => (int)Ok(SavePark(t, Uniq("豫C")))["Info"]["ID"];

            int a = ticket(), b = ticket(), c = ticket(), d = ticket();
            // Delete removes the row entirely, while Cancel keeps it with State 2.
            Ok(Api("Delete_Park", t, "ID", a));
            Assert.Equal(0, ParkDAL.FindOneByID(a).ID);
            Ok(Api("Cancel_Park", t, "ID", b));
            Assert.Equal(2, ParkDAL.FindOneByID(b).State);

            Age("m_park", c, TimeSpan.FromMinutes(19));
            Assert.Equal(0, (int)Ok(Api("Find_ParkInfo", t, "ID", c))["IsOutTime"]);
            // Past 20 minutes IsOutTime turns 1 and both delete and cancel are refused, even for
            // the squad-leader role deleting, leaving State 0.
            Age("m_park", c, TimeSpan.FromMinutes(22));
            Age("m_park", d, TimeSpan.FromMinutes(22));
            Assert.Equal(1, (int)Ok(Api("Find_ParkInfo", t, "ID", c))["IsOutTime"]);
            Refused("已超过20分钟，不能撤销", Api("Delete_Park", t, "ID", c));
            Refused("已超过20分钟，不能撤销", Api("Cancel_Park", t, "ID", c));
            Refused("已超过20分钟，不能撤销", Api("Delete_Park", zdz, "ID", c));
            Assert.Equal(0, ParkDAL.FindOneByID(c).State);

            // The squad-leader role gets IsAdmin 1 and may still cancel a ticket older than 20
            // minutes; HandleID then records someone other than admin 1.
            Assert.Equal(1, (int)Ok(Api("Find_ParkInfo", zdz, "ID", d))["IsAdmin"]);
            Ok(Api("Cancel_Park", zdz, "ID", d));
            ParkInfo row = ParkDAL.FindOneByID(d);
            Assert.Equal(2, row.State);
            Assert.NotEqual(1, row.HandleID);
        }

        [Fact]
        public void ACorrectionOrderIsGivenToAPersonOnceInSevenDays()
        {
            var a = NewAdmin(1);
            string t = a.Item3, card = Uniq("41");
            int first = (int)Ok(SaveEasy(t, 1, "IDCard", card))["Info"]["ID"];
            // A second correction order for the same ID card within seven days is refused, even
            // from another department's admin.
            Refused("7天之内不能重复下责改", SaveEasy(t, 1, "IDCard", card));
            Refused("7天之内不能重复下责改", SaveEasy(NewAdmin(1).Item3, 1, "IDCard", card));
            // Resaving the first case with its ID and Num is an edit, so it is not blocked by its
            // own earlier save.
            Ok(SaveEasy(t, 1, "ID", first, "IDCard", card, "Num", EasyDAL.FindOneByID(first).Num));
            // A Type 2 case for the same card, and Type 1 cases without an ID card, are not
            // limited.
            Ok(SaveEasy(t, 2, "IDCard", card));
            Ok(SaveEasy(t, 1));
            Ok(SaveEasy(t, 1));

            // At six days the rule still refuses; at eight days a new order is accepted.
            Age("m_easy", first, TimeSpan.FromDays(6));
            Refused("7天之内不能重复下责改", SaveEasy(t, 1, "IDCard", card));
            Age("m_easy", first, TimeSpan.FromDays(8));
            int second = (int)Ok(SaveEasy(t, 1, "IDCard", card))["Info"]["ID"];
            // A deleted correction order no longer counts, so the next save for the card succeeds.
            Ok(Api("Delete_Easy", t, "ID", second));
            Ok(SaveEasy(t, 1, "IDCard", card));
        }

        [Fact]
        public void AnEasyCaseCannotBeDeletedFromTheDocumentAfterTwentyMinutes()
        {
            var a = NewAdmin(1);
            int id = (int)Ok(SaveEasy(a.Item3, 2))["Info"]["ID"];
            Age("m_easy", id, TimeSpan.FromMinutes(19));
            // The creator may delete from the document within 20 minutes but not after; an admin
            // of role 2 still gets CanDelete 1.
            Assert.Equal(1, (int)Ok(Api("Find_EasyInfo", a.Item3, "ID", id))["CanDelete"]);
            Age("m_easy", id, TimeSpan.FromMinutes(22));
            Assert.Equal(0, (int)Ok(Api("Find_EasyInfo", a.Item3, "ID", id))["CanDelete"]);
            Assert.Equal(1, (int)Ok(Api("Find_EasyInfo", NewAdmin(2).Item3, "ID", id))["CanDelete"]);
        }

        [Fact]
        public void EasyNumbersRunPerDepartmentAndTypeAndReuseDeletedOnes()
        {
            var a = NewAdmin(1, "37");
            string t = a.Item3;
            // Sets this department's starting sequence to 5 for its Easy numbers.
            Assert.Equal(1, DbHelper.Execute("UPDATE m_depart SET EasyFirstNum='5' WHERE ID=@p0", a.Item1));
            Func<int, string[], JToken> save = (type, more) => Ok(SaveEasy(t, type, more))["Info"];
            // Numbers are two-digit year, department Num and a four-digit sequence, so department
            // 37 starting at 5 gives yy370005 first.
            string yy = DateTime.Now.ToString("yy");

            JToken one = save(1, new string[0]);
            Assert.Equal(yy + "370005", (string)one["Num"]);
            Assert.Equal(yy + "370005", EasyDAL.FindOneByID((int)one["ID"]).Num);
            JToken two = save(1, new string[0]);
            Assert.Equal(yy + "370006", (string)two["Num"]);
            // Type 2 runs its own sequence and also starts at yy370005.
            Assert.Equal(yy + "370005", (string)save(2, new string[0])["Num"]);
            // Another department with the same Num but no first number set starts at yy370000.
            Assert.Equal(yy + "370000", (string)Ok(SaveEasy(NewAdmin(1, "37").Item3, 1))["Info"]["Num"]);
            // An explicit Num is stored as given and does not use the sequence.
            Assert.Equal("X-1", (string)save(1, new[] { "Num", "X-1" })["Num"]);

            Ok(Api("Delete_Easy", t, "ID", (int)two["ID"]));
            // After case yy370006 is deleted its number is handed out again, and the sequence then
            // continues at yy370007.
            Assert.Equal(yy + "370006", (string)save(1, new string[0])["Num"]);
            Assert.Equal(yy + "370007", (string)save(1, new string[0])["Num"]);

            // A department Num that is not numeric makes Save_Easy refuse with the
            // department-number message.
            Refused("部门编号不能是字符", SaveEasy(NewAdmin(1, "A1").Item3, 1));
        }
    }
}
