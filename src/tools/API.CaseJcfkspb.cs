/*
 * These ApiActions handlers cover three record kinds. CaseJcfkjds has a delete, CaseJcfkspb has a
 * full list, get, save and delete set, and CaseXqccgzspb has list and get. Each reads its inputs
 * through JobRequest and calls a static DAL method. The result is wrapped in an ExpandoObject for
 * GetSuccess, or GetFaild is returned when the DAL reports no change.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Dynamic;
using System.Web.Profile;
using Util;
using Model;
using DAL;
using BLL;
using System.Web.SessionState;
using UI.Tools;
using Newtonsoft.Json;

namespace UI.Tools
{
    /// <summary>
    /// API:业务请求，数据接口
    /// </summary>
    public partial class API : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class ApiActions
        {
            /// <summary>
            /// Deletes by ID from [m_case_jcfkjds]. A false result from CommonDAL.DeleteByID yields
            /// the failure response.
            /// </summary>
            internal string DeleteJcfkjdsCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                bool flag = CommonDAL.DeleteByID(ID, "[m_case_jcfkjds]");
                if (flag)
                {
                    dynamic json = new ExpandoObject();
                    return GetSuccess("删除成功", json);
                }
                return GetFaild("删除失败");
            }

            /// <summary>
            /// The pager is read from the request. FindPage returns that page and writes the total
            /// through its ref parameter, which starts at 0 and is sent as Count beside List.
            /// </summary>
            internal string ListJcfkspbCases(int AdminID)
            {
                PagerInfo pager = JobRequest.GetRequestPager();
                int count = 0;
                List<CaseJcfkspbInfo> list = CaseJcfkspbDAL.FindPage(pager, ref count);
                dynamic json = new ExpandoObject();
                json.List = list;
                json.Count = count;
                return GetSuccess("获取成功", json);
            }

            /// <summary>
            /// The row from FindOneByID is placed in Info with no check, so the client must handle
            /// whatever comes back for an ID that does not exist.
            /// </summary>
            internal string GetJcfkspbCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                CaseJcfkspbInfo info = CaseJcfkspbDAL.FindOneByID(ID);
                dynamic json = new ExpandoObject();
                json.Info = info;
                return GetSuccess("获取成功", json);
            }

            /// <summary>
            /// Request fields map one to one onto the model. The dates come through
            /// GetRequestDateTime and AuditNum through GetRequestInt, with no range checks and no
            /// order checks between the dates.
            /// </summary>
            internal string SaveJcfkspbCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string CBJGSHYJ_IsAgree = JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                DateTime CBJGSHYJ_Date = JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string FGLDSHYJ_IsAgree = JobRequest.GetRequestString("FGLDSHYJ_IsAgree");
                DateTime FGLDSHYJ_Date = JobRequest.GetRequestDateTime("FGLDSHYJ_Date");
                string DWLDSHYJ_IsAgree = JobRequest.GetRequestString("DWLDSHYJ_IsAgree");
                DateTime DWLDSHYJ_Date = JobRequest.GetRequestDateTime("DWLDSHYJ_Date");
                string FZJGSHYJ_IsAgree = JobRequest.GetRequestString("FZJGSHYJ_IsAgree");
                DateTime FZJGSHYJ_Date = JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = JobRequest.GetRequestDateTime("XZJGSHYJ_Date");
                int AuditNum = JobRequest.GetRequestInt("AuditNum");
                int val = 0;
                CaseJcfkspbInfo info = new CaseJcfkspbInfo
                {
                    ID = ID,
                    CaseID = CaseID,
                    CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree,
                    CBJGSHYJ_Date = CBJGSHYJ_Date,
                    FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree,
                    FGLDSHYJ_Date = FGLDSHYJ_Date,
                    DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree,
                    DWLDSHYJ_Date = DWLDSHYJ_Date,
                    FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree,
                    FZJGSHYJ_Date = FZJGSHYJ_Date,
                    XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree,
                    XZJGSHYJ_Date = XZJGSHYJ_Date,
                    AuditNum = AuditNum
                };
                // ID 0 inserts through Save, and any other value updates the row with that ID
                // through Update. The Info sent back is the model as built from the request.
                if (ID == 0)
                {
                    val = CaseJcfkspbDAL.Save(info);
                }
                else
                {
                    val = CaseJcfkspbDAL.Update(info);
                }
                // Zero or a negative value from the DAL call yields the save-failure response.
                if (val > 0)
                {
                    dynamic json = new ExpandoObject();
                    json.Info = info;
                    return GetSuccess("保存成功", json);
                }
                return GetFaild("保存失败");
            }

            /// <summary>
            /// Deletes from [m_case_jcfkspb] through the shared delete helper, in the same pattern
            /// as DeleteJcfkjdsCase.
            /// </summary>
            internal string DeleteJcfkspbCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                bool flag = CommonDAL.DeleteByID(ID, "[m_case_jcfkspb]");
                if (flag)
                {
                    dynamic json = new ExpandoObject();
                    return GetSuccess("删除成功", json);
                }
                return GetFaild("删除失败");
            }

            /// <summary>
            /// Paging works as in ListJcfkspbCases, with the total filled by ref, but against
            /// CaseXqccgzspbDAL. Saves for this kind go through SaveCaseXqccgzspb.
            /// </summary>
            internal string ListXqccgzspbCases(int AdminID)
            {
                PagerInfo pager = JobRequest.GetRequestPager();
                int count = 0;
                List<CaseXqccgzspbInfo> list = CaseXqccgzspbDAL.FindPage(pager, ref count);
                dynamic json = new ExpandoObject();
                json.List = list;
                json.Count = count;
                return GetSuccess("获取成功", json);
            }

            /// <summary>
            /// Returns one CaseXqccgzspb row in Info, looked up by the request ID, with no found
            /// check.
            /// </summary>
            internal string GetXqccgzspbCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                CaseXqccgzspbInfo info = CaseXqccgzspbDAL.FindOneByID(ID);
                dynamic json = new ExpandoObject();
                json.Info = info;
                return GetSuccess("获取成功", json);
            }
        }
    }

}
