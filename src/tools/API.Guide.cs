/*
 * Three request handlers on the shared ApiActions class: saving a guide record, deleting one by
 * ID, and paging simplified case records with their department names filled in. Each handler reads
 * its parameters through JobRequest and calls one DAL method. It then wraps the outcome with
 * GetSuccess or GetFaild. For saves, ID 0 means insert and any other ID means update, and success
 * is a positive DAL return value.
 */
using BLL;
using DAL;
using Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web;
using Util;

namespace UI.Tools
{
    /// <summary>
    /// API 的摘要说明
    /// </summary>
    public partial class API : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        private sealed partial class ApiActions
        {
            /// <summary>
            /// Every field of the GuideInfo comes from the request except AdminID, which the caller
            /// passes in. A field missing from the request takes whatever the JobRequest getter
            /// returns for an absent key.
            /// </summary>
            internal string SaveGuide(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int DepartID = JobRequest.GetRequestInt("DepartID");
                string Num = JobRequest.GetRequestString("Num");
                string DocNum = JobRequest.GetRequestString("DocNum");
                string RealName = JobRequest.GetRequestString("RealName");
                string LegalName = JobRequest.GetRequestString("LegalName");
                string Address = JobRequest.GetRequestString("Address");
                string PersonName = JobRequest.GetRequestString("PersonName");
                string Mobile = JobRequest.GetRequestString("Mobile");
                string Purpose = JobRequest.GetRequestString("Purpose");
                string Type = JobRequest.GetRequestString("Type");
                string IsAgree = JobRequest.GetRequestString("IsAgree");
                string SignName = JobRequest.GetRequestString("SignName");
                DateTime SignDate = JobRequest.GetRequestDateTime("SignDate");
                string ContactName = JobRequest.GetRequestString("ContactName");
                string ContactPhone = JobRequest.GetRequestString("ContactPhone");
                DateTime ContactDate = JobRequest.GetRequestDateTime("ContactDate");
                string Context = JobRequest.GetRequestString("Context");
                DateTime GuardDate = JobRequest.GetRequestDateTime("GuardDate");
                string ZBRRealName = JobRequest.GetRequestString("ZBRRealName");
                string XBRRealName = JobRequest.GetRequestString("XBRRealName");
                int bResult = 0;
                var info = new GuideInfo()
                {
                    ID = ID,
                    AdminID = AdminID,
                    DepartID = DepartID,
                    Num = Num,
                    DocNum = DocNum,
                    RealName = RealName,
                    LegalName = LegalName,
                    Address = Address,
                    PersonName = PersonName,
                    Mobile = Mobile,
                    Purpose = Purpose,
                    Type = Type,
                    IsAgree = IsAgree,
                    SignName = SignName,
                    SignDate = SignDate,
                    ContactName = ContactName,
                    ContactPhone = ContactPhone,
                    ContactDate = ContactDate,
                    Context = Context,
                    GuardDate = GuardDate,
                    ZBRRealName = ZBRRealName,
                    XBRRealName = XBRRealName,
                };
                // Save handles new records and Update handles existing ones; both return an int,
                // and only a value above zero counts as success.
                if (ID == 0)
                    bResult = GuideDAL.Save(info);
                else
                    bResult = GuideDAL.Update(info);
                if (bResult > 0)
                {
                    dynamic data = new ExpandoObject();
                    // The returned Info is the object built from the request; the Save return
                    // value is not written into its ID here.
                    data.Info = info;
                    return GetSuccess("保存成功", data);
                }
                else
                    return GetFaild("保存失败");
            }
            internal string DeleteGuide(int AdminID)
            {

                int id = JobRequest.GetRequestInt("ID");
                // Removes the row from the m_guide table through the generic CommonDAL delete
                // helper, which reports success as a bool.
                bool bResult = CommonDAL.DeleteByID(id, "[m_guide]");
                if (bResult)
                {
                    dynamic data = new ExpandoObject();
                    return GetSuccess("删除成功", data);
                }
                else
                    return GetFaild("删除失败");
            }
            internal string QueryEasyPage(int AdminID)
            {
                int Type = JobRequest.GetRequestInt("Type");
                int State = JobRequest.GetRequestInt("State");
                PagerInfo pager = JobRequest.GetRequestPager();
                // Descending order is forced whatever the request asked for.
                pager.Desc = "desc";
                int totalCount = 0;
                // Passes 0 as the first filter, then the caller's AdminID and the request's Type
                // and State; totalCount receives the unpaged total.
                var list= EasyDAL.FindPage(0, AdminID, Type, State, pager,out totalCount);
                // Loads every department on the page in one call from a comma-joined ID list (IDs
                // 3, 3, 7 give "3,3,7"), then matches rows in memory instead of querying per row.
                var departs = DepartDAL.FindListByIDs(string.Join(",",list.Select(x => x.DepartID)));
                foreach (var info in list)
                {
                    // A row whose department is not in the loaded set passes null into
                    // BusinessHelper.Instance before Name is read.
                    info.DepartName = BusinessHelper.Instance(departs.FirstOrDefault(x => x.ID == info.DepartID)).Name;
                }
                dynamic data = new ExpandoObject();
                data.List = list;
                data.Count = totalCount;
                return GetSuccess("获取成功", data);
            }
        }
    }
}
