/*
 * Handlers for parking-violation records and for the CaseZfzfyj case table. For parking records
 * they cover creating and editing, time-limited deleting and cancelling, storing signatures,
 * punishing and payment; for the case table they cover list, get, save and delete. Each handler
 * reads values through JobRequest, calls ParkDAL or CaseZfzfyjDAL, and returns the string from
 * GetSuccess or GetFaild. SavePark assigns a five-character sequence number and sends a text
 * message only when it inserts. DeletePark and CancelPark both check the record's age with
 * Common.DateDiff against a 20 limit before they act.
 */
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;
using System.Web.SessionState;
using Newtonsoft.Json;
using Util;

namespace UI.Tools
{
    /// <summary>
    /// API 的摘要说明
    /// </summary>
    public partial class API : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class ApiActions
        {
            /// <summary>
            /// The caller's admin record supplies the department stored on the parking record.
            /// </summary>
            internal string SavePark(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");

                string RealName = JobRequest.GetRequestString("RealName");
                string Mobile = JobRequest.GetRequestString("Mobile");
                string CarNum = JobRequest.GetRequestString("CarNum");
                string CarColor = JobRequest.GetRequestString("CarColor");
                string CarType = JobRequest.GetRequestString("CarType");
                decimal Lat = JobRequest.GetRequestDecimal("Lat");
                decimal Lng = JobRequest.GetRequestDecimal("Lng");
                string Address = JobRequest.GetRequestString("Address");
                string Imgs = JobRequest.GetRequestString("Imgs");
                string ZBRRealName = JobRequest.GetRequestString("ZBRRealName");
                string ZBRLawNum = JobRequest.GetRequestString("ZBRLawNum");
                string XBRRealName = JobRequest.GetRequestString("XBRRealName");
                string XBRLawNum = JobRequest.GetRequestString("XBRLawNum");
                AdminInfo admin = AdminDAL.FindOneByID(AdminID);

                ParkInfo cmodel = ParkDAL.FindOneByCarNum(CarNum);
                // A record already found for the plate blocks the save when its ID is positive and
                // differs from the one being saved, and the plate is non-empty. Editing that same
                // record passes because the IDs match. The code here compares IDs only.
                if (cmodel.ID != ID && cmodel.ID > 0 && !string.IsNullOrEmpty(CarNum))
                {
                    return GetFaild("1天之内不能重复处罚");
                }

                // Images are stored as relative paths: the domain and the _200 and _1000 size
                // suffixes are stripped, e.g. Domain + /a/b_200.jpg becomes /a/b.jpg.
                Imgs = Imgs.Replace(Common.Domain, "").Replace("_200", "").Replace("_1000", "");
                // SmsNum takes the last six characters of this token, so Substring needs a token
                // at least six characters long.
                string code = Common.GetToken();
                int intBack = 0;

                int State = 0;
                string Num = "";
                // Only new records are numbered. An edit keeps Num as an empty string in the
                // model.
                if (ID == 0)
                {
                    int MaxNum = ParkDAL.MaxNum();
                    // When no number exists yet, numbering starts from the department's
                    // ParkFirstNum, left-padded with zeros to five characters.
                    if (MaxNum == 0)
                    {
                        DepartInfo dmodel = DepartDAL.FindOneByID(admin.DepartID);
                        Num = dmodel.ParkFirstNum.PadLeft(5, '0');
                    }
                    else
                    {
                        // Otherwise the next number is the current maximum plus one, padded to
                        // five, e.g. MaxNum 41 gives 00042.
                        Num = (MaxNum + 1).ToString().PadLeft(5, '0');
                    }
                }

                // Records built here always have State 0 and Type, SendCount and PenaltyType 1.
                // The map-position marker text is removed from Address.
                var model = new ParkInfo()
                {
                    ID = ID,
                    AdminID = AdminID,
                    DepartID = admin.DepartID,
                    SmsNum = code.Substring(code.Length - 6, 6),
                    Num = Num,

                    RealName = RealName,
                    Mobile = Mobile,
                    CarNum = CarNum,
                    CarColor = CarColor,
                    CarType = CarType,
                    Lat = Lat,
                    Lng = Lng,
                    Address = Address.Replace("地图位置", ""),
                    Imgs = Imgs,
                    ZBRRealName = ZBRRealName,
                    ZBRLawNum = ZBRLawNum,
                    XBRRealName = XBRRealName,
                    XBRLawNum = XBRLawNum,
                    State = State,
                    Type = 1,
                    SendCount = 1,
                    PenaltyType = 1
                };
                if (ID == 0)
                {
                    // Save's return value becomes the model's ID, so the response carries the new
                    // key.
                    intBack = ParkDAL.Save(model);
                    model.ID = intBack;
                    // After an insert, the given mobile receives a text made from a fixed template
                    // code and a JSON payload. The payload holds the vehicle type with one
                    // character removed, the plate, CreateDate as yyyy-MM-dd HH:mm and the address
                    // with a fixed prefix removed.
                    Common.SendSms(Mobile, JsonConvert.SerializeObject(
                new
                {
                    CarType = model.CarType.Replace("车", ""),
                    CarNum = model.CarNum,
                    CreateDate = model.CreateDate.ToString("yyyy-MM-dd HH:mm"),
                    Address = model.Address.Replace("河南省", ""),
                }), "SMS_276830065");
                }
                else
                {
                    intBack = ParkDAL.Edit(model);
                }

                // Insert and edit both count as success only when the DAL returns a positive
                // number.
                if (intBack > 0)
                {
                    return GetSuccess("操作成功", new
                    {
                        Info = model,
                    });
                }
                return GetFaild("操作失败");
            }
            internal string DeletePark(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                ParkInfo pmodel = ParkDAL.FindOneByID(ID);
                // Deleting is refused once Common.DateDiff in "M" units exceeds 20, which the
                // error message gives as 20 minutes; a value of exactly 20 still passes.
                if (Common.DateDiff(pmodel.CreateDate, DateTime.Now, "M") > 20)
                {
                    return GetFaild("已超过20分钟，不能撤销");
                }
                // ParkDAL.Delete receives the caller's AdminID along with the record ID.
                bool result = ParkDAL.Delete(ID, AdminID);
                if (result)
                {
                    return GetSuccess("撤销成功", new ExpandoObject());
                }
                return GetFaild("撤销失败");
            }
            internal string CancelPark(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                ParkInfo pmodel = ParkDAL.FindOneByID(ID);
                AdminInfo admin = AdminDAL.FindOneByID(AdminID);
                // Uses the same age limit as DeletePark, except that admins whose RoleID is
                // Role.ZDZ may cancel at any age.
                if (Common.DateDiff(pmodel.CreateDate, DateTime.Now, "M") > 20 && admin.RoleID != Role.ZDZ)
                {
                    return GetFaild("已超过20分钟，不能撤销");
                }
                bool result = ParkDAL.Cancel(ID, AdminID);
                if (result)
                {
                    return GetSuccess("撤销成功", new ExpandoObject());
                }
                return GetFaild("撤销失败");
            }
            internal string SaveParkSignName(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string SignName = JobRequest.GetRequestString("SignName");
                // Common.ClearDomain is applied to the signature value before ParkDAL.SaveSignName
                // stores it.
                SignName = Common.ClearDomain(SignName);
                bool result = ParkDAL.SaveSignName(ID, SignName);
                if (result)
                {
                    return GetSuccess("签名成功", "");
                }
                return GetFaild("签名失败");
            }
            internal string SaveEncryptedSignName(int AdminID)
            {
                string s = JobRequest.GetRequestString("ID");
                string SignName = JobRequest.GetRequestString("SignName");
                SignName = Common.ClearDomain(SignName);
                // Differs from SaveParkSignName only in the ID: it arrives as a string and passes
                // through DESEncrypt.Decrypt and DataConvert.ToInt before use.
                int ID = DataConvert.ToInt(DESEncrypt.Decrypt(s));
                bool result = ParkDAL.SaveSignName(ID, SignName);
                if (result)
                {
                    return GetSuccess("签名成功", "");
                }
                return GetFaild("签名失败");
            }
            internal string PunishPark(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string RealName = JobRequest.GetRequestString("RealName");
                string Mobile = JobRequest.GetRequestString("Mobile");
                // ChuFa writes the name and mobile to this record. Only if that succeeds is the
                // record reloaded and the plate-based Edit overload run with the same name and
                // mobile.
                bool result = ParkDAL.ChuFa(ID, RealName, Mobile);
                if (result)
                {
                    ParkInfo cmodel = ParkDAL.FindOneByID(ID);
                    result = ParkDAL.Edit(cmodel.CarNum, RealName, Mobile);
                    return GetSuccess("处罚成功", "");
                }
                return GetFaild("处罚失败");
            }

