/*
 * Admin request actions for two areas: cause-of-action records and parking records. It also
 * provides a paged list of liability records. Each action reads its inputs from the current
 * request through JobRequest and calls static DAL methods to query or change data. It wraps the
 * outcome in a response string from Admin.GetSuccess or Admin.GetFaild. List endpoints put their
 * rows in an ExpandoObject with List and, when paged, Count. AdminID is passed to every action but
 * is read only by the liability-record page, parking payment and parking cancellation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Data;
using System.Security.Cryptography;
using Util;
using BLL;
using Model;
using DAL;
using System.Dynamic;

namespace UI.Tools
{
    /// <summary>
    /// AdminHandler 的摘要说明
    /// </summary>
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            /// 保存案由
            /// </summary>
            internal string SaveEasyCauseAction(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int RangeID = JobRequest.GetRequestInt("RangeID");
                int CauseTypeID = JobRequest.GetRequestInt("CauseTypeID");
                int Num = JobRequest.GetRequestInt("Num");
                string Name = JobRequest.GetRequestString("Name");
                string WhichOne = JobRequest.GetRequestString("WhichOne");
                string Violated = JobRequest.GetRequestString("Violated");//违反的条件
                string Regular = JobRequest.GetRequestString("Regular");//处罚规定
                string LegalBasis = JobRequest.GetRequestString("LegalBasis");//法律依据
                string Light = JobRequest.GetRequestString("Light");//轻罚
                string Commonly = JobRequest.GetRequestString("Commonly");//适中
                string Serious = JobRequest.GetRequestString("Serious");//重罚
                int iRowsAffected = 0;//影响行数
                // The name lookup detects duplicates before anything is written.
                EasyCauseActionInfo info = DAL.EasyCauseActionDAL.FindOneByName(Name);
                // A name clash blocks the save only when the name is non-empty and the match has a
                // positive ID that differs from the one being saved. For example, saving ID 5 when
                // the lookup returns ID 5 passes, but a lookup returning ID 7 fails for both an
                // edit of ID 5 and a new record with ID 0.
                if (info.ID != ID && info.ID > 0 && !string.IsNullOrEmpty(Name))
                {
                    return Admin.GetFaild("案由【" + Name + "】已存在");
                }
                EasyCauseActionInfo model = new EasyCauseActionInfo
                {
                    ID = ID,
                    RangeID = RangeID,
                    CauseTypeID = CauseTypeID,
                    Num = Num,
                    Name = Name,
                    WhichOne = WhichOne,
                    Regular = Regular,
                    Violated = Violated,
                    LegalBasis = LegalBasis,
                    Light = Light,
                    Commonly = Commonly,
                    Serious = Serious,
                    Sort = DAL.CommonDAL.MaxSort("m_easy_cause_action"),
                };
                // A request ID of 0 means a new record, and any other value updates the existing
                // row.
                if (ID == 0)
                {
                    iRowsAffected = DAL.EasyCauseActionDAL.Save(model);
                }
                else
                {
                    iRowsAffected = DAL.EasyCauseActionDAL.Edit(model);
                }
                // On success the affected row count is returned as the payload.
                if (iRowsAffected > 0)
                {
                    return Admin.GetSuccess("保存成功", iRowsAffected);
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }


            /// <summary>
            /// 案由下拉
            /// </summary>
            internal string ListEasyCauseActions(int AdminID)
            {
                // Returns every cause action with no filter or paging, suitable for a dropdown.
                List<EasyCauseActionInfo> list = DAL.EasyCauseActionDAL.FindAll();
                dynamic data = new ExpandoObject();
                data.List = list;//案由列表
                return Admin.GetSuccess("获取成功", data);
            }


            /// <summary>
            /// 获取案由列表
            /// </summary>
            internal string FindEasyCauseActionPage(int AdminID)
            {
                int CauseTypeID = JobRequest.GetRequestInt("CauseTypeID");
                // The pager's settings come from the request. RecordCount receives the total match
                // count, so the client can page beyond the current slice.
                PagerInfo pager = JobRequest.GetRequestPager();
                int RecordCount = 0;
                List<EasyCauseActionInfo> list = DAL.EasyCauseActionDAL.FindPage(CauseTypeID, pager, out RecordCount);
                // Both lookup tables are loaded once and joined in memory for the rows on this
                // page, not queried per row.
                List<CauseTypeInfo> causeTypeList = DAL.CauseTypeDAL.FindAll();
                List<RangeInfo> rangeList = DAL.RangeDAL.FindAll();
                foreach (EasyCauseActionInfo info in list)
                {
                    // FirstOrDefault gives null when no range has a matching ID. Its result passes
                    // through BusinessHelper.Instance before Name is read.
                    info.RangeName = BusinessHelper.Instance(rangeList.FirstOrDefault(x => x.ID == info.RangeID)).Name;
                    info.CauseTypeName = BusinessHelper.Instance(causeTypeList.FirstOrDefault(x => x.ID == info.CauseTypeID)).Name;
                }
                dynamic data = new ExpandoObject();
                data.List = list;//案由列表
                data.Count = RecordCount;
                return Admin.GetSuccess("获取成功", data);
            }

            /// <summary>
            /// 删除案由
            /// </summary>
            internal string DeleteEasyCauseActions(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                // The out value replaces the raw request string, so only the parsed ID list
                // reaches DeleteByIDs. If parsing fails, the action reports a delete failure
                // without calling the DAL.
                if (!TryParseIDList(IDs, out IDs))
                {
                    return Admin.GetFaild("删除失败");
                }
                // The table name is passed in brackets as the delete target.
                bool result = DAL.CommonDAL.DeleteByIDs(IDs, "[m_easy_cause_action]");
                if (result)
                {
                    return Admin.GetSuccess("删除成功", "");
                }
                else
                {
                    return Admin.GetFaild("删除失败");
                }

            }

            /// <summary>
            /// 有责人列表
            /// </summary>
            internal string FindEasyRecordPage(int AdminID)
            {
                int Type = JobRequest.GetRequestInt("Type");
                int State = JobRequest.GetRequestInt("State");
                int DepartID = JobRequest.GetRequestInt("DepartID");
                PagerInfo pager = JobRequest.GetRequestPager();
                int RecordCount = 0;
                // Department, type and state filters are sent together with the calling admin's
                // ID.
                List<EasyInfo> list = DAL.EasyDAL.FindPage(DepartID, AdminID, Type, State, pager, out RecordCount);
                List<EasyCauseActionInfo> causeActionInfos = DAL.EasyCauseActionDAL.FindAll();
                // The department IDs of the page's rows are comma-joined, duplicates included. For
                // example, rows in departments 3, 3 and 8 give "3,3,8".
                var departIDs = string.Join(",", list.Select(x => x.DepartID).ToList());
                List<DepartInfo> departInfos = DAL.DepartDAL.FindListByIDs(departIDs);
                // Configuration row 1 supplies the bank name and account number used in the
                // payment instructions below.
                var configInfo = DAL.ConfigDAL.FindOneByID(1);
                foreach (var info in list)
                {
                    // The record's PersonType is used directly as the key into
                    // Util.Common.PersonType.
                    info.PersonTypeText = Util.Common.PersonType[info.PersonType];
                    info.CorrectContext = Util.Common.GetCorrect(info);
                    // PunishType 1 gives the warning text, and any other value gives the fine
                    // text.
                    info.PunishTypeText = info.PunishType == 1 ? "警告" : "罚款人民币";
                    // PerformType 1 means on-the-spot collection. PerformType 2 builds a deadline
                    // sentence from ExtendDate in yyyy-MM-dd format plus the configured bank name
                    // and number. Any other value leaves the text empty.
                    info.PerformTypeText = info.PerformType == 1 ? "当场收缴" : info.PerformType == 2 ? string.Format("要求你(单位)于{0}日前将罚款交至{1}:{2}", info.ExtendDate.ToString("yyyy-MM-dd"), configInfo.BankName, configInfo.BankNum) : "";
                    info.DepartName = BusinessHelper.Instance(departInfos.FirstOrDefault(x => x.ID == info.DepartID)).Name;
                }
                dynamic data = new ExpandoObject();
                data.List = list;
                data.Count = RecordCount;
                return Admin.GetSuccess("获取成功", data);
            }

            /// <summary>
            /// 获取停车详情
            /// </summary>
            internal string GetParkSignName(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                ParkInfo info = DAL.ParkDAL.FindOneByID(ID);
                dynamic data = new ExpandoObject();
                // Only the signer name is returned, not the rest of the parking record.
                data.SignName = info.SignName;
                return Admin.GetSuccess("获取成功", data);
            }
            /// <summary>
            /// 修改停车信息
            /// </summary>
            internal string EditParkInfo(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string RealName = JobRequest.GetRequestString("RealName");
                string Mobile = JobRequest.GetRequestString("Mobile");
                string IDCard = JobRequest.GetRequestString("IDCard");
                string HomeAddress = JobRequest.GetRequestString("HomeAddress");
                // The record is read before the edit, so its Mobile still holds the old number for
                // the comparison below.
                var park = DAL.ParkDAL.FindOneByID(ID);
                // The edit is keyed by the record's car number rather than its ID.
                var edited = DAL.ParkDAL.Edit(park.CarNum, RealName, Mobile, IDCard, HomeAddress);
                if (edited)
                {
                    // An SMS goes out only when the mobile number in the request differs from the
                    // stored one.
                    if (park.Mobile != Mobile)
                    {
                        // The template parameters are built as a JSON string by concatenation.
                        // CarType has "车" removed, CreateDate is formatted yyyy-MM-dd HH:mm, and
                        // Address has "河南省" removed. The last argument is the template code.
                        Common.SendSms(Mobile, "{\"CarType\":\"" + park.CarType.Replace("车", "") + "\",\"CarNum\":\"" + park.CarNum + "\",\"CreateDate\":\"" + park.CreateDate.ToString("yyyy-MM-dd HH:mm") + "\",\"Address\":\"" + park.Address.Replace("河南省", "") + "\"}", "SMS_276830065");
                    }

                    dynamic data = new ExpandoObject();
                    return Admin.GetSuccess("修改成功", data);
                }
                else
                {
                    return Admin.GetFaild("修改失败");
                }
            }

            /// <summary>
            /// 删除多个停车记录
            /// </summary>
            internal string DeleteParks(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                if (!TryParseIDList(IDs, out IDs))
                {
                    return Admin.GetFaild("删除失败");
                }
                bool result = DAL.CommonDAL.DeleteByIDs(IDs, "[m_park]");
                if (result)
                {
                    return Admin.GetSuccess("删除成功", "");
                }
                else
                {
                    return Admin.GetFaild("删除失败");
                }
            }

            /// <summary>
            /// 停车缴费
            /// </summary>
            internal string PayParkFine(int AdminID)
            {
                // A single record ID is read from "ID". The
                // signer name and mobile are taken from the RealName and Mobile fields.
                int ID = JobRequest.GetRequestInt("ID");
                string SignName = JobRequest.GetRequestString("RealName");
                string SignMobile = JobRequest.GetRequestString("Mobile");
                // The amount is read as a decimal from the PayMoney field.
                decimal Money = JobRequest.GetRequestDecimal("PayMoney");

                // The paying admin's ID is passed with the signer details and amount.
                bool result = DAL.ParkDAL.Pay(ID, AdminID, SignName, SignMobile, Money);
                if (result)
                {
                    return Admin.GetSuccess("缴费成功", "");
                }
                else
                {
                    return Admin.GetFaild("缴费失败");
                }
            }

            /// <summary>
            /// 停车处罚
            /// </summary>
            internal string PunishPark(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string SignName = JobRequest.GetRequestString("RealName");
                string SignMobile = JobRequest.GetRequestString("Mobile");
                var IDCard = JobRequest.GetRequestString("IDCard");
                var HomeAddress = JobRequest.GetRequestString("HomeAddress");

                // An empty name is rejected before any write to the database.
                if (SignName == "")
                {
                    return Admin.GetFaild("被处罚人不能为空");
                }
                // ChuFa records the penalty with the signer's name and mobile. Only after it
                // succeeds are the person details updated.
                var result = DAL.ParkDAL.ChuFa(ID, SignName, SignMobile);
                if (result)
                {

                    // The record is reloaded to get its car number, which Edit uses as its key.
                    var park = DAL.ParkDAL.FindOneByID(ID);
                    // The response reports success once ChuFa has succeeded, whatever this Edit
                    // returns.
                    result = DAL.ParkDAL.Edit(park.CarNum, SignName, SignMobile, IDCard, HomeAddress);
                    return Admin.GetSuccess("处罚成功", "");
                }
                else
                {
                    return Admin.GetFaild("处罚失败");
                }
            }

            /// <summary>
            /// 撤销停车记录
            /// </summary>
            internal string CancelPark(int AdminID)
            {
                // The single record ID is read as an integer from the field named IDs.
                int ID = JobRequest.GetRequestInt("IDs");
                ParkInfo model = DAL.ParkDAL.FindOneByID(ID);
                // Cancel is given the acting admin's ID along with the record ID.
                var result = DAL.ParkDAL.Cancel(ID, AdminID);
                if (result)
                {
                    dynamic data = new ExpandoObject();
                    return Admin.GetSuccess("撤销成功", data);
                }
                else
                {
                    return Admin.GetFaild("撤销失败");
                }
            }
        }
    }
}
