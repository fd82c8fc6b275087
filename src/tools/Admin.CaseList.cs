/*
 * Three list handlers read filters and a pager from the request, fetch one page of cases from
 * CaseDAL, fill display fields on each case, then wrap the list and a count in a dynamic object
 * passed to Admin.GetSuccess. Each handler joins the page's department IDs into a comma-separated
 * string, loads those departments with one DepartDAL.FindListByIDs call, and matches each case to
 * its department in memory. The pending list also sets a read flag from HasRead records. The
 * payment list merges an audit query with a payment query, with audit cases first.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Util;
using BLL;
using DAL;

namespace UI.Tools
{
    /// <summary>
    /// 管理员类
    /// </summary>	
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            #region 获取数据列表

            /// <summary>
            /// 待处理案件信息列表
            /// </summary>
            /// <returns></returns>
            internal string BuildCaseListResult(int AdminID)
            {
                // IDs is a comma-separated string passed straight to FindPage as a filter. The
                // other request values are read as ints or strings and also passed on unchanged.
                string IDs = Util.JobRequest.GetRequestString("IDs");
                //部门名称
                int DepartID = Util.JobRequest.GetRequestInt("DepartID");
                //原因事项ID
                int CauseActionID = Util.JobRequest.GetRequestInt("CauseActionID");
                //处理状态
                int State = Util.JobRequest.GetRequestInt("State");
                //告知日期范围，开始日期
                string AFBeginDate = Util.JobRequest.GetRequestString("AFBeginDate");
                //告知日期范围，结束日期
                string AFEndDate = Util.JobRequest.GetRequestString("AFEndDate");
                //处理日期范围，开始日期
                string LABeginDate = Util.JobRequest.GetRequestString("LABeginDate");
                //处理日期范围，结束日期
                string LAEndDate = Util.JobRequest.GetRequestString("LAEndDate");
                // The pager goes to FindPage, which fills recordCount and totalAmount through its
                // ref parameters.
                Model.PagerInfo pager = JobRequest.GetRequestPager();

                //待我处理的案件数
                int recordCount = 0;
                decimal totalAmount = 0;
                // Year, PersonType, both name filters, Num and the JA date range are passed as 0
                // or empty here. Only this admin, department, cause, state, IDs and the AF and LA
                // date ranges vary.
                List<Model.CaseInfo> dataSource = DAL.CaseDAL.FindPage(AdminID, 0, DepartID, CauseActionID, 0, 0, 0, 0, "", "", "", "", IDs, 0, State, AFBeginDate, AFEndDate, LABeginDate, LAEndDate, "", "", pager, ref recordCount, ref totalAmount);
                //查询该审批人已读的处理方案信息
                List<Model.HasReadInfo> hasReads = HasReadDAL.FindListByCaseIDs(AdminID, string.Join(",", dataSource.Select(x => x.ID)));
                //查询当前页数据所属部门
                List<Model.DepartInfo> departs = DepartDAL.FindListByIDs(string.Join(",", dataSource.Select(x => x.DepartID)));
                //查询用户已读处理方案案件ID
                List<int> PlanReads = hasReads.Select(x => x.CaseID).ToList();
                // PlanReads holds the case IDs this admin has read. Contains scans it once per
                // case, which stays small because both lists are one page long.
                foreach (Model.CaseInfo item in dataSource)
                {
                    // Dot is 1 when a HasRead record exists for this admin and case, and 0
                    // otherwise.
                    item.Dot = PlanReads.Contains(item.ID) ? 1 : 0;
                    // FirstOrDefault yields null when no department in departs has this ID. The
                    // result goes through BusinessHelper.Instance before Name is read.
                    item.DepartName = BusinessHelper.Instance(departs.FirstOrDefault(x => x.ID == item.DepartID)).Name;//设置所属部门
                    // PunishDown and PaymentDown are worked out per case by CaseDAL, each called
                    // with 0 as its second argument.
                    item.PunishDown = CaseDAL.GetPunishDown(item, 0);
                    item.PaymentDown = CaseDAL.GetPaymentDown(item, 0);  
                }

                // ExpandoObject lets List and Count be added as properties at run time. Count is
                // the total match count from FindPage, not the size of this page.
                dynamic result = new ExpandoObject();
                result.List = dataSource;
                result.Count = recordCount;
                return Admin.GetSuccess("获取成功", result);

            }

            /// <summary>
            /// 待缴费案件信息列表
            /// </summary>
            /// <returns></returns>
            internal string BuildAuditListResult(int AdminID)
            {
                // These filters apply only to the payment query. The audit query uses just
                // ZBRRealName and XBRRealName.
                int DepartID = Util.JobRequest.GetRequestInt("DepartID");
                int CauseActionID = Util.JobRequest.GetRequestInt("CauseActionID");
                int State = Util.JobRequest.GetRequestInt("State");
                string AFBeginDate = Util.JobRequest.GetRequestString("AFBeginDate");
                string AFEndDate = Util.JobRequest.GetRequestString("AFEndDate");
                string LABeginDate = Util.JobRequest.GetRequestString("LABeginDate");
                string LAEndDate = Util.JobRequest.GetRequestString("LAEndDate");
                string ZBRRealName = Util.JobRequest.GetRequestString("ZBRRealName");
                string XBRRealName = Util.JobRequest.GetRequestString("XBRRealName");

                // Both queries get the same pager, so each pages its own results independently
                // before the two are merged.
                Model.PagerInfo pager = JobRequest.GetRequestPager();
                //待我处理的案件数
                int recordCount = 0;
                int payCount = 0;
                decimal totalAmount = 0;

                //添加审批案件信息
                List<Model.CaseInfo> auditList = CaseDAL.FindAuditPage(AdminID, 0, ZBRRealName, XBRRealName, 12, pager, out recordCount);
                //添加待缴费信息
                List<Model.CaseInfo> payList = DAL.CaseDAL.FindPage(AdminID, 0, DepartID, CauseActionID, 0, 0, 0, 0, ZBRRealName, XBRRealName, "", "", "", 0, State, AFBeginDate, AFEndDate, LABeginDate, LAEndDate, "", "", pager, ref payCount, ref totalAmount);

                // auditIDs holds this page's audit case IDs. They are used to skip duplicate
                // payment cases and to correct the combined Count.
                List<int> auditIDs = auditList.Select(x => x.ID).ToList();
                List<Model.CaseInfo> list = new List<Model.CaseInfo>();
                //设置已读标识
                auditList.ForEach(x => x.Dot = 1);
                // Audit cases, each flagged with Dot = 1, go into the merged list first, so they
                // lead the returned page.
                list.AddRange(auditList);


                foreach (var item in payList)
                {
                    // A case returned by both queries is kept only once, as its audit entry with
                    // Dot = 1.
                    if (!auditIDs.Contains(item.ID))
                    {
                        list.Add(item);
                    }
                }

                //查询当前页数据所属部门
                List<Model.DepartInfo> departs = DepartDAL.FindListByIDs(string.Join(",", list.Select(x => x.DepartID)));
                // The department lookup runs after the merge, so audit and payment cases share one
                // DepartDAL query.
                foreach (Model.CaseInfo item in list)
                {
                    item.DepartName = BusinessHelper.Instance(departs.FirstOrDefault(x => x.ID == item.DepartID)).Name;//设置所属部门
                }

                // Count is the audit total plus the pay total, a case this page finds on both lists
                // counted once.
                dynamic result = new ExpandoObject();
                result.List = list;
                // For example, with recordCount 30 and payCount 20, where 3 of this page's payment
                // cases also appear in auditList, Count is 30 + 20 - 3 = 47.
                result.Count = recordCount + payCount - payList.Count(x => auditIDs.Contains(x.ID));
                return Admin.GetSuccess("获取成功", result);
            }

            /// <summary>
            /// 人员案件信息列表
            /// </summary>
            /// <returns></returns>
            internal string BuildPersonCaseListResult(int AdminID)
            {
                //人物类型
                int PersonType = Util.JobRequest.GetRequestInt("PersonType");
                //处理状态
                int State = Util.JobRequest.GetRequestInt("State");
                //年份
                int Year = JobRequest.GetRequestInt("Year");
                //部门名称
                int DepartID = Util.JobRequest.GetRequestInt("DepartID");
                //行政处罚原因ID
                int CauseActionID = Util.JobRequest.GetRequestInt("CauseActionID");
                //值班人员，案件接收人，案件转交人，已分配人名称
                string ZBRRealName = Util.JobRequest.GetRequestString("ZBRRealName");
                //消办人名称
                string XBRRealName = Util.JobRequest.GetRequestString("XBRRealName");
                //案件编号
                string Num = Util.JobRequest.GetRequestString("Num");
                //执法文书，告知日期范围，开始日期
                string AFBeginDate = Util.JobRequest.GetRequestString("AFBeginDate");
                //执法文书，告知日期范围，结束日期
                string AFEndDate = Util.JobRequest.GetRequestString("AFEndDate");
                //处理日期范围，开始日期
                string LABeginDate = Util.JobRequest.GetRequestString("LABeginDate");
                //处理日期范围，结束日期
                string LAEndDate = Util.JobRequest.GetRequestString("LAEndDate");
                // The JA date range is read only by this handler. It is passed as the last two
                // date arguments to FindPage.
                string JABeginDate = Util.JobRequest.GetRequestString("JABeginDate");
                string JAEndDate = Util.JobRequest.GetRequestString("JAEndDate");
                Model.PagerInfo pager = JobRequest.GetRequestPager();

                //待我处理的案件数
                int recordCount = 0;
                decimal totalAmount = 0;
                // Unlike the pending list, this call passes Year, PersonType, Num and both name
                // filters, leaves IDs empty, and sets no Dot, PunishDown or PaymentDown.
                List<Model.CaseInfo> dataSource = DAL.CaseDAL.FindPage(AdminID, Year, DepartID, CauseActionID, 0, 0, 0, 0, ZBRRealName, XBRRealName, Num, "", "", PersonType, State, AFBeginDate, AFEndDate, LABeginDate, LAEndDate, JABeginDate, JAEndDate, pager, ref recordCount, ref totalAmount);
                //查询当前页数据所属部门
                List<Model.DepartInfo> departs = DepartDAL.FindListByIDs(string.Join(",", dataSource.Select(x => x.DepartID)));
                foreach (Model.CaseInfo item in dataSource)
                {
                    // A case whose department is missing from departs gets its name through the
                    // same BusinessHelper.Instance call on a null lookup.
                    item.DepartName = BusinessHelper.Instance(departs.FirstOrDefault(x => x.ID == item.DepartID)).Name;//设置所属部门
                }

                dynamic result = new ExpandoObject();
                result.List = dataSource;
                // Count is the full match total reported by FindPage through recordCount.
                result.Count = recordCount;
                return Admin.GetSuccess("获取成功", result);

            }

            #endregion
        }
    }
}