            internal string PayPark(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string RealName = JobRequest.GetRequestString("RealName");
                string Mobile = JobRequest.GetRequestString("Mobile");
                decimal PayMoney = JobRequest.GetRequestDecimal("PayMoney");
                // The payment is recorded with the caller's AdminID, the payer's name and mobile,
                // and the amount from the request.
                bool result = ParkDAL.Pay(ID, AdminID, RealName, Mobile, PayMoney);
                if (result)
                {
                    return GetSuccess("缴费成功", "");
                }
                return GetFaild("缴费失败");
            }

            internal string ListZfzfyjCasePage(int AdminID)
            {
                PagerInfo pm = JobRequest.GetRequestPager();
                int recordCount = 0;
                // Pages CaseZfzfyj records with the request pager; recordCount receives the total.
                List<CaseZfzfyjInfo> datas = CaseZfzfyjDAL.FindPage(pm, out recordCount);

                var result = new
                {
                    List = datas,
                    Count = recordCount,
                };
                return GetSuccess("获取成功", result);
            }

            internal string GetZfzfyjCase(int AdminID)
            {
                var ID = JobRequest.GetRequestInt("ID");

                CaseZfzfyjInfo model = CaseZfzfyjDAL.FindOneByID(ID);
                var result = new
                {
                    Info = model,
                };

                return GetSuccess("获取成功", result);
            }

            internal string SaveZfzfyjCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                var CaseID = JobRequest.GetRequestInt("CaseID");

                var Back = JobRequest.GetRequestString("Back");

                var back = 0;
                // The model carries only ID, CaseID and Back, and the response echoes it as built.
                var model = new CaseZfzfyjInfo()
                {
                    ID = ID,
                    CaseID = CaseID,

                    Back = Back,
                };
                // ID 0 inserts and any other ID updates; a positive return means success.
                if (ID == 0)
                {
                    back = CaseZfzfyjDAL.Save(model);
                }
                else
                {
                    back = CaseZfzfyjDAL.Update(model);
                }

                if (back > 0)
                {
                    var result = new
                    {
                        Info = model,
                    };
                    return GetSuccess("保存成功", result);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
            internal string DeleteZfzfyjCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");

                // Deletes from the m_case_zfzfyj table through the generic helper.
                bool result = CommonDAL.DeleteByID(ID, "[m_case_zfzfyj]");
                if (result)
                {
                    return GetSuccess("删除成功", new ExpandoObject());
                }
                return GetFaild("删除失败");
            }
        }
    }
}
