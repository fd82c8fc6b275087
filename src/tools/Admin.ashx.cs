/*
 * Serves an ASP.NET HTTP handler that routes each request by its Act parameter to one method of a
 * nested singleton action class, and writes the returned text back as text/plain. ProcessRequest
 * first requires Common.CheckSign to pass. It then runs the action with an admin ID of 0 when Act
 * is listed in Common.NoCheckToken. Otherwise it resolves the Token parameter to an admin ID
 * through AdminDAL.CheckToken and rejects the call when that yields 0. Every action takes that
 * admin ID and returns the complete response string, which the GetSuccess and GetFaild wrappers
 * around Common help build. FindAdmins shows the pattern: a paged query, filtering rows by caller,
 * in-memory lookup joins and an expando result.
 */
using BLL;
using DAL;
using Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Dynamic;
using System.Web;
using Util;
using System.Data;
using Newtonsoft.Json.Converters;

namespace UI.Tools
{
    /// <summary>
    /// Admin 的摘要说明
    /// </summary>
    public partial class Admin : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        /// <summary>
        /// Maps each Act value to an action on the shared AdminActions.Instance; each delegate
        /// receives the caller's admin ID and returns the whole response body. Keys use the default
        /// case-sensitive comparer, so "find_admin" matches nothing and gets the generic failure. A
        /// duplicate key here would throw during type initialization, making every dispatch fail,
        /// so new keys must be unique. Several keys map to differently named methods, such as
        /// Upload_Img to SaveAnnex, so trace client calls by key.
        /// </summary>
        private static Dictionary<string, Func<int, string>> Handlers = new Dictionary<string, Func<int, string>> {
            { "Find_Admin", AdminActions.Instance.FindAdmins },
            { "Save_Admin", AdminActions.Instance.SaveAdmin },
            { "Login", AdminActions.Instance.LoginAdmin },
            { "Update_Pwd", AdminActions.Instance.ChangeAdminPassword },
            { "Delete_Admin", AdminActions.Instance.DeleteAdmins },
            { "Update_AdminInfo", AdminActions.Instance.UpdateAdminProfile },
            { "Change_Edition", AdminActions.Instance.SwitchAdminEdition },
            { "Power_Admin", AdminActions.Instance.SetAdminPower },
            { "ModelPower_Admin", AdminActions.Instance.SetAdminModelPower },
            { "Find_User", AdminActions.Instance.ListUsers },
            { "Save_User", AdminActions.Instance.SaveUser },
            { "Delete_User", AdminActions.Instance.DeleteUsers },
            { "Export_User", AdminActions.Instance.ExportUsersToExcel },
            { "Update_UserRole", AdminActions.Instance.UpdateUserRole },
            { "Find_Service", AdminActions.Instance.ListServices },
            { "Save_Service", AdminActions.Instance.SaveService },
            { "Delete_Service", AdminActions.Instance.DeleteServices },
            { "Find_Ad", AdminActions.Instance.ListAds },
            { "Save_Ad", AdminActions.Instance.SaveAd },
            { "Delete_Ad", AdminActions.Instance.DeleteAds },
            { "Find_Category", AdminActions.Instance.GetCategoryList },
            { "Save_Category", AdminActions.Instance.SaveCategory },
            { "Delete_Category", AdminActions.Instance.DeleteCategories },
            { "Find_News", AdminActions.Instance.GetNewsPage },
            { "Save_News", AdminActions.Instance.SaveNews },
            { "Delete_News", AdminActions.Instance.DeleteNews },
            { "Find_Product", AdminActions.Instance.GetProductPage },
            { "Save_Product", AdminActions.Instance.SaveProduct },
            { "Delete_Product", AdminActions.Instance.DeleteProducts },
            { "Find_NewsType", AdminActions.Instance.GetNewsTypePage },
            { "Save_NewsType", AdminActions.Instance.SaveNewsType },
            { "Delete_NewsType", AdminActions.Instance.DeleteNewsTypes },
            { "Find_Menu", AdminActions.Instance.GetMenuTree },
            { "Save_Menu", AdminActions.Instance.SaveMenu },
            { "Delete_Menu", AdminActions.Instance.DeleteMenu },
            { "Update_IsShow", AdminActions.Instance.UpdateIsShow },
            { "Find_Btns", AdminActions.Instance.GetBtnsList },
            { "Save_Btns", AdminActions.Instance.SaveBtns },
            { "Delete_Btns", AdminActions.Instance.DeleteBtns },
            { "Find_Upgrade", AdminActions.Instance.GetUpgradePage },
            { "Save_Upgrade", AdminActions.Instance.SaveUpgrade },
            { "Delete_Upgrade", AdminActions.Instance.DeleteUpgrade },
            { "Find_Depart", AdminActions.Instance.GetDepartPage },
            { "Save_Depart", AdminActions.Instance.SaveDepart },
            { "Delete_Depart", AdminActions.Instance.DeleteDeparts },
            { "UpdateFirstNum", AdminActions.Instance.UpdateDepartColumn },
            { "Find_CauseType", AdminActions.Instance.GetCauseTypePage },
            { "Save_CauseType", AdminActions.Instance.SaveCauseType },
            { "Delete_CauseType", AdminActions.Instance.DeleteCauseTypes },
            { "Find_TotalCauseAction", AdminActions.Instance.GetCauseActions },
            { "Find_CauseAction", AdminActions.Instance.GetCauseActionPage },
            { "Save_CauseAction", AdminActions.Instance.SaveCauseAction },
            { "Delete_CauseAction", AdminActions.Instance.DeleteCauseActions },
            { "Find_Range", AdminActions.Instance.GetRangePage },
            { "Save_Range", AdminActions.Instance.SaveRange },
            { "Delete_Range", AdminActions.Instance.DeleteRanges },
            { "Find_Case", AdminActions.Instance.BuildCaseListResult },
            { "Find_CaseAuditList", AdminActions.Instance.BuildAuditListResult },
            { "Find_CaseSearchList", AdminActions.Instance.BuildPersonCaseListResult },
            { "Find_CaseStatisticsList", AdminActions.Instance.SearchCases },
            { "Find_AuditCount", AdminActions.Instance.GetRemindCounts },
            { "Find_CaseRemind", AdminActions.Instance.GetRemindList },
            { "Save_Case", AdminActions.Instance.SaveCase },
            { "Delete_Case", AdminActions.Instance.DeleteCases },
            { "Settle_Case", AdminActions.Instance.SettleCase },
            { "Update_CauseAction", AdminActions.Instance.UpdateCauseActionName },
            { "Upload_Img", AdminActions.Instance.SaveAnnex },
            { "CancelSettle_Case", AdminActions.Instance.CancelSettle },
            { "Cancel_Audit", AdminActions.Instance.CancelAudit },
            { "Save_CaseXczpjsm", AdminActions.Instance.SavePhotoRecord },
            { "Save_CaseZjzpdjb", AdminActions.Instance.SaveCollectRecord },
            { "Save_CaseAjysspb", AdminActions.Instance.SaveReviewApproval },
            { "Save_CaseAjysh", AdminActions.Instance.SaveCaseTransfer },
            { "Save_CaseLaspb", AdminActions.Instance.SaveFilingApproval },
            { "Save_CaseDcxwtzs", AdminActions.Instance.SaveInvestigationNotice },
            { "Save_CaseAjdczjbg", AdminActions.Instance.SaveInvestigationReport },
            { "Save_CaseXzcfgzspb", AdminActions.Instance.SaveCaseXzcfgzspb },
            { "Save_CaseXzcfsxgzs", AdminActions.Instance.SaveCaseXzcfsxgzs },
            { "Save_CaseXqccgzspb", AdminActions.Instance.SaveCaseXqccgzspb },
            { "Save_CaseTztzs", AdminActions.Instance.SaveCaseTztzs },
            { "Save_CaseCssbtzfhyjs", AdminActions.Instance.SaveCaseCssbtzfhyjs },
            { "Save_CaseXzcfjdspb", AdminActions.Instance.SaveXzcfjdspbAudit },
            { "Save_CaseXzcfjds", AdminActions.Instance.SaveXzcfjds },
            { "Save_CaseXqccjdspb", AdminActions.Instance.SaveXqccjdspbAudit },
            { "Save_CaseXqccjds", AdminActions.Instance.SaveXqccjds },
            { "Save_CaseZybyfqspb", AdminActions.Instance.SaveZybyfqspbAudit },
            { "Save_CaseZyfqjntzs", AdminActions.Instance.SaveZyfqjntzs },
            { "Save_CaseByfqjntzs", AdminActions.Instance.SaveByfqjntzs },
            { "Save_CaseAjjaspb", AdminActions.Instance.SaveCaseAjjaspb },
            { "Save_CaseLatzs", AdminActions.Instance.SaveCaseLatzs },
            { "Save_CaseZlxqgztzs", AdminActions.Instance.SaveCaseZlxqgztzs },
            { "Save_CaseXqtgcltzs", AdminActions.Instance.SaveCaseXqtgcltzs },
            { "Save_CaseZgfcyjs", AdminActions.Instance.SaveCaseZgfcyjs },
            { "Save_CaseQzd", AdminActions.Instance.SaveCaseQzd },
            { "Save_CaseDzsjzjtqbl", AdminActions.Instance.SaveCaseDzsjzjtqbl },
            { "Save_CaseSddzjfsqrs", AdminActions.Instance.SaveCaseSddzjfsqrs },
            { "Save_CaseFgtzs", AdminActions.Instance.SaveCaseFgtzs },
            { "Save_CaseXzdch", AdminActions.Instance.SaveCaseXzdch },
            { "Save_CaseXckyt", AdminActions.Instance.SaveCaseXckyt },
            { "Save_CaseByxzcfsxgzs", AdminActions.Instance.SaveCaseByxzcfsxgzs },
            { "Save_CaseByxzcfjds", AdminActions.Instance.SaveCaseByxzcfjds },
            { "Save_CaseXzjdlxcgs", AdminActions.Instance.SaveCaseXzjdlxcgs },
            { "Save_CaseJcfkspb", AdminActions.Instance.SaveCaseJcfkspb },
            { "Save_CaseJcfkjds", AdminActions.Instance.SaveCaseJcfkjds },
            { "Save_CaseXxdjbczjspb", AdminActions.Instance.SaveCaseXxdjbczjspb },
            { "Save_CaseXcjckybl", AdminActions.Instance.SaveCaseXcjckybl },
            { "Save_CaseBysltztzs", AdminActions.Instance.SaveCaseBysltztzs },
            { "Save_CaseQzzxsqs", AdminActions.Instance.SaveCaseQzzxsqs },
            { "Save_CaseXxdjbccljds", AdminActions.Instance.SaveCaseXxdjbccljds },
            { "Save_CaseZdfzajjttljl", AdminActions.Instance.SaveCaseZdfzajjttljl },
            { "Save_CaseDcxwbl", AdminActions.Instance.SaveCaseDcxwbl },
            { "Save_CaseZlgzqkfcjl", AdminActions.Instance.SaveRecheck },
            { "Save_CaseFzshyjs", AdminActions.Instance.SaveReviewOpinion },
            { "Export_AuditCase", AdminActions.Instance.ExportCaseList },
            { "Export_StatisticsCase", AdminActions.Instance.ExportCaseStatistics },
            { "Cancel_CaseLaspb", AdminActions.Instance.CancelLaspbAudit },
            { "Cancel_CaseAjysspb", AdminActions.Instance.CancelAjysspbAudit },
            { "Cancel_CaseXzcfgzspb", AdminActions.Instance.CancelXzcfgzspbAudit },
            { "Cancel_CaseXzcfjdspb", AdminActions.Instance.CancelXzcfjdspbAudit },
            { "Cancel_CaseZybyfqspb", AdminActions.Instance.CancelZybyfqspbAudit },
            { "Cancel_CaseAjjaspb", AdminActions.Instance.CancelAjjaspbAudit },
            { "Cancel_CaseXxdjbczjspb", AdminActions.Instance.CancelXxdjbczjspbAudit },
            { "Cancel_CaseJcfkspb", AdminActions.Instance.CancelJcfkspbAudit },
            { "Find_SheetMenu", AdminActions.Instance.LoadMenuTree },
            { "Save_SheetMenu", AdminActions.Instance.SaveSheetMenu },
            { "Delete_SheetMenu", AdminActions.Instance.DeleteMenus },
            { "Move_SheetMenu", AdminActions.Instance.MoveMenu },
            { "Update_NoteNum", AdminActions.Instance.UpdateMenuNote },
            { "Update_IsRequired", AdminActions.Instance.SetColumnRequired },
            { "Find_CauseFrom", AdminActions.Instance.ListCauseFrom },
            { "Save_CauseFrom", AdminActions.Instance.SaveCauseFrom },
            { "Delete_CauseFrom", AdminActions.Instance.DeleteCauseFrom },
            { "Find_HasRead", AdminActions.Instance.GetHasReadPage },
            { "Save_HasRead", AdminActions.Instance.SaveHasRead },
            { "Delete_HasRead", AdminActions.Instance.DeleteHasRead },
            { "Find_AuditRecord", AdminActions.Instance.GetAuditRecordPage },
            { "Save_AuditRecord", AdminActions.Instance.SaveAuditRecord },
            { "Delete_AuditRecord", AdminActions.Instance.DeleteAuditRecords },
            { "Find_Guide", AdminActions.Instance.GetGuidePage },
            { "Save_Guide", AdminActions.Instance.SaveGuide },
            { "Delete_Guide", AdminActions.Instance.DeleteGuides },
            { "Find_Park", AdminActions.Instance.GetParkPage },
            { "Save_Park", AdminActions.Instance.SavePark },
            { "Edit_Park", AdminActions.Instance.EditParkInfo },
            { "Delete_Park", AdminActions.Instance.DeleteParks },
            { "Cancel_Park", AdminActions.Instance.CancelPark },
            { "Find_SignName", AdminActions.Instance.GetParkSignName },
            { "ChuFa_Park", AdminActions.Instance.PunishPark },
            { "Pay_Park", AdminActions.Instance.PayParkFine },
            { "Find_TotalEasyCauseAction", AdminActions.Instance.ListEasyCauseActions },
            { "Find_EasyCauseAction", AdminActions.Instance.FindEasyCauseActionPage },
            { "Save_EasyCauseAction", AdminActions.Instance.SaveEasyCauseAction },
            { "Delete_EasyCauseAction", AdminActions.Instance.DeleteEasyCauseActions },
            { "Find_Easy", AdminActions.Instance.FindEasyRecordPage },
            { "Save_Easy", AdminActions.Instance.SaveEasyInfo },
            { "Delete_Easy", AdminActions.Instance.DeleteEasyInfo },
            { "Save_PayEwm", AdminActions.Instance.SetEasyPayEwm },
            { "Save_EBill", AdminActions.Instance.SendEasyEBill },
            { "Find_Role", AdminActions.Instance.ListRoles },
            { "Save_Role", AdminActions.Instance.SaveRole },
            { "Delete_Role", AdminActions.Instance.DeleteRoles },
            { "Power_Role", AdminActions.Instance.SetRolePower },
            { "ModelPower_Role", AdminActions.Instance.SetRoleModelPower },
            { "Find_CaseZfzfyj", AdminActions.Instance.ListCaseZfzfyjs },
            { "Save_CaseZfzfyj", AdminActions.Instance.SaveCaseZfzfyj },
            { "Delete_CaseZfzfyj", AdminActions.Instance.DeleteCaseZfzfyjs },
            { "Find_Annex", AdminActions.Instance.ListAnnexes },
            { "Save_Annex", AdminActions.Instance.SaveAnnexInfo },
            { "Delete_Annex", AdminActions.Instance.DeleteAnnex },
            { "Find_ChartData", AdminActions.Instance.BuildStatistics },
            { "Update_Config", AdminActions.Instance.SaveSiteConfig },
            { "Save_UpFiles", AdminActions.Instance.SaveUploadSettings },
            { "Upload_UpFiles", AdminActions.Instance.SaveAndUploadFile },
            { "ReStage", AdminActions.Instance.ChangeMenuStage },
            { "ReSort", AdminActions.Instance.ChangeSort },
            { "ReTotalSort", AdminActions.Instance.ChangeTotalSort },
            { "Clear_Cache", AdminActions.Instance.ClearCache },
        };

