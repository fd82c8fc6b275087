/*
 * Drives the side actions of tools/Admin.ashx through the running site and then checks what each
 * action stored. Each test logs in as admin or makes its own department admin with NewAdmin,
 * creates rows through Saved, and reads them back with Row, the DAL FindOneByID methods or direct
 * SQL. Each test then deletes what it made. Saved builds on Call and Ok from the other half of
 * this partial class, so a reply whose State is false fails the test and shows the whole reply.
 * Names carry a fresh Tag, so a test can pick out its own rows in a database the other tests also
 * write to.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using DAL;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace UI.Tests
{
    /// <summary>tools/Admin.ashx: the step menus, read and audit records, guidance, parking and simple cases.</summary>
    public partial class CaseRegisterTests
    {
        /// <summary>
        /// Posts the action, asserts success and casts data to int. For the Save_ actions used
        /// here, that int is the ID of the row created or updated. If data is not a number, the
        /// cast throws.
        /// </summary>
        private int Saved(string token, string act, params string[] fields)
        {
            return (int)Ok(Call(token, act, fields))["data"];
        }

        /// <summary>
        /// Reads App_Data/sms.log under the site root. When the file does not exist it returns an
        /// empty string, so a Contains check fails with a clear assertion instead of throwing.
        /// Tests match one logged send by its tab-separated mobile, template code and JSON
        /// parameters.
        /// </summary>
        private string SmsLog()
        {
            string path = Path.Combine(site.Root, "App_Data", "sms.log");
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        [Fact]
        public void SheetMenusAreSavedTreedMovedConfiguredAndDeleted()
        {
            string token = Login("admin");
            string tag = Tag();
            // IsShow 0 on every menu lets the Find_SheetMenu call below, which filters on IsShow
            // 0, return these rows.
            int parent = Saved(token, "Save_SheetMenu", "ParentID", "0", "Name", "阶段" + tag, "Sort", "900", "IsShow", "0");
            // Children are saved without a Sort, so the server numbers them within the parent: 1
            // for the first child, 2 for the second.
            int child1 = Saved(token, "Save_SheetMenu", "ParentID", parent.ToString(), "Name", "文书" + tag, "Method", "Case_T" + tag, "Type", "2", "IsShow", "0");
            int child2 = Saved(token, "Save_SheetMenu", "ParentID", parent.ToString(), "Name", "文书" + tag, "IsShow", "0");
            // This is read after the children exist and before the loose menu is saved, because a
            // menu with ParentID -1 takes MAX(Sort)+1 over the whole table. For example, a table
            // maximum of 900 gives the loose menu Sort 901.
            long next = (long)DbHelper.Scalar("SELECT MAX(Sort) FROM m_sheet_menu") + 1;
            int loose = Saved(token, "Save_SheetMenu", "ParentID", "-1", "Name", "其他" + tag, "IsShow", "0");
            Assert.Equal(new[] { 1L, 2L, next }, new[] { child1, child2, loose }.Select(id => (long)Row("m_sheet_menu", id)["Sort"]));

            JToken list = Ok(Call(token, "Find_SheetMenu", "IsShow", "0"))["data"]["List"];
            var ids = list.Select(x => (int)x["ID"]).ToList();
            // The list comes back as a tree: the parent is followed at once by its two children in
            // Sort order.
            Assert.Equal(new[] { child1, child2 }, ids.Skip(ids.IndexOf(parent) + 1).Take(2));
            // Loose menus (ParentID -1) come last, so every row from the loose one onward is
            // loose.
            Assert.All(list.Skip(ids.IndexOf(loose)), x => Assert.Equal(-1, (int)x["ParentID"]));
            Assert.DoesNotContain(list, x => (int)x["IsShow"] != 0);

            Ok(Call(token, "ReStage", "ID", child1.ToString(), "Stage", "3"));
            // Resaving with an ID updates that row and returns the same ID. The explicit Sort 7
            // replaces the automatic 1.
            Assert.Equal(child1, Saved(token, "Save_SheetMenu", "ID", child1.ToString(), "ParentID", parent.ToString(), "Name", "改名" + tag, "Sort", "7", "IsShow", "0"));
            Ok(Call(token, "Update_NoteNum", "ID", child1.ToString(), "NoteNum", "7"));
            Ok(Call(token, "ReTotalSort", "ID", child1.ToString(), "TotalSort", "42", "Table", "m_sheet_menu"));
            // A bracketed table name is accepted and the reply is the bare text "True". A name
            // with a trailing semicolon gets "False" and changes nothing, so IsRequired is still 1
            // below.
            Assert.Equal("True", Post(token, "Update_IsRequired", "ID", child1.ToString(), "Table", "[m_sheet_menu]", "IsRequired", "1").Content.ReadAsStringAsync().Result);
            Assert.Equal("False", Post(token, "Update_IsRequired", "ID", child1.ToString(), "Table", "m_sheet_menu;", "IsRequired", "0").Content.ReadAsStringAsync().Result);
            // Moving child2 to ParentID -1 turns it into a loose menu.
            Ok(Call(token, "Move_SheetMenu", "ID", child2.ToString(), "ParentID", "-1"));
            DataRow row = Row("m_sheet_menu", child1);
            // One row shows the effect of every edit above: the new name, Sort 7, Stage 3, NoteNum
            // 7, TotalSort 42 and IsRequired 1, plus child2's new parent.
            Assert.Equal(new object[] { "改名" + tag, 7L, 3L, 7L, 42L, 1L, -1L }, new[] { row["Name"], row["Sort"], row["Stage"], row["NoteNum"], row["TotalSort"], row["IsRequired"], Row("m_sheet_menu", child2)["ParentID"] });

            // An IDs value that is not a plain comma list of numbers is refused with the failure
            // message.
            Assert.Equal("删除失败", (string)Call(token, "Delete_SheetMenu", "IDs", "1 or 1=1")["msg"]);
            Ok(Call(token, "Delete_SheetMenu", "IDs", string.Join(",", parent, child1, child2, loose)));
            // Every menu name ends with the tag, so a zero count shows that all four rows were
            // removed.
            Assert.Equal(0L, DbHelper.Scalar("SELECT COUNT(*) FROM m_sheet_menu WHERE Name LIKE @p0", "%" + tag));
        }

        [Fact]
        public void ReadAndAuditRecordsAreSavedListedAndDeleted()
        {
            string token = Login("admin");
            // AdminID is not sent. The server takes it from the token, and the row below shows 1
            // for the seeded admin.
            int read = Saved(token, "Save_HasRead", "CaseID", "987654", "Method", "Case_Qzd", "IsHandle", "1");
            // Resaving with the ID overwrites IsHandle from 1 to 0 and returns the same ID.
            Assert.Equal(read, Saved(token, "Save_HasRead", "ID", read.ToString(), "CaseID", "987654", "Method", "Case_Qzd", "IsHandle", "0"));
            DataRow row = Row("m_has_read", read);
            Assert.Equal(new object[] { 1L, 987654L, "Case_Qzd", 0L }, new[] { row["AdminID"], row["CaseID"], row["Method"], row["IsHandle"] });
            JToken reads = Ok(Call(token, "Find_HasRead", "PageSize", "100000"))["data"];
            // The page size covers the whole table, so Count equals the count of all m_has_read
            // rows, not only this admin's.
            Assert.Equal((long)DbHelper.Scalar("SELECT COUNT(*) FROM m_has_read"), (long)reads["Count"]);
            Assert.Contains(reads["List"], x => (int)x["ID"] == read);
            // A semicolon in IDs makes the delete fail, and the row stays until the next call.
            Assert.Equal("删除失败", (string)Call(token, "Delete_HasRead", "IDs", read + ";1")["msg"]);
            Ok(Call(token, "Delete_HasRead", "IDs", read.ToString()));
            Assert.Null(Row("m_has_read", read));

            // Save_AuditRecord sets nothing but the ID: an update blanks the record
            int record = Saved(token, "Save_AuditRecord");
            // Content is written straight to the table so that the resave below can be seen to
            // clear it.
            DbHelper.Execute("UPDATE m_audit_record SET Content='意见' WHERE ID=@p0", record);
            Assert.Equal(record, Saved(token, "Save_AuditRecord", "ID", record.ToString()));
            // The cleared Content is stored as an empty string, not as NULL.
            Assert.Equal("", Row("m_audit_record", record)["Content"]);
            Assert.Contains(Ok(Call(token, "Find_AuditRecord", "PageSize", "100000"))["data"]["List"], x => (int)x["ID"] == record);
            Ok(Call(token, "Delete_AuditRecord", "IDs", record.ToString()));
            Assert.Null(Row("m_audit_record", record));
        }

        [Fact]
        public void GuidesAreNumberedPerDepartmentAndReuseADeletedNumber()
        {
            // Under NumType 1 a guide number is the two-digit year, the department Num and a
            // four-digit sequence. In 2025, department 88's first guide is 25880001. The sequence
            // starts at 0001, not at the department's CaseFirstNum of 5.
            WithNumType(1, () =>
            {
                string token = NewAdmin("88", out int depart);
                int[] ids = Enumerable.Range(1, 3).Select(i => Saved(token, "Save_Guide", "RealName", "指导" + i, "ZBRRealName", "张伟")).ToArray();
                Assert.Equal(new[] { "0001", "0002", "0003" }.Select(n => Yy + "88" + n), ids.Select(id => GuideDAL.FindOneByID(id).Num));
                GuideInfo g = GuideDAL.FindOneByID(ids[0]);
                // DepartID and DocNum come from the caller's department as NewAdmin made it, not
                // from the request.
                Assert.Equal(new object[] { depart, "测综执", "指导1" }, new object[] { g.DepartID, g.DocNum, g.RealName });

                // Editing a guide keeps its number and changes only the fields sent.
                Assert.Equal(ids[0], Saved(token, "Save_Guide", "ID", ids[0].ToString(), "RealName", "指导改"));
                Assert.Equal(new[] { Yy + "880001", "指导改" }, new[] { GuideDAL.FindOneByID(ids[0]).Num, GuideDAL.FindOneByID(ids[0]).RealName });
                JToken row = Ok(Call(token, "Find_Guide", "PageSize", "100000"))["data"]["List"].Single(x => (int)x["ID"] == ids[1]);
                // DepartName is joined from the department, whose name NewAdmin starts with 部门.
                Assert.StartsWith("部门", (string)row["DepartName"]);

                // Deleting a guide removes the row outright; a soft delete would leave it in
                // place.
                Ok(Call(token, "Delete_Guide", "IDs", ids[1].ToString()));
                Assert.Null(Row("m_guide", ids[1]));
                // The freed 0002 is given to the next guide, and only after that does numbering go
                // on past the largest number, to 0004.
                Assert.Equal(Yy + "880002", GuideDAL.FindOneByID(Saved(token, "Save_Guide", "RealName", "补号")).Num);
                Assert.Equal(Yy + "880004", GuideDAL.FindOneByID(Saved(token, "Save_Guide", "RealName", "新号")).Num);

                // A department whose Num is not numeric cannot number guides, so the save is
                // refused.
                Assert.Equal("部门编号不能是字符", (string)Call(NewAdmin("B8", out _), "Save_Guide", "RealName", "指导")["msg"]);
            });
            WithNumType(3, () =>
            {
                string token = NewAdmin("89", out _);
                // Under NumType 3 a new department's guides get bare four-digit numbers, with no
                // year or department prefix.
                Assert.Equal(new[] { "0001", "0002" }, new[] { 1, 2 }.Select(i => GuideDAL.FindOneByID(Saved(token, "Save_Guide", "RealName", "指导" + i)).Num));
            });
        }

        [Fact]
        public void AParkingTicketIsSavedPunishedPaidCancelledAndDeleted()
        {
            string token = Login("admin");
            string tag = Tag();
            // The first five characters of the tag make the plate number unique to this run.
            string car = "豫A" + tag.Substring(0, 5);
            int id = Saved(token, "Save_Park", "DepartID", "1", "CarNum", car, "CarType", "小型车", "Address", "河南省示例市人民路", "Imgs", "http://127.0.0.1:8080/upload/p_200.jpg", "ZBRRealName", "停车" + tag);
            ParkInfo p = ParkDAL.FindOneByID(id);
            // The stored image path loses the host and the _200 suffix, so ".../upload/p_200.jpg"
            // becomes "/upload/p.jpg". AdminID comes from the token and a new ticket starts at
            // State 0.
            Assert.Equal(new object[] { 1, "/upload/p.jpg", 0 }, new object[] { p.AdminID, p.Imgs, p.State });
            Assert.Equal(id, Saved(token, "Save_Park", "ID", id.ToString(), "DepartID", "1", "CarNum", car, "CarType", "小型车", "CarColor", "蓝", "Address", "河南省示例市人民路", "ZBRRealName", "停车" + tag));
            Assert.Equal("蓝", ParkDAL.FindOneByID(id).CarColor);
            JToken found = Ok(Call(token, "Find_Park", "ZBRRealName", "停车" + tag))["data"];
            // One match by the tagged name, and department 1 is listed as 系统管理.
            Assert.Equal(new object[] { 1, id, "系统管理" }, new object[] { (int)found["Count"], (int)found["List"][0]["ID"], (string)found["List"][0]["DepartName"] });

            // The signature path is written through the DAL, and the site's Find_SignName must
            // return it unchanged.
            ParkDAL.SaveSignName(id, "/upload/sign.png");
            Assert.Equal("/upload/sign.png", (string)Ok(Call(token, "Find_SignName", "ID", id.ToString()))["data"]["SignName"]);

            Ok(Call(token, "Edit_Park", "ID", id.ToString(), "RealName", "车主", "Mobile", "13911112222", "IDCard", "410100199001011234", "HomeAddress", "住址"));
            p = ParkDAL.FindOneByID(id);
            Assert.Equal(new[] { "车主", "13911112222", "410100199001011234", "住址" }, new[] { p.RealName, p.Mobile, p.IDCard, p.HomeAddress });
            // Edit_Park sends an SMS to the new mobile. In the logged JSON, CarType loses its last
            // character (小型车 becomes 小型), CreateDate is cut to minutes and the Address loses its
            // leading 河南省.
            Assert.Contains("\t13911112222\tSMS_276830065\t{\"CarType\":\"小型\",\"CarNum\":\"" + car + "\",\"CreateDate\":\"" + p.CreateDate.ToString("yyyy-MM-dd HH:mm") + "\",\"Address\":\"示例市人民路\"}", SmsLog());

            // An empty RealName for the punished person is refused.
            Assert.Equal("被处罚人不能为空", (string)Call(token, "ChuFa_Park", "ID", id.ToString(), "RealName", "")["msg"]);
            Ok(Call(token, "ChuFa_Park", "ID", id.ToString(), "RealName", "违停人", "Mobile", "13933334444", "IDCard", "410100199001015678", "HomeAddress", "新址"));
            p = ParkDAL.FindOneByID(id);
            // ChuFa_Park sets Type 2 and overwrites the person's name, mobile and address with the
            // ones sent.
            Assert.Equal(new object[] { 2, "违停人", "13933334444", "新址" }, new object[] { p.Type, p.RealName, p.Mobile, p.HomeAddress });

            Ok(Call(token, "Pay_Park", "ID", id.ToString(), "RealName", "缴费人", "Mobile", "13955556666", "PayMoney", "200"));
            p = ParkDAL.FindOneByID(id);
            // Paying sets State 1, stores PayMoney, records the caller as HandleID and replaces
            // RealName with the payer's.
            Assert.Equal(new object[] { 1, 200M, 1, "缴费人" }, new object[] { p.State, p.PayMoney, p.HandleID, p.RealName });
            // The State 1 filter finds the paid ticket, and HandleName is joined from the admin
            // who handled it.
            Assert.Equal("系统管理员", (string)Ok(Call(token, "Find_Park", "ZBRRealName", "停车" + tag, "State", "1"))["data"]["List"][0]["HandleName"]);

            Ok(Call(token, "Cancel_Park", "IDs", id.ToString()));
            // Cancelling moves the paid ticket from State 1 to State 2.
            Assert.Equal(2, ParkDAL.FindOneByID(id).State);
            Ok(Call(token, "Delete_Park", "IDs", id.ToString()));
            // A parking ticket is deleted outright, unlike a simple case below.
            Assert.Null(Row("m_park", id));
        }

        [Fact]
        public void ASimpleCaseIsSavedListedGivenItsCodeAndBillAndDeleted()
        {
            string token = Login("admin");
            string name = "简易" + Tag();
            // The fields are key and value pairs, so the update below can append an ID and an
            // Address to the same array.
            string[] fields = { "DepartID", "1", "Type", "1", "PersonType", "2", "RealName", name, "Mobile", "13711112222", "PunishType", "2", "PunishMoney", "50",
                "PerformType", "2", "ExtendDate", "2024-07-01", "Imgs", "http://127.0.0.1:8080/upload/e_1000.jpg" };
            int id = Saved(token, "Save_Easy", fields);
            EasyInfo e = EasyDAL.FindOneByID(id);
            // As with parking images, the host and the _1000 suffix are stripped from the stored
            // path.
            Assert.Equal(new object[] { 1, "/upload/e.jpg", 50M }, new object[] { e.AdminID, e.Imgs, e.PunishMoney });
            Assert.Equal(id, Saved(token, "Save_Easy", fields.Concat(new[] { "ID", id.ToString(), "Address", "改址" }).ToArray()));
            Assert.Equal("改址", EasyDAL.FindOneByID(id).Address);

            // The list turns coded fields into text. PersonType 2 gives 单位, PunishType 2 gives a
            // fine, and PerformType 2 gives a payment demand with the ExtendDate 2024-07-01
            // written into it.
            JToken row = Ok(Call(token, "Find_Easy", "Type", "1", "PageSize", "100000"))["data"]["List"].Single(x => (int)x["ID"] == id);
            Assert.Equal(new[] { "单位", "罚款人民币", "要求你(单位)于2024-07-01日前将罚款交至示例银行示例市分行:6200000000000000001", "责令你（单位）立即改正上述违法行为。", "系统管理" },
                new[] { "PersonTypeText", "PunishTypeText", "PerformTypeText", "CorrectContext", "DepartName" }.Select(k => (string)row[k]));

            // An empty payment code is refused, and so is an empty bill two lines down.
            Assert.Equal("请将财税系统生成的二维码上传或粘贴进来", (string)Call(token, "Save_PayEwm", "ID", id.ToString(), "PayEwm", "")["msg"]);
            // Pasted HTML is reduced to the image's src with the host dropped. The src may be
            // double-quoted or single-quoted.
            Ok(Call(token, "Save_PayEwm", "ID", id.ToString(), "PayEwm", "<p><img src=\"http://127.0.0.1:8080/upload/ewm.png\" /></p>"));
            Assert.Equal("请将电子发票上传或粘贴进来", (string)Call(token, "Save_EBill", "ID", id.ToString(), "EBill", "")["msg"]);
            Ok(Call(token, "Save_EBill", "ID", id.ToString(), "EBill", "<img src='/upload/bill.png'>"));
            e = EasyDAL.FindOneByID(id);
            Assert.Equal(new[] { "/upload/ewm.png", "/upload/bill.png" }, new[] { e.PayEwm, e.EBill });
            // After these saves the log holds a send to the case's mobile whose parameters are the
            // RealName and an empty SmsNum.
            Assert.Contains("\t13711112222\tSMS_462045444\t{\"RealName\":\"" + name + "\",\"SmsNum\":\"\"}", SmsLog());

            // An admin of another department cannot delete this case, so the delete fails.
            Assert.Equal("删除失败", (string)Call(NewAdmin("87", out _), "Delete_Easy", "IDs", id.ToString())["msg"]);
            Ok(Call(token, "Delete_Easy", "IDs", id.ToString()));
            // The delete is soft: the row is still read by the DAL with DeleteType 1, but
            // Find_Easy no longer lists it.
            Assert.Equal(1, EasyDAL.FindOneByID(id).DeleteType);
            Assert.DoesNotContain(Ok(Call(token, "Find_Easy", "Type", "1", "PageSize", "100000"))["data"]["List"], x => (int)x["ID"] == id);
        }
    }
}
