/*
 * Admin endpoints for EasyInfo records, including their payment QR image and electronic bill, for
 * roles and their permission strings, for CaseZfzfyj records, and for annexes. Every method reads
 * request fields through JobRequest, passes them to the matching DAL class, and turns the DAL
 * result into GetSuccess or GetFaild. Inserts and edits are chosen by whether the request ID is 0.
 * The value each DAL save returns is both the success test and usually the data sent back. Sending
 * an electronic bill reads the stored record first, so the SMS that follows uses the record's
 * saved contact details rather than request fields.
 */
using DAL;
using Model;
using Newtonsoft.Json;
using Util;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;

namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            #region 智慧园区
            //微小单
            internal string SaveEasyInfo(int AdminID)
            {
                // Every field of the record comes from the request except AdminID. AdminID is the
                // caller's parameter, and it is stored on the record as given.
                int ID = JobRequest.GetRequestInt("ID");
                int DepartID = JobRequest.GetRequestInt("DepartID");
                int EasyCauseActionID = JobRequest.GetRequestInt("EasyCauseActionID");
                string Imgs = JobRequest.GetRequestString("Imgs");
                int PersonType = JobRequest.GetRequestInt("PersonType");
                string Num = JobRequest.GetRequestString("Num");
                string DocNum = JobRequest.GetRequestString("DocNum");
                string RealName = JobRequest.GetRequestString("RealName");
                string Mobile = JobRequest.GetRequestString("Mobile");
                string IDCard = JobRequest.GetRequestString("IDCard");
                decimal Lat = JobRequest.GetRequestDecimal("Lat");
                decimal Lng = JobRequest.GetRequestDecimal("Lng");
                string Address = JobRequest.GetRequestString("Address");
                decimal AFLat = JobRequest.GetRequestDecimal("AFLat");
                decimal AFLng = JobRequest.GetRequestDecimal("AFLng");
                string AFAddress = JobRequest.GetRequestString("AFAddress");
                DateTime AFDate = JobRequest.GetRequestDateTime("AFDate");
                int CorrectType = JobRequest.GetRequestInt("CorrectType");
                DateTime CorrectDate = JobRequest.GetRequestDateTime("CorrectDate");
                int PunishType = JobRequest.GetRequestInt("PunishType");
                decimal PunishMoney = JobRequest.GetRequestDecimal("PunishMoney");
                int PerformType = JobRequest.GetRequestInt("PerformType");
                DateTime ExtendDate = JobRequest.GetRequestDateTime("ExtendDate");
                string BillNum = JobRequest.GetRequestString("BillNum");
                string ZBRRealName = JobRequest.GetRequestString("ZBRRealName");
                string ZBRLawNum = JobRequest.GetRequestString("ZBRLawNum");
                string XBRRealName = JobRequest.GetRequestString("XBRRealName");
                string XBRLawNum = JobRequest.GetRequestString("XBRLawNum");
                int State = JobRequest.GetRequestInt("State");
                int Type = JobRequest.GetRequestInt("Type");
                int DeleteType = JobRequest.GetRequestInt("DeleteType");
                DateTime OrderDate = JobRequest.GetRequestDateTime("OrderDate");
                DateTime JADate = JobRequest.GetRequestDateTime("JADate");
                // Removes Common.Domain, and every "_200" and "_1000" substring, from the whole
                // Imgs string before storing it. Example: "a_1000.jpg,b_200.jpg" becomes
                // "a.jpg,b.jpg". The replacements apply anywhere in the text, including inside
                // file names.
                Imgs = Imgs.Replace(Common.Domain, "").Replace("_200", "").Replace("_1000", "");
                EasyInfo info = new EasyInfo()
                {
                    ID = ID,
                    AdminID = AdminID,
                    DepartID = DepartID,
                    EasyCauseActionID = EasyCauseActionID,
                    Imgs = Imgs,
                    PersonType = PersonType,
                    Num = Num,
                    DocNum = DocNum,
                    RealName = RealName,
                    Mobile = Mobile,
                    IDCard = IDCard,
                    Lat = Lat,
                    Lng = Lng,
                    Address = Address,
                    AFLat = AFLat,
                    AFLng = AFLng,
                    AFAddress = AFAddress,
                    AFDate = AFDate,
                    CorrectType = CorrectType,
                    CorrectDate = CorrectDate,
                    PunishType = PunishType,
                    PunishMoney = PunishMoney,
                    PerformType = PerformType,
                    ExtendDate = ExtendDate,
                    BillNum = BillNum,
                    ZBRRealName = ZBRRealName,
                    ZBRLawNum = ZBRLawNum,
                    XBRRealName = XBRRealName,
                    XBRLawNum = XBRLawNum,
                    State = State,
                    Type = Type,
                    DeleteType = DeleteType,
                    OrderDate = OrderDate,
                    JADate = JADate,
                };
                // ID 0 calls EasyDAL.Save, and any other ID calls Modify. Whichever value comes
                // back replaces ID, must be above 0 for success, and is returned as the data.
                if (ID == 0)
                {
                    ID = EasyDAL.Save(info);
                }
                else
                {
                    ID = EasyDAL.Modify(info);
                }
                if (ID > 0)
                {
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            //微小单-删除数据
            internal string DeleteEasyInfo(int AdminID)
            {
                // IDs is read as a single integer, so each call deletes at most one record.
                int IDs = JobRequest.GetRequestInt("IDs");
                // Because && short-circuits, Delete runs only when IsVisible returns true for this
                // record and AdminID. A record that is not visible gets the same 删除失败 reply as a
                // delete that fails.
                bool res = EasyDAL.IsVisible(IDs, AdminID) && EasyDAL.Delete(IDs);
                if (res)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }

            /// <summary>
            /// 设置缴费二维码
            /// </summary>
            internal string SetEasyPayEwm(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string PayEwm = JobRequest.GetRequestString("PayEwm");
                // GetImgList extracts images from the submitted text. Only the first image is
                // stored and any others are ignored. An empty list returns a message asking for
                // the QR code produced by the finance and tax system.
                var list = Common.GetImgList(PayEwm);
                if (list.Count == 0)
                {
                    return GetFaild("请将财税系统生成的二维码上传或粘贴进来");
                }
                bool res = EasyDAL.PayEwm(ID, list[0]);
                if (res)
                {
                    return GetSuccess("操作成功", "");
                }
                else
                {
                    return GetFaild("操作失败");
                }
            }

            internal string SendEasyEBill(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string EBill = JobRequest.GetRequestString("EBill");
                // The record is loaded before the update, so that its Mobile, RealName and SmsNum
                // are at hand for the SMS below.
                var info = EasyDAL.FindOneByID(ID);
                var list = Common.GetImgList(EBill);
                if (list.Count == 0)
                {
                    return GetFaild("请将电子发票上传或粘贴进来");
                }
                // Only the first extracted image is stored as the electronic bill.
                bool res = EasyDAL.EBill(ID, list[0]);
                if (res)
                {
                    // The SMS is sent only after EBill succeeds. Its template parameters form a
                    // JSON object built with string.Format, where the doubled braces emit literal
                    // braces. Example: RealName "A" and SmsNum "7" give
                    // {"RealName":"A","SmsNum":"7"}. The result of SendSms does not change the
                    // success reply.
                    Common.SendSms(info.Mobile, string.Format("{{\"RealName\":\"{0}\",\"SmsNum\":\"{1}\"}}", info.RealName, info.SmsNum), "SMS_462045444");
                    return GetSuccess("操作成功", "");
                }
                else
                {
                    return GetFaild("操作失败");
                }
            }

            #endregion

            #region 角色权限

            internal string ListRoles(int AdminID)
            {
                var Pager = JobRequest.GetRequestPager();
                int count = 0;
                var list = RoleDAL.FindPage(Pager, out count);
                // An anonymous object gives the same List and Count shape that the ExpandoObject
                // replies use elsewhere.
                dynamic info = new
                {
                    List = list,
                    Count = count,
                };
                return GetSuccess("获取成功", info);
            }

            internal string SaveRole(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int AuditNum = JobRequest.GetRequestInt("AuditNum");
                string Name = JobRequest.GetRequestString("Name");
                string Power = JobRequest.GetRequestString("Power");
                string ModelPower = JobRequest.GetRequestString("ModelPower");
                // Sort always comes from CommonDAL.MaxSort for m_role, on inserts and on edits.
                // Power and ModelPower are stored exactly as sent.
                RoleInfo info = new RoleInfo()
                {
                    ID = ID,
                    Name = Name,
                    AuditNum = AuditNum,
                    Power = Power,
                    ModelPower = ModelPower,
                    Sort = CommonDAL.MaxSort("m_role")
                };
                // ID 0 calls RoleDAL.Save, and any other ID calls Edit. The returned value becomes
                // the success test and the reply data.
                if (ID == 0)
                {
                    ID = RoleDAL.Save(info);
                }
                else
                {
                    ID = RoleDAL.Edit(info);
                }
                if (ID > 0)
                {
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            internal string DeleteRoles(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                // Batch delete of roles by an ID string, against m_role.
                bool res = CommonDAL.DeleteByIDs(IDs, "[m_role]");
                if (res)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }

            internal string SetRolePower(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string Power = JobRequest.GetRequestString("Power");
                int Source = JobRequest.GetRequestInt("Source");
                // Overwrites only the Power column of the given role with the string as sent. The
                // other role fields stay unchanged.
                bool res = CommonDAL.UpdateColumnByID(ID, "Power", Power, "[m_role]");
                if (res)
                {
                    return GetSuccess("设置成功", "");
                }
                else
                {
                    return GetFaild("设置失败");
                }
            }

            //设置模板权限
            internal string SetRoleModelPower(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string ModelPower = JobRequest.GetRequestString("ModelPower");
                // Overwrites only the ModelPower column of the given role, the same way
                // SetRolePower handles Power.
                bool res = CommonDAL.UpdateColumnByID(ID, "ModelPower", ModelPower, "[m_role]");
                if (res)
                {
                    return GetSuccess("设置成功", "");
                }
                else
                {
                    return GetFaild("设置失败");
                }
            }

            #endregion

            #region 法律法规管理

            internal string ListCaseZfzfyjs(int AdminID)
            {
                var Pager = JobRequest.GetRequestPager();
                int count = 0;
                // Paging as in ListRoles, over CaseZfzfyj records.
                var list = CaseZfzfyjDAL.FindPage(Pager, out count);
                dynamic info = new
                {
                    List = list,
                    Count = count,
                };
                return GetSuccess("获取成功", info);
            }

            internal string SaveCaseZfzfyj(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                CaseZfzfyjInfo info = new CaseZfzfyjInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                };
                // ID 0 calls CaseZfzfyjDAL.Save, and any other ID calls Update. The returned value
                // decides the reply and is sent back.
                if (ID == 0)
                {
                    ID = CaseZfzfyjDAL.Save(info);
                }
                else
                {
                    ID = CaseZfzfyjDAL.Update(info);
                }
                if (ID > 0)
                {
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            internal string DeleteCaseZfzfyjs(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                // Batch delete against m_case_zfzfyj.
                bool res = CommonDAL.DeleteByIDs(IDs, "[m_case_zfzfyj]");
                if (res)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }
            #endregion

            #region 附件管理

            internal string ListAnnexes(int AdminID)
            {
                var Pager = JobRequest.GetRequestPager();
                int count = 0;
                var list = AnnexDAL.FindPage(Pager, out count);
                dynamic info = new
                {
                    List = list,
                    Count = count,
                };
                return GetSuccess("获取成功", info);
            }

            internal string SaveAnnexInfo(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Method = JobRequest.GetRequestString("Method");
                string Name = JobRequest.GetRequestString("Name");
                string Path = JobRequest.GetRequestString("Path");
                string Back = JobRequest.GetRequestString("Back");
                int Type = JobRequest.GetRequestInt("Type");
                var info = new AnnexInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    Method = Method,
                    Name = Name,
                    Path = Common.ClearDomain(Path),
                    Back = Back,
                    Type = Type,
                };
                // On insert, the new ID is written back into info so the returned object carries
                // it. On update, info keeps the request ID, while the local ID holds Update's
                // result for the success test.
                if (ID == 0)
                {
                    ID = AnnexDAL.Save(info);
                    info.ID = ID;
                }
                else
                {
                    ID = AnnexDAL.Update(info);
                }
                if (ID > 0)
                {
                    // Unlike the other saves, this returns the whole AnnexInfo instead of an ID.
                    return GetSuccess("保存成功", info);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            internal string DeleteAnnex(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                // Deletes one annex by a single ID rather than by an ID list.
                var res = CommonDAL.DeleteByID(ID, "[m_annex]");
                if (res)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }
            #endregion
        }
    }
}
