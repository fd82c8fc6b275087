/*
 * Case rules built on the DAL classes. They load a case with the names derived from its ids,
 * soft-delete only cases the admin can see, and copy an admin's office contacts onto a case. They
 * also move a case to waiting-for-settlement, compose default approval-form text from the case,
 * its investigation report, cause action and related notices, and turn a loaded case list into
 * chart series.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using DAL;
using Model;
using Util;

namespace BLL
{
    /// <summary>
    /// 案件
    /// </summary>
    public class CaseBLL
    {
        /// <summary>
        /// 案件及由它得出的名称：XBRRealNames（协办人，两人时用"、"连接）、DepartName、CauseFromName；没有时为空对象
        /// </summary>
        public static CaseInfo FindOneByID(int ID)
        {
            CaseInfo info = CaseDAL.FindOneByID(ID);
            // A missing case is returned as the empty object without the name lookups, so callers
            // test ID for 0.
            if (info.ID == 0)
            {
                return info;
            }
            info.XBRRealNames = XBRRealNames(info);
            info.DepartName = DepartDAL.FindOneByID(info.DepartID).Name;
            info.CauseFromName = CauseFromDAL.FindOneByID(info.CauseFromID).Name;
            return info;
        }

        private static string XBRRealNames(CaseInfo info)
        {
            // With one assistant only that name is returned: "A" and "" give "A", while "A" and
            // "B" give "A、B".
            return info.XBRRealName + (info.XBRRealName2 == "" ? "" : "、" + info.XBRRealName2);
        }

        /// <summary>
        /// 删除管理员能看到的案件，返回完整的 JSON 回复：只做删除标记（DeleteType=1，行保留），它的编号可由 CaseDAL.FindDeleteNum 重新使用
        /// </summary>
        public static string Delete(int AdminID, int ID)
        {
            // Visibility uses the same department scope as the case lists, so an invisible case
            // and a missing one get the same reply.
            if (!CaseDAL.IsVisible(ID, AdminID))
            {
                return Common.GetFaild("案件不存在");
            }
            if (CommonDAL.UpdateColumnByID(ID, "DeleteType", 1, "[m_case]"))
            {
                return Common.GetSuccess("删除成功", "");
            }
            return Common.GetFaild("删除失败");
        }

        /// <summary>
        /// 把保存文书的管理员的办案联系人、电话、地址写到案件上
        /// </summary>
        public static bool UpdateOffice(int CaseID, int AdminID)
        {
            // The contacts come from the stored admin row, not from the form, so they are whatever
            // was last saved on that account.
            AdminInfo admin = AdminDAL.FindOneByID(AdminID);
            if (admin.ID == 0)
            {
                return false;
            }
            // The && chain stops at the first write that returns false and leaves the earlier
            // columns already written.
            return CommonDAL.UpdateColumnByID(CaseID, "OfficeRealName", admin.OfficeRealName, "[m_case]")
                && CommonDAL.UpdateColumnByID(CaseID, "OfficeMobile", admin.OfficeMobile, "[m_case]")
                && CommonDAL.UpdateColumnByID(CaseID, "OfficeAddress", admin.OfficeAddress, "[m_case]");
        }

        /// <summary>
        /// 案件改为待结案（State=2），结案日期不变；已结案的案件不变
        /// </summary>
        public static bool UpdateWaitSettle(int CaseID)
        {
            CaseInfo info = CaseDAL.FindOneByID(CaseID);
            // A settled case (State 3) is left alone. Any other case keeps its current JADate,
            // which WaitSettle writes back unchanged.
            if (info.ID == 0 || info.State == 3)
            {
                return false;
            }
            return CaseDAL.WaitSettle(CaseID, info.JADate);
        }

        #region 审批表的默认文字（与对应页面填入的文字相同），键为页面上的字段名

        /// <summary>立案审批表：auto_str1 案件来源及发现的违法事实，auto_str2 违反的规定，auto_str3 承办人意见</summary>
        public static object FindContextCaseLaspb(string Method, CaseInfo info)
        {
            CauseActionInfo causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
            dynamic obj = new ExpandoObject();
            obj.auto_str1 = Common.FilterChar(Common.TranDateStr(info.AFDate) + "，示例区行政监管局执法人员" + info.ZBRRealName + "，" + XBRRealNames(info) + "巡查至" + info.AFAddress + "时，" + Common.FilterChar(info.WFQK.Replace("涉嫌", "") + "。"));
            // Trim removes full stops at both ends of Violated before one is appended, so "X。" and
            // "X" both become "X。".
            obj.auto_str2 = Common.FilterChar(causeaction.Violated.Trim('。') + "。");
            obj.auto_str3 = Common.FilterChar("当事人" + info.RealName + "涉嫌" + info.CauseActionName + "，经初查核实，符合立案条件，建议立案。");
            return obj;
        }

        /// <summary>结案审批表：Abstract、OpenSituation、Reconsider、ExeResult、Correct、CBRYJ</summary>
        public static object FindContextCaseAjjaspb(string Method, CaseInfo info)
        {
            CaseAjdczjbgInfo report = InvestigationReportDAL.FindOneByCaseID(info.ID);
            dynamic obj = new ExpandoObject();
            // Lower is formatted with two decimals, so 1500 becomes "1500.00"; Upper is inserted
            // as stored.
            obj.Abstract = Common.FilterChar("       " + report.BasicCase + "\n       经查明，" + report.Find + "结合本案，决定对" + info.RealName + "作出如下行政处罚：罚款" + report.Lower.ToString("0.00") + "元（大写" + report.Upper + "）");
            obj.OpenSituation = "在示例市政务公开网公示";
            obj.Reconsider = "无行政诉讼或行政复议情况。";
            obj.ExeResult = "当事人已于" + Common.TranDateStr(info.PayDate) + "通过银行缴纳全部罚款，该行政处罚已执行完毕。";
            obj.Correct = "已纠正。";
            obj.CBRYJ = "当事人" + info.CauseActionName + "，已处理完毕，建议结案。";
            return obj;
        }

        /// <summary>案件移送审批表：页面不填默认文字</summary>
        public static object FindContextCaseAjysspb(string Method, CaseInfo info, CauseActionInfo causeaction)
        {
            return new ExpandoObject();
        }

        /// <summary>Cssbtzfhyjs：页面不填默认文字</summary>
        public static object FindContextCaseCssbtzfhyjs(string Method, CaseInfo info, CauseActionInfo causeaction)
        {
            return new ExpandoObject();
        }

        /// <summary>行政处罚告知审批表：Fact、Opinion、Base、CBRYJ</summary>
        public static object FindContextCaseXzcfgzspb(string Method, CaseInfo info)
        {
            CaseAjdczjbgInfo report = InvestigationReportDAL.FindOneByCaseID(info.ID);
            CauseActionInfo causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
            dynamic obj = new ExpandoObject();
            obj.Fact = "       " + Common.FilterChar(report.BasicCase) + "\n       经查明，" + Common.FilterChar(report.Find) + "\n       相关证据：" + Common.FilterChar(report.Evidence);
            obj.Opinion = Common.FilterChar("当事人对查证核实的违法行为表示认定，愿意接受行政机关的处罚。");
            // Base has three numbered paragraphs: the violated rule, the punishment basis, and the
            // discretion standard from RangeBLL.GetMeasure together with the case Grade and the
            // report's Penalty. When GetMeasure returns "", the grade clause follows 参照 directly.
            obj.Base = "       1、法律依据" + "\n       当事人" + info.CauseActionName + "的行为违反了" + causeaction.Violated + "。" + "\n       2、处罚依据" + "\n       根据" + causeaction.LegalBasis + "。" + "\n       3、适用的行政处罚裁量等次" + "\n       参照" + RangeBLL.GetMeasure(causeaction.RangeID) + "该违法行为属于" + info.Grade + "等次：" + report.Penalty;
            obj.CBRYJ = Common.FilterChar("拟对" + info.RealName + "作出：" + report.Deal + "罚款" + report.Lower.ToString("0.00") + "元（大写：" + report.Upper + "）的处罚（处理）决定，建议下达告知文书。");
            return obj;
        }

        /// <summary>行政处罚决定审批表（页面 PenaltyDecisionApprovalPage）：Fact、Inform、CBRYJ</summary>
        public static object FindContextCaseXzcfjdspb(string Method, CaseInfo info)
        {
            CaseAjdczjbgInfo report = InvestigationReportDAL.FindOneByCaseID(info.ID);
            // Besides the report and the cause action, Fact uses the advance notice's BasicCase,
            // and Inform builds the notice number from DocNum, the OrderDate year and Num.
            CaseXzcfsxgzsInfo notice = CaseXzcfsxgzsDAL.FindOneByCaseID(info.ID);
            CauseActionInfo causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
            dynamic obj = new ExpandoObject();
            obj.Fact = Common.FilterChar("本机关于" + Common.TranDateStr(info.LADate) + "对" + info.RealName + info.CauseActionName + "立案调查。经调查，你（单位）" + Common.TrimEndChar(notice.BasicCase) + "。该行为违反了" + causeaction.Violated + "的规定。依据" + causeaction.LegalBasis + "的规定进行处罚。参照" + RangeBLL.GetMeasure(causeaction.RangeID) + Common.SetQuotation(report.Penalty) + "的规定，建议给予当事人" + report.Deal + "处以罚款人民币" + report.Upper + "的行政处罚。");
            obj.Inform = Common.FilterChar("执法人员已经履行行政处罚告知的义务，并向当事人发放了《行政处罚事先告知书》" + info.DocNum + "罚先告字〔" + info.OrderDate.Year + "〕第" + info.Num + "号，当事人在规定期限内未提出陈述、申辩要求。");
            obj.CBRYJ = Common.FilterChar("拟对" + info.RealName + "作出：" + report.Deal + "罚款" + report.Lower.ToString("0.00") + "元（大写：" + report.Upper + "）的处罚（处理）决定，建议下达决定文书。");
            return obj;
        }

        /// <summary>Zybyfqspb：Brief</summary>
        public static object FindContextCaseZybyfqspb(string Method, CaseInfo info, CauseActionInfo causeaction)
        {
            CaseLaspbInfo laspb = CaseLaspbDAL.FindOneByCaseID(info.ID);
            CaseAjdczjbgInfo report = InvestigationReportDAL.FindOneByCaseID(info.ID);
            dynamic obj = new ExpandoObject();
            // Brief joins the filing form's AJJYQK text with the fine amount taken from the
            // investigation report.
            obj.Brief = Common.TrimEndChar(laspb.AJJYQK) + "。本机关决定对你（单位）作出以下行政处罚：罚款人民币：" + report.Lower.ToString("0.00") + "元（大写：" + report.Upper + "）";
            return obj;
        }

        /// <summary>Xxdjbczjspb（页面 ApprovalRequestPage）：SaveReason、LegalBasis（案由的违反规定）</summary>
        public static object FindContextCaseXxdjbczjspb(string Method, CaseInfo info, CauseActionInfo causeaction)
        {
            dynamic obj = new ExpandoObject();
            // SaveReason is a fixed legal citation. LegalBasis is filled from the cause action's
            // Violated text, not from its LegalBasis column.
            obj.SaveReason = "《中华人民共和国行政处罚法》第五十六条。";
            obj.LegalBasis = causeaction.Violated;
            return obj;
        }

        #endregion

        #region 统计图表（list 为 CaseDAL.FindChartData(year) 的案件），每项为 { Name, Value }

        /// <summary>按月（OrderDate）的案件数，1 至 12 月</summary>
        public static List<object> FindChartData1(int year, List<CaseInfo> list)
        {
            // Only the month of OrderDate is compared, so with a list spanning several years each
            // month sums across those years. An empty list gives twelve zeros.
            return Enumerable.Range(1, 12).Select(m => (object)new { Name = m + "月", Value = list.Count(x => x.OrderDate.Month == m) }).ToList();
        }

        /// <summary>按案由的案件数，多的在前</summary>
        public static List<object> FindChartData2(int year, List<CaseInfo> list)
        {
            // Cases are grouped by the stored CauseActionName text, and ties keep the order in
            // which the names first appear because the sort is stable.
            return list.GroupBy(x => x.CauseActionName).OrderByDescending(g => g.Count())
                .Select(g => (object)new { Name = g.Key, Value = g.Count() }).ToList();
        }

        /// <summary>按部门的案件数，部门按排序</summary>
        public static List<object> FindChartData3(int year, List<CaseInfo> list)
        {
            // Departments keep the order DepartDAL.FindAll returns. Departments with no case in
            // the list are left out, and cases whose DepartID matches no department are not
            // counted.
            return DepartDAL.FindAll().Where(d => list.Any(x => x.DepartID == d.ID))
                .Select(d => (object)new { Name = d.Name, Value = list.Count(x => x.DepartID == d.ID) }).ToList();
        }

        /// <summary>按月（OrderDate）的罚没数额（案件调查终结报告的 Lower），1 至 12 月</summary>
        public static List<object> FindChartData4(int year, List<CaseInfo> list)
        {
            // The query is skipped for an empty list. Otherwise all reports are fetched in one
            // call by comma-joined case IDs, such as "3,7,9".
            List<CaseAjdczjbgInfo> reports = list.Count == 0 ? new List<CaseAjdczjbgInfo>()
                : InvestigationReportDAL.FindListByCaseIDs(string.Join(",", list.Select(x => x.ID)));
            return Enumerable.Range(1, 12).Select(m => (object)new
            {
                Name = m + "月",
                Value = reports.Where(r => list.Any(x => x.ID == r.CaseID && x.OrderDate.Month == m)).Sum(r => r.Lower)
            }).ToList();
        }

        #endregion
    }
}
