/*
 * Serves four admin API actions: sending a six-digit password-recovery SMS code to a registered
 * mobile under a daily cap, resolving which case systems an admin may open, and paging case lists
 * for the audit view and by state. Each method reads its parameters through JobRequest, loads data
 * through the DAL classes and wraps the result with GetSuccess or GetFaild into a response string.
 * The two list methods share one step: they join the cases' department IDs into a comma string,
 * load those departments in one call and copy each name into DepartName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DAL;
using Model;
using Util;
using System.Dynamic;
using BLL;

namespace UI.Tools
{
    public partial class API : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        private sealed partial class ApiActions
        {
            internal string SendBackPwdSmsCode(int AdminID)
            {
                string mobile = JobRequest.GetRequestString("Mobile");
                // The mobile must already belong to a user; a code is never sent to an unknown
                // number.
                bool b = UserDAL.CheckMobile(mobile);
                if (!b)
                {
                    return Common.GetFaild("该手机号不存在");
                }
                SmsCodeInfo model = SmsCodeDAL.FindOneByMobile(mobile);
                // The request is refused once five codes were sent today; the count itself is not
                // changed here.
                if (model.TodaySendCount >= 5)
                {
                    return Common.GetFaild("当日验证码接收数量已达到上限5条");
                }
                //发送随机六位数验证码
                byte[] randomBytes = new byte[4];
                using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                {
                    rng.GetBytes(randomBytes);
                }
                // The remainder falls in 0..899998, so the code always lies between 100000 and
                // 999998 and always has six digits; a remainder of 0 gives 100000.
                string code = (100000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 899999)).ToString();
                bool isSend = true;
                isSend = SmsCodeDAL.SmsCode(mobile, code);
                if (isSend)
                {
                    dynamic toClientStr = new ExpandoObject();
                    return Common.GetSuccess("发送成功", toClientStr);
                }
                else
                {
                    return Common.GetFaild("发送失败");
                }
            }

            internal string GetAdminInfo(int AdminID)
            {
                int CaseType = JobRequest.GetRequestInt("CaseType");
                AdminInfo AdminNow = AdminDAL.FindOneByID(AdminID);
                DepartInfo Admindepart = DepartDAL.FindOneByID(AdminNow.DepartID);
                RoleInfo AdminRole = RoleDAL.FindOneByID(AdminNow.RoleID);

                AdminNow.DepartName = Admindepart.Name;
                // An admin's own ModelPower, when not empty, replaces the role's value for the
                // rest of this method.
                if (AdminNow.ModelPower != "")
                {
                    AdminRole.ModelPower = AdminNow.ModelPower;
                }

                if (AdminRole.ModelPower.Trim() != "")
                {
                    // ModelPower is a comma list of CaseType numbers. A missing or unlisted
                    // CaseType falls back to the first entry, so with "3,5" a request for 4
                    // returns 3.
                    if (CaseType == 0 || !AdminRole.ModelPower.Split(',').Contains(CaseType.ToString()))
                    {
                        CaseType = DataConvert.ToInt(AdminRole.ModelPower.Split(',')[0]);
                    }

                }
                else
                {
                    // With no power at all CaseType stays 0, which is reported below as no system
                    // opened.
                    CaseType = 0;
                }

                List<object> SysList = new List<object>();
                // Only keys above zero that appear in the power list are offered, in the order
                // SysName yields its keys.
                foreach (var item in Common.SysName.Keys)
                {
                    if (item > 0 && AdminRole.ModelPower.Split(',').Contains(item.ToString()))
                    {
                        dynamic sysInfo = new ExpandoObject();
                        sysInfo.CaseType = item;
                        sysInfo.SysName = Common.SysName[item];
                        SysList.Add(sysInfo);
                    }
                }
                dynamic result = new ExpandoObject();
                result.Admin = AdminNow;
                result.SysName = CaseType == 0 ? "尚未开通任何系统" : Common.SysName[CaseType];
                result.SysList = SysList;
                result.CaseType = CaseType;
                return GetSuccess("获取成功", result);
            }

            internal string GetAuditCases(int AdminID)
            {
                PagerInfo pager = JobRequest.GetRequestPager();
                int auditCount = 0;
                int searchCount = 0;
                // Both queries use the same pager, so each supplies at most one page of its own
                // list.
                List<CaseInfo> list = CaseDAL.FindAuditPage(AdminID, 0, "", "", 12, pager, out auditCount);
                List<CaseInfo> orderList = CaseDAL.FindSearchPage(AdminID, 1, pager, out searchCount);
                List<CaseInfo> caseInfos = new List<CaseInfo>();
                List<int> ids = list.Select(x => x.ID).ToList();
                // Audit cases are flagged with Dot = 1 and come first; state-1 cases already among
                // them are skipped below, so no case appears twice.
                list.ForEach(x => x.Dot = 1);
                caseInfos.AddRange(list);
                foreach (var item in orderList)
                {
                    if (!ids.Contains(item.ID))
                    {
                        caseInfos.Add(item);
                    }
                }
                // One department query serves the whole page instead of one query per case.
                var departid = string.Join(",", caseInfos.Select(x => x.DepartID));
                List<DepartInfo> DepartList = DepartDAL.FindListByIDs(departid);
                foreach (var info in caseInfos)
                {
                    // FirstOrDefault gives null when a case's department is not in DepartList; the
                    // result passes through BusinessHelper.Instance before Name is read.
                    info.DepartName = BusinessHelper.Instance<DepartInfo>(DepartList.Where(x => x.ID == info.DepartID).FirstOrDefault()).Name;
                }
                dynamic waitOrder = new ExpandoObject();
                waitOrder.List = caseInfos;
                // Count is the audit total plus the state-1 total, a case this page finds on both
                // lists counted once.
                waitOrder.Count = auditCount + searchCount - orderList.Count(x => ids.Contains(x.ID));
                return Common.GetSuccess("获取成功", waitOrder);
            }

            internal string GetCasesByState(int AdminID)
            {
                int state = JobRequest.GetRequestInt("State");
                PagerInfo pager = JobRequest.GetRequestPager();
                int totalCount = 0;
                // State comes straight from the request and is passed on unchecked; totalCount is
                // the DAL's total for that state, not the length of this page.
                List<CaseInfo> caseList = CaseDAL.FindSearchPage(AdminID, state, pager, out totalCount);
                var depart = string.Join(",", caseList.Select(x => x.DepartID));
                List<DepartInfo> DepartList = DepartDAL.FindListByIDs(depart);
                foreach (var info in caseList)
                {
                    info.DepartName = BusinessHelper.Instance<DepartInfo>(DepartList.Where(x => x.ID == info.DepartID).FirstOrDefault()).Name;
                }
                dynamic Order = new ExpandoObject();
                Order.List = caseList;
                Order.Count = totalCount;
                return Common.GetSuccess("获取成功", Order);
            }
        }
    }
}
