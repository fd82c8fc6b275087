/*
 * Serves the admin handler's case actions: searching and paging cases, reminder counts and lists,
 * saving a case with an assigned number, deleting, settling, and renaming the cause action. Each
 * method reads its inputs from the current request through JobRequest and passes them, along with
 * the caller's AdminID, to the DAL or BLL classes. It then wraps the outcome with GetSuccess or
 * GetFaild into the string it returns. The config row with ID 1 supplies the numbering scheme
 * SaveCase uses to fill in a case number before inserting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;

using BLL;
using DAL;
using Util;
using Model;
using System.Dynamic;

namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            /// 主页-搜索
            /// </summary>
            internal string SearchCases(int AdminID)
            {
                // Every filter comes from the request. Zero or empty values are passed through
                // unchanged, and FindPage decides what they mean.
                int PersonType = JobRequest.GetRequestInt("PersonType");
                int State = JobRequest.GetRequestInt("State");
                int Year = JobRequest.GetRequestInt("Year");
                int DepartID = JobRequest.GetRequestInt("DepartID");
                int CauseActionID = JobRequest.GetRequestInt("CauseActionID");
                int CauseFromID = JobRequest.GetRequestInt("CauseFromID");
                int CauseTypeID = JobRequest.GetRequestInt("CauseTypeID");
                string ZBRRealName = JobRequest.GetRequestString("ZBRRealName");
                string XBRRealName = JobRequest.GetRequestString("XBRRealName");
                decimal MinMoney = JobRequest.GetRequestDecimal("MinMoney");
                decimal MaxMoney = JobRequest.GetRequestDecimal("MaxMoney");
                string Grade = JobRequest.GetRequestString("Grade");
                string LABeginDate = JobRequest.GetRequestString("LABeginDate");
                string LAEndDate = JobRequest.GetRequestString("LAEndDate");
                string JABeginDate = JobRequest.GetRequestString("JABeginDate");
                string JAEndDate = JobRequest.GetRequestString("JAEndDate");

                // The pager carries the page position from the request. totalCount and totalMoney
                // are passed by ref so FindPage can set the totals for the whole result, not just
                // this page.
                PagerInfo pager = JobRequest.GetRequestPager();
                int totalCount = 0;
                decimal totalMoney = 1;
                // Empty strings fill filter positions this search does not offer. AdminID goes
                // first so FindPage can scope the results to the calling admin.
                var list = CaseDAL.FindPage(AdminID, Year, DepartID, CauseActionID, CauseFromID, CauseTypeID, MinMoney, MaxMoney, ZBRRealName, XBRRealName, "", Grade, "", PersonType, State, "", "", LABeginDate, LAEndDate, JABeginDate, JAEndDate, pager, ref totalCount, ref totalMoney);
                // Departments and cause actions are loaded in one call each, using the IDs on this
                // page joined with commas. For example, rows with DepartID 3, 5, 3 give "3,5,3",
                // so no query runs per row.
                var departList = DepartDAL.FindListByIDs(string.Join(",", list.Select(x => x.DepartID)));
                var causeActionList = CauseActionDAL.FindListByIDs(string.Join(",", list.Select(x => x.CauseActionID)));
                var causeTypeList = CauseTypeDAL.FindAll();
                var config = ConfigDAL.FindOneByID(1);

                foreach (var info in list)
                {
                    // The cause type is found through the case's cause action (its CauseTypeID),
                    // not from the case itself. All lookups match against the lists preloaded
                    // above.
                    var causeaction = BusinessHelper.Instance(causeActionList.FirstOrDefault(x => x.ID == info.CauseActionID));
                    var causetype = BusinessHelper.Instance(causeTypeList.FirstOrDefault(x => x.ID == causeaction.CauseTypeID));
                    info.DepartName = BusinessHelper.Instance(departList.FirstOrDefault(x => x.ID == info.DepartID)).Name;
                    info.CauseTypeName = causetype.Name;
                    // Builds the display number from the department document prefix, the year of
                    // OrderDate and the case Num. For example, DocNum D, year Y and Num 0012 give
                    // "D〔Y〕第0012号".
                    info.NumText = info.DocNum + "〔" + info.OrderDate.Year + "〕第" + info.Num + "号";
                }

                dynamic totalRow = new ExpandoObject();
                // The totals are sent as HTML font markup with red or blue classes for the page to
                // render. Money is formatted to two decimals, so 1234.5 becomes "1234.50".
                totalRow.TotalMoney = string.Format("<font class='red'>{0}</font>", totalMoney.ToString("0.00"));
                totalRow.TotalCount = string.Format("<font class='blue'>{0}</font>", totalCount);

                dynamic model = new ExpandoObject();
                model.List = list;
                // Count is the total across all pages from FindPage, not the number of rows in
                // List.
                model.Count = totalCount;
                model.TotalRow = totalRow;

                return GetSuccess("获取成功", model);
            }

            /// <summary>
            /// 主页-待审核数量
            /// </summary>
            internal string GetRemindCounts(int AdminID)
            {
                // Both counts are scoped to the calling admin and returned together for the home
                // page badges.
                int AuditCount = CaseDAL.FindAuditCount(AdminID);
                int RemindCount = HasReadDAL.FindRemindCount(AdminID);

                dynamic model = new ExpandoObject();
                model.AuditCount = AuditCount;
                model.RemindCount = RemindCount;

                return GetSuccess("获取成功", model);
            }

            /// <summary>
            /// 主页-即将到期
            /// </summary>
            internal string GetRemindList(int AdminID)
            {
                var list = CaseDAL.FindListOfRemind(AdminID);
                foreach (var info in list)
                {
                    // PunishDown is computed per case by CaseDAL.GetPunishDown with a second
                    // argument of 0. This is one call per row in the reminder list.
                    info.PunishDown = CaseDAL.GetPunishDown(info, 0);
                }

                dynamic model = new ExpandoObject();
                model.List = list;

                return GetSuccess("获取成功", model);
            }

            /// <summary>
            /// 案件信息-，保存
            /// </summary>
            internal string SaveCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int Type = JobRequest.GetRequestInt("Type");
                int CauseActionID = JobRequest.GetRequestInt("CauseActionID");
                int PersonType = JobRequest.GetRequestInt("PersonType");
                string Num = JobRequest.GetRequestString("Num");
                string RealName = JobRequest.GetRequestString("RealName");
                string LegalName = JobRequest.GetRequestString("LegalName");
                DateTime Birthday = JobRequest.GetRequestDateTime("Birthday");
                string WorkUnit = JobRequest.GetRequestString("WorkUnit");
                string Sex = JobRequest.GetRequestString("Sex");
                int Age = JobRequest.GetRequestInt("Age");
                string CardType = JobRequest.GetRequestString("CardType");
                string IDCard = JobRequest.GetRequestString("IDCard");
                string CreditCode = JobRequest.GetRequestString("CreditCode");
                string Duty = JobRequest.GetRequestString("Duty");
                string Mobile = JobRequest.GetRequestString("Mobile");
                string Address = JobRequest.GetRequestString("Address");
                string WorkAddress = JobRequest.GetRequestString("WorkAddress");
                DateTime LADate = JobRequest.GetRequestDateTime("LADate");
                DateTime AFDate = JobRequest.GetRequestDateTime("AFDate");
                string AFAddress = JobRequest.GetRequestString("AFAddress");
                DateTime XQGZDate = JobRequest.GetRequestDateTime("XQGZDate");
                DateTime ZCZFDate = JobRequest.GetRequestDateTime("ZCZFDate");
                string ZLGZQSQK = JobRequest.GetRequestString("ZLGZQSQK");
                string WFQK = JobRequest.GetRequestString("WFQK");
                string ZBRRealName = JobRequest.GetRequestString("ZBRRealName");
                string ZBRLawNum = JobRequest.GetRequestString("ZBRLawNum");
                string XBRRealName = JobRequest.GetRequestString("XBRRealName");
                string XBRLawNum = JobRequest.GetRequestString("XBRLawNum");
                string XBRRealName2 = JobRequest.GetRequestString("XBRRealName2");
                string XBRLawNum2 = JobRequest.GetRequestString("XBRLawNum2");
                string CBJGRealName = JobRequest.GetRequestString("CBJGRealName");
                string CBJGLawNum = JobRequest.GetRequestString("CBJGLawNum");
                string FGLDRealName = JobRequest.GetRequestString("FGLDRealName");
                string FGLDLawNum = JobRequest.GetRequestString("FGLDLawNum");
                string DWLDRealName = JobRequest.GetRequestString("DWLDRealName");
                string DWLDLawNum = JobRequest.GetRequestString("DWLDLawNum");
                string FZJGRealName = JobRequest.GetRequestString("FZJGRealName");
                string FZJGLawNum = JobRequest.GetRequestString("FZJGLawNum");
                string XZJGRealName = JobRequest.GetRequestString("XZJGRealName");
                string XZJGLawNum = JobRequest.GetRequestString("XZJGLawNum");

                // The admin's department supplies the case's DepartID, its DocNum and the parts of
                // the number prefix. Config row 1 selects the numbering scheme through NumType.
                AdminInfo aInfo = AdminDAL.FindOneByID(AdminID);
                DepartInfo dInfo = DepartDAL.FindOneByID(aInfo.DepartID);
                var config = ConfigDAL.FindOneByID(1);
                var causeaction = CauseActionDAL.FindOneByID(CauseActionID);

                CaseInfo caseinfo = CaseDAL.FindOneByNum(config.NumType, aInfo.DepartID, Num);
                // Rejects a number that already belongs to a different case within the scope
                // FindOneByNum uses for this NumType. For a new case (ID 0) any match fails. When
                // Num is empty the check is skipped.
                if (caseinfo.ID != ID && caseinfo.ID > 0 && !string.IsNullOrEmpty(Num))
                {
                    return GetFaild("编号【" + Num + "】已存在");
                }

                #region 编号

                // Under NumType 1 the department Num becomes part of the case number, so it is
                // refused when it is non-empty and not numeric.
                if (config.NumType == 1)
                {
                    if (dInfo.Num != "" && !Validator.IsNumber(dInfo.Num))
                    {
                        return GetFaild("部门编号不能是字符");
                    }
                }

                // date starts as now. FindDeleteNum may replace it through ref, and whatever it
                // holds becomes the case's OrderDate.
                DateTime date = DateTime.Now;
                int maxNum = 0;
                // Numbers are generated only for new cases. An edit keeps the Num submitted in the
                // request.
                if (ID == 0)
                {
                    // A number freed by a deleted case is reused before a new one is generated.
                    string delNum = CaseDAL.FindDeleteNum(config.NumType, aInfo.DepartID, ref date);
                    if (delNum == "")
                    {
                        // NumType 1 and 4 take the maximum per department, while 2 and 3 take it
                        // across all cases. Only 1 and 2 put the two-digit year in front of the
                        // first number, and only 1 also adds the department Num.
                        if (config.NumType == 1)
                        {
                            maxNum = CaseDAL.MaxNum(aInfo.DepartID);
                            if (maxNum == 0)
                            {
                                // First number under NumType 1: with ZeroCount 4, CaseFirstNum "1"
                                // and department Num "07", the result is yy + "07" + "0001".
                                Num = date.ToString("yy") + dInfo.Num + dInfo.CaseFirstNum.PadLeft(config.ZeroCount, '0');
                            }
                            else
                            {
                                // Later numbers are the maximum plus one, left-padded. For
                                // example, maxNum 12 with ZeroCount 4 gives "0013". Padding has no
                                // effect once the number is longer than ZeroCount, as with the
                                // year-prefixed forms.
                                Num = (maxNum + 1).ToString().PadLeft(config.ZeroCount, '0');
                            }
                        }
                        else if (config.NumType == 2)
                        {
                            maxNum = CaseDAL.MaxNum();
                            if (maxNum == 0)
                            {
                                // NumType 2 drops the department Num: yy followed by the padded
                                // CaseFirstNum.
                                Num = date.ToString("yy") + dInfo.CaseFirstNum.PadLeft(config.ZeroCount, '0');
                            }
                            else
                            {
                                Num = (maxNum + 1).ToString().PadLeft(config.ZeroCount, '0');
                            }
                        }
                        else if (config.NumType == 3)
                        {
                            maxNum = CaseDAL.MaxNum();
                            if (maxNum == 0)
                            {
                                // NumType 3 has no prefix. The first number is just CaseFirstNum
                                // padded to ZeroCount, counted across all cases.
                                Num = dInfo.CaseFirstNum.PadLeft(config.ZeroCount, '0');
                            }
                            else
                            {
                                Num = (maxNum + 1).ToString().PadLeft(config.ZeroCount, '0');
                            }
                        }
                        else if (config.NumType == 4)
                        {
                            maxNum = CaseDAL.MaxNum(aInfo.DepartID);
                            if (maxNum == 0)
                            {
                                // NumType 4 is like 3 but counts the maximum within the admin's
                                // department only.
                                Num = dInfo.CaseFirstNum.PadLeft(config.ZeroCount, '0');
                            }
                            else
                            {
                                Num = (maxNum + 1).ToString().PadLeft(config.ZeroCount, '0');
                            }
                        }
                    }
                    else
                    {
                        // The reused number is taken as it is, and date already holds the value
                        // FindDeleteNum returned for it.
                        Num = delNum;
                    }
                }

                #endregion

                int result = 0;
                // The office contact fields are copied from the admin rather than the request.
                // State is set to 1 and OrderDate to date on both insert and edit.
                CaseInfo info = new CaseInfo
                {
                    ID = ID,
                    AdminID = AdminID,
                    DepartID = aInfo.DepartID,
                    CauseActionID = CauseActionID,
                    CauseActionName = causeaction.Name,
                    PersonType = PersonType,
                    Num = Num,
                    DocNum = dInfo.DocNum,
                    RealName = RealName,
                    LegalName = LegalName,
                    Birthday = Birthday,
                    WorkUnit = WorkUnit,
                    Sex = Sex,
                    Age = Age,
                    CardType = CardType,
                    IDCard = IDCard,
                    CreditCode = CreditCode,
                    Duty = Duty,
                    Mobile = Mobile,
                    Address = Address,
                    WorkAddress = WorkAddress,
                    LADate = LADate,
                    AFDate = AFDate,
                    AFAddress = AFAddress,
                    XQGZDate = XQGZDate,
                    ZCZFDate = ZCZFDate,
                    ZLGZQSQK = ZLGZQSQK,
                    WFQK = WFQK,
                    ZBRRealName = ZBRRealName,
                    ZBRLawNum = ZBRLawNum,
                    XBRRealName = XBRRealName,
                    XBRLawNum = XBRLawNum,
                    XBRRealName2 = XBRRealName2,
                    XBRLawNum2 = XBRLawNum2,
                    CBJGRealName = CBJGRealName,
                    CBJGLawNum = CBJGLawNum,
                    FGLDRealName = FGLDRealName,
                    FGLDLawNum = FGLDLawNum,
                    DWLDRealName = DWLDRealName,
                    DWLDLawNum = DWLDLawNum,
                    FZJGRealName = FZJGRealName,
                    FZJGLawNum = FZJGLawNum,
                    XZJGRealName = XZJGRealName,
                    XZJGLawNum = XZJGLawNum,
                    OfficeRealName = aInfo.OfficeRealName,
                    OfficeMobile = aInfo.OfficeMobile,
                    OfficeAddress = aInfo.OfficeAddress,
                    Type = Type,
                    State = 1,
                    OrderDate = date
                };
                // ID 0 means a new record and anything else edits the existing one. A positive
                // result counts as success and is returned as the response data.
                if (ID == 0)
                {
                    result = CaseDAL.Save(info);
                }
                else
                {
                    result = CaseDAL.Edit(info);
                }

                if (result > 0)
                {
                    return GetSuccess("保存成功", result);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// 案件信息-删除
            /// </summary>
            internal string DeleteCases(int AdminID)
            {
                int IDs = JobRequest.GetRequestInt("IDs");
                // CaseBLL.Delete builds the full response string itself, so it is returned
                // directly.
                return CaseBLL.Delete(AdminID, IDs);
            }

            /// <summary>
            /// 案件信息-案件结案
            /// </summary>
            internal string SettleCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                var info = CaseBLL.FindOneByID(ID);
                // Settling passes AdminID along with the case ID, and Settle's boolean picks the
                // success or failure message.
                bool result = CaseDAL.Settle(ID, AdminID);
                if (result)
                {
                    return GetSuccess("结案成功", "");
                }
                else
                {
                    return GetFaild("结案失败");
                }
            }

            /// <summary>
            /// 修改案件-案由
            /// </summary>
            internal string UpdateCauseActionName(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string CauseActionName = JobRequest.GetRequestString("CauseActionName");

                // && short-circuits, so the m_case column CauseActionName is written only when
                // IsVisible confirms this admin can see the case. Either step failing gives the
                // same failure message.
                bool result = CaseDAL.IsVisible(ID, AdminID) && CommonDAL.UpdateColumnByID(ID, "CauseActionName", CauseActionName, "m_case");
                if (result)
                {
                    return GetSuccess("修改成功", "");
                }
                else
                {
                    return GetFaild("修改失败");
                }
            }
        }
    }
}
