/*
 * Builds the data a client needs to show one simplified case document. It loads the case record
 * for the requested ID, the calling admin, the config row with ID 1 and every cause action. It
 * then fills empty fields with defaults and fills config text templates by replacing {{...}}
 * placeholders with case values. Type 1 records fill one group of template texts and Type 2
 * records another; any other Type fills neither. Everything is gathered into an ExpandoObject and
 * returned through GetSuccess.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Model;
using DAL;
using Util;
using BLL;
using System.Dynamic;
using Newtonsoft.Json;

namespace UI.Tools
{
    /// <summary>
    /// API 的摘要说明。
    /// </summary>
    public partial class API : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class ApiActions
        {
            /// <summary>
            /// Reads the record for the request's ID; the records the rest of the method reads all
            /// come from these four loads.
            /// </summary>
            internal string BuildEasyDocument(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                var info = EasyDAL.FindOneByID(ID);
                var admin = AdminDAL.FindOneByID(AdminID);
                var config = ConfigDAL.FindOneByID(1);

                var easyCauseActionList = EasyCauseActionDAL.FindAll();
                var userList = new List<UserInfo>();
                // Picks the cause action whose ID equals the record's EasyCauseActionID, passing
                // the match (null when none matches) through BusinessHelper.Instance; its RangeID
                // is read later in the Type 2 branch.
                var easyCauseAction = BusinessHelper.Instance(easyCauseActionList.FirstOrDefault(x => x.ID == info.EasyCauseActionID));

                // A new document (ID 0) takes its department from the admin rather than from the
                // record, so the user list reflects the caller's department.
                var departID = ID == 0 ? admin.DepartID : info.DepartID;

                // A zero in any of these five type fields becomes 1 so the client always sees a
                // selection. Nothing is saved here, so these defaults only change the returned
                // data.
                if (info.PersonType == 0)
                    info.PersonType = 1;
                if (info.CorrectType == 0)
                    info.CorrectType = 1;
                if (info.ExecuteType == 0)
                    info.ExecuteType = 1;
                if (info.PunishType == 0)
                    info.PunishType = 1;
                if (info.PerformType == 0)
                    info.PerformType = 1;
                // Only an exact empty string falls back to the admin's office contact; a null
                // value stays null.
                if (info.OfficeRealName == "")
                    info.OfficeRealName = admin.OfficeRealName;
                if (info.OfficeMobile == "")
                    info.OfficeMobile = admin.OfficeMobile;
                if (info.OfficeAddress == "")
                    info.OfficeAddress = admin.OfficeAddress;
                // Keeps only users with IsShow 1 in the chosen department, and widens to all such
                // users when the department has none.
                userList = UserDAL.FindListByDepartID(departID).Where(x => x.IsShow == 1).ToList();

                if (userList.Count() == 0)
                    userList = UserDAL.FindAll().Where(x => x.IsShow == 1).ToList();

                // Appends the law number to each display name, e.g. RealName A with LawNum 123
                // becomes A-123, while an empty LawNum leaves the name as is.
                userList.ForEach(x => x.RealName = x.RealName + (x.LawNum == "" ? "" : "-" + x.LawNum));

                dynamic Info = new ExpandoObject();
                // CanDelete starts at 1 and is cleared below only for one role.
                Info.CanDelete = 1;

                if (info.Type == 1)
                {
                    // AFDate is written in the Chinese year-month-day-hour-minute pattern before
                    // it is placed in the template.
                    Info.EasyZeGai1 = config.EasyZeGai1.Replace("{{AFDate}}", info.AFDate.ToString("yyyy年MM月dd日HH时mm分")).Replace("{{AFAddress}}", info.AFAddress).Replace("{{EasyCauseActionName}}", info.EasyCauseActionName).Replace("{{Violated}}", info.Violated).Replace("{{LegalBasis}}", info.LegalBasis);
                    Info.EasyZeGai2 = Common.GetCorrect(info);
                    Info.EasyZeGai3 = config.EasyZeGai2.Replace("{{Government}}", config.Government).Replace("{{Courthouse}}", config.Courthouse);
                }
                if (info.Type == 2)
                {
                    // TrimEnd removes every trailing ASCII comma and then every trailing Chinese
                    // comma from Brief before a single Chinese comma joins it to the filled
                    // template. {{Defense}} becomes Defense and Accept joined by a Chinese comma,
                    // and {{Measure}} joins the range measure for the cause action, the regulation
                    // that RangeBLL.FindRegular finds in LegalBasis, and Measure after
                    // Common.TrimEndChar.
                    Info.EasyChuFa1 = info.Brief.TrimEnd(',').TrimEnd('，') + "，" + config.EasyChuFa1.Replace("{{AFDate}}", info.AFDate.ToString("yyyy年MM月dd日HH时mm分")).Replace("{{AFAddress}}", info.AFAddress).Replace("{{EasyCauseActionName}}", info.EasyCauseActionName)
                                   .Replace("{{Violated}}", info.Violated).Replace("{{Defense}}", info.Defense + "，" + info.Accept).Replace("{{Measure}}", RangeBLL.GetMeasure(easyCauseAction.RangeID) + RangeBLL.FindRegular(info.LegalBasis) + Common.TrimEndChar(info.Measure))
                                   .Replace("{{Grade}}", info.Grade);

                    Info.EasyChuFa2 = config.EasyChuFa2.Replace("{{LegalBasis}}", info.LegalBasis);
                    // PunishType 1 gives a fixed warning line. Any other value gives a fine line:
                    // the amount from Common.MoneyToChinese, then the same amount in digits after
                    // a yuan sign.
                    Info.EasyChuFa3 = info.PunishType == 1 ? "警告。" : "罚款人民币：" + Common.MoneyToChinese(info.PunishMoney) + "（¥" + info.PunishMoney + "元）。";
                    Info.EasyChuFa4 = "";
                    Info.EasyChuFa5 = config.EasyChuFa3.Replace("{{Government}}", config.Government).Replace("{{Courthouse}}", config.Courthouse);
                }
                // Only admins whose RoleID equals AuditNum.One lose CanDelete, and only once
                // Common.DateDiff in "M" units between CreateDate and now exceeds 20.
                if (admin.RoleID == AuditNum.One)
                {
                    if (Common.DateDiff(info.CreateDate, DateTime.Now, "M") > 20)
                    {
                        Info.CanDelete = 0;
                    }
                }

                // The stored DocNum acts as a prefix. It is followed by the Type 1 word or the
                // other word, then the year of OrderDate in Chinese brackets, then Num.
                info.DocNum = info.DocNum + (info.Type == 1 ? "责(限)改通字" : "当罚决字") + "〔" + info.OrderDate.Year + "〕第" + info.Num + "号";
                Info.Info = info;
                Info.EasyCauseAction = easyCauseAction;
                Info.EasyCauseActionList = easyCauseActionList;
                Info.UserList = userList;
                Info.BankName = config.BankName;
                Info.BankNum = config.BankNum;
                Info.ComName = config.ComName;
                // Chapter is a seal image URL built from Common.Domain.
                Info.Chapter = Common.Domain + "/img/zhang2.png";
                Info.EasyPrint = config.EasyPrint;

                return GetSuccess("获取成功", Info);
            }
        }
    }
}