        /// <summary>
        /// Writes exactly one response per request: a signature failure with Error.F402, a token
        /// failure with Error.F401, a generic failure for an unknown Act, or whatever the chosen
        /// action returns.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            // Set before any branch so every outcome, failures included, goes out with this
            // content type.
            context.Response.ContentType = "text/plain";
            // Act both selects the Handlers entry and decides whether the token check is skipped;
            // where it is read from is up to JobRequest.
            string act = JobRequest.GetRequestString("Act");
            string timestamp = JobRequest.GetRequestString("Timestamp");
            // Token is consulted only when Act is not in Common.NoCheckToken.
            string token = JobRequest.GetRequestString("Token");

            string json = string.Empty;

            // The signature check gates everything, including actions that skip the token check;
            // when it fails no action runs.
            if (Common.CheckSign())
            {
                int AdminID = 0;//验证user表
                    // Actions listed in NoCheckToken run with AdminID still 0, so they get no
                    // caller identity; FindAdmins given 0, for instance, would treat the caller as
                    // not being ID 1 and hide the reserved rows.
                    if (Common.NoCheckToken.Contains(act))
                    {
                        // An Act in NoCheckToken that has no Handlers entry falls through to the
                        // generic failure instead of throwing on the dictionary lookup.
                        json = Handlers.ContainsKey(act) ? Handlers[act](AdminID) : GetFaild("操作失败");
                    }
                    else
                    {
                        // The result doubles as the identity passed to the action; 0 means the
                        // token was not accepted.
                        AdminID = AdminDAL.CheckToken(token);
                        // A missing Token parameter and an unrecognized one end in the same F401
                        // response.
                        if (string.IsNullOrEmpty(token) || AdminID == 0)
                        {
                            json = GetFaild("登录过期, 请重新登录",Error.F401);
                        }
                        else
                        {
                            // Example: if Act is "Find_Admin", it is not in NoCheckToken, and
                            // CheckToken returns 5, this calls FindAdmins(5), which hides the
                            // reserved rows because 5 is not 1.
                            json = Handlers.ContainsKey(act) ? Handlers[act](AdminID) : GetFaild("操作失败");
                        }
                    }
            }
            else
            {
                json = GetFaild("身份验证失败", Error.F402);
            }
            // This Write is the only output; actions return their text instead of writing to the
            // response.
            context.Response.Write(json);
            // Response.End stops the rest of the ASP.NET pipeline for this request by throwing
            // ThreadAbortException, so nothing is appended after the body.
            context.Response.End();
        }

        public bool IsReusable
        {
            get
            {
                // False makes ASP.NET create a new Admin per request; the dispatch table and
                // AdminActions.Instance are static, so they are shared regardless.
                return false;
            }
        }

        /// <summary>
        /// Replaces every occurrence of the string decoded from the two UTF-8 bytes below with an
        /// ordinary space, then rewrites "../upload" to "/upload"; passing null throws because
        /// Replace is called on content directly.
        /// </summary>
        public static string ReplaceContent(string content)
        {
            byte[] nbspBytes = new byte[2] { 194, 160 };
            string nbsp = Encoding.GetEncoding("UTF-8").GetString(nbspBytes);
            string newStr = content.Replace(nbsp, " ");
            // Example: "<img src=\"../upload/a.jpg\">" becomes "<img src=\"/upload/a.jpg\">", so
            // the path resolves from the site root whatever folder the page is in.
            newStr = newStr.Replace("../upload", "/upload");
            return newStr;
        }

        /// <summary>
        /// Thin wrappers so action code can build responses without naming Common; the overloads
        /// differ only in passing a row count or an error code through.
        /// </summary>
        public static string GetSuccess(string msg, object data)
        {
            return Common.GetSuccess(msg, data);
        }
        public static string GetSuccess(string msg, object data, int count)
        {
            return Common.GetSuccess(msg, data, count);
        }
        public static string GetFaild(string msg)
        {
            return Common.GetFaild(msg);
        }
        /// <summary>
        /// The code overload carries Error values such as F401 and F402; the code-less overload is
        /// used for the generic failures.
        /// </summary>
        public static string GetFaild(string msg, int code)
        {
            return Common.GetFaild(msg, code);
        }

        private sealed partial class AdminActions
        {
            /// <summary>
            /// Single shared instance: Handlers binds its delegates to this object when Admin's
            /// static fields initialize, so any instance state added to AdminActions would be
            /// shared by all concurrent requests.
            /// </summary>
            public static readonly AdminActions Instance = new AdminActions();

            /// <summary>
            /// Returns one page of admin accounts filtered by department and role, with passwords
            /// blanked and department and role names filled in from full lookup lists.
            /// </summary>
            internal string FindAdmins(int AdminID)
            {
                // What a missing DepartID or RoleID becomes, and whether 0 means no filter, is
                // decided by GetRequestInt and AdminDAL.FindPage.
                int DepartID = JobRequest.GetRequestInt("DepartID");
                int RoleID = JobRequest.GetRequestInt("RoleID");
                PagerInfo pager = JobRequest.GetRequestPager();
                int total;
                // total is filled by FindPage and returned unchanged as Count.
                var resultlist = AdminDAL.FindPage(DepartID, RoleID, pager, out total);
                // Only the account with ID 1 sees these two accounts; every other caller, ID 2
                // included, gets the page without them.
                if (AdminID != 1)
                {
                    resultlist.Remove(resultlist.FirstOrDefault(x => x.ID == 1));//隐藏 管理员
                    resultlist.Remove(resultlist.FirstOrDefault(x => x.ID == 2));//隐藏 单位超管
                }

                // Both lookup tables are loaded in full once per call and matched in memory rather
                // than queried per row.
                List<DepartInfo> departlist = DepartDAL.FindAll();
                List<RoleInfo> rolelist = RoleDAL.FindAll();
                foreach (var info in resultlist)
                {
                    // Cleared on each returned row before serialization so the stored password
                    // value is not sent to the client.
                    info.UserPwd = string.Empty;
                    // FirstOrDefault yields null when a row's DepartID or RoleID has no match;
                    // that result goes through BusinessHelper.Instance before Name is read, so
                    // unmatched rows rely on how that helper treats null.
                    info.DepartName = BusinessHelper.Instance<DepartInfo>(departlist.FirstOrDefault(x => x.ID == info.DepartID)).Name;
                    info.RoleName = BusinessHelper.Instance<RoleInfo>(rolelist.FirstOrDefault(x => x.ID == info.RoleID)).Name;
                }
                // The result has two members: List holds the filtered page rows and Count the
                // total from FindPage.
                dynamic resultjson = new ExpandoObject();
                resultjson.List = resultlist;
                resultjson.Count = total;

                // Passes a message plus this object to Common.GetSuccess, whose output
                // ProcessRequest writes unchanged.
                return GetSuccess("获取成功", resultjson);
            }
        }
    }
}
