/*
 * Case queries and updates on [m_case]. Conditions are built as SQL text, and their values go into
 * one shared parameter list through P, which returns the next @p name, so Where, Visible, Range
 * and Waiting can be combined freely. Visible limits results to the departments an admin may see,
 * and Waiting limits them to cases whose approval forms sit at the admin's role level. The list,
 * count and statistics queries exclude deleted cases. Deadline texts count from LADate and
 * PunishDate, numbering methods find the largest or a reusable number, and optional columns are
 * checked with DbHelper.Columns before SQL names them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using Model;

namespace DAL
{
    /// <summary>
    /// 案件（m_case）
    /// 删除标记：DeleteType 为 0 是正常案件，不为 0 是已删除的案件（CaseBLL.Delete 置 1），
    /// 已删除的案件不出现在任何列表和统计里，它的编号由 FindDeleteNum 重新分配。
    /// 状态 State：1 办理中，2 待结案，3 已结案。罚没数额取案件调查终结报告（m_case_ajdczjbg）的 Lower。
    /// </summary>
    public class CaseDAL : BaseDAL<CaseInfo>
    {
        /// <summary>立案后作出处罚决定的期限（天）</summary>
        private const int PunishDays = 90;

        /// <summary>决定送达后缴纳罚款的期限（天）</summary>
        private const int PaymentDays = 15;

        /// <summary>距处罚期限不足这些天的案件列入即将到期</summary>
        private const int RemindDays = 10;

        /// <summary>有审批流程的文书表，AuditNum 为下一步要审批的级别</summary>
        private static readonly string[] AuditTables = { "m_case_laspb", "m_case_ajysspb", "m_case_ajjaspb", "m_case_xzcfgzspb", "m_case_xqccgzspb", "m_case_xzcfjdspb", "m_case_xqccjdspb", "m_case_zybyfqspb", "m_case_cssbtzfhyjs", "m_case_xxdjbczjspb", "m_case_jcfkspb" };

        /// <summary>修改案件时写入的列（SaveCase 提交的内容；状态、阶段、各日期等由各自的方法维护）</summary>
        private static readonly string[] EditColumns = { "Num", "CauseActionID", "CauseActionName", "PersonType", "RealName", "LegalName", "Birthday", "WorkUnit", "Sex", "Age", "CardType", "IDCard", "CreditCode", "Duty", "Mobile", "Address", "WorkAddress", "LADate", "AFDate", "AFAddress", "XQGZDate", "ZCZFDate", "ZLGZQSQK", "WFQK", "ZBRRealName", "ZBRLawNum", "XBRRealName", "XBRLawNum", "XBRRealName2", "XBRLawNum2", "CBJGRealName", "CBJGLawNum", "FGLDRealName", "FGLDLawNum", "DWLDRealName", "DWLDLawNum", "FZJGRealName", "FZJGLawNum", "XZJGRealName", "XZJGLawNum", "OfficeRealName", "OfficeMobile", "OfficeAddress", "Type" };

        private static string P(List<object> ps, object v)
        {
            ps.Add(v);
            return "@p" + (ps.Count - 1);
        }

        /// <summary>管理员可见的部门：所在部门的 DepartIDs 为 "0" 时全部可见，否则为其中的部门和本部门；adminID 为 0 时不限</summary>
        private static string Visible(List<object> ps, int adminID)
        {
            // adminID 0 adds neither a condition nor a parameter.
            if (adminID == 0)
            {
                return "";
            }
            DataTable dt = DbHelper.Table("SELECT a.DepartID, IFNULL(d.DepartIDs,'') AS DepartIDs FROM [m_admin] a LEFT JOIN [m_depart] d ON d.ID=a.DepartID WHERE a.ID=@p0", adminID);
            if (dt.Rows.Count == 0)
            {
                // An unknown admin ID makes every query using this clause return nothing.
                return " AND 1=0";
            }
            string departIDs = dt.Rows[0]["DepartIDs"].ToString().Trim();
            if (departIDs == "0")
            {
                return "";
            }
            // DepartIDs "2,5" for an admin of department 7 gives DepartID IN with 2, 5 and 7 as
            // three parameters. An empty DepartIDs limits results to the admin's own department,
            // and Distinct drops the repeat when that department is already listed.
            List<int> ids = Ints(departIDs);
            ids.Add(Convert.ToInt32(dt.Rows[0]["DepartID"]));
            return " AND DepartID IN (" + string.Join(",", ids.Distinct().Select(id => P(ps, id))) + ")";
        }

        private static List<int> Ints(string csv)
        {
            List<int> list = new List<int>();
            foreach (string s in (csv ?? "").Split(','))
            {
                int n;
                // Blank and non-numeric pieces are ignored, so "1,,x,3" yields 1 and 3.
                if (int.TryParse(s.Trim(), out n))
                {
                    list.Add(n);
                }
            }
            return list;
        }

        /// <summary>案件的罚没数额（SQL 表达式）</summary>
        private static string Money()
        {
            // When the report table has no Lower column, the amount is the constant 0, so money
            // filters and totals still run.
            return DbHelper.Columns("m_case_ajdczjbg").Contains("Lower") ? "IFNULL((SELECT SUM(j.Lower) FROM [m_case_ajdczjbg] j WHERE j.CaseID=[m_case].ID),0)" : "0";
        }

        /// <summary>日期范围；只有日期没有时间的结束日包含当天</summary>
        private static string Range(List<object> ps, string column, string begin, string end)
        {
            string sql = "";
            DateTime d;
            if (DateTime.TryParse(begin, out d))
            {
                sql += " AND " + column + ">=" + P(ps, d);
            }
            if (DateTime.TryParse(end, out d))
            {
                // An end date with no time of day moves to the next midnight, so the whole end day
                // is included; an end with a time gets one extra second. The added > DefaultDate
                // condition applies only when an end is given and drops rows whose date was never
                // set.
                sql += " AND " + column + "<" + P(ps, d.TimeOfDay == TimeSpan.Zero ? d.AddDays(1) : d.AddSeconds(1)) + " AND " + column + ">" + P(ps, BaseInfo.DefaultDate);
            }
            return sql;
        }

        private static string Like(List<object> ps, string value)
        {
            // Wraps the value in % on both sides for a contains match.
            return P(ps, "%" + value + "%");
        }

        /// <summary>FindPage、FindExport 的条件，0 或 "" 表示不筛选</summary>
        private static string Where(List<object> ps, int adminID, int type, int year, int departID, int causeActionID, int causeFromID, int causeTypeID, decimal minMoney, decimal maxMoney, string zbr, string xbr, string num, string grade, string ids, int personType, int state, string afBegin, string afEnd, string laBegin, string laEnd, string jaBegin, string jaEnd)
        {
            string where = "DeleteType=0" + Visible(ps, adminID);
            if (type != 0)
            {
                where += " AND Type=" + P(ps, type);
            }
            if (year != 0)
            {
                where += " AND substr(OrderDate,1,4)=" + P(ps, year.ToString());
            }
            if (departID != 0)
            {
                where += " AND DepartID=" + P(ps, departID);
            }
            if (causeActionID != 0)
            {
                where += " AND CauseActionID=" + P(ps, causeActionID);
            }
            if (causeFromID != 0)
            {
                where += " AND CauseFromID=" + P(ps, causeFromID);
            }
            if (causeTypeID != 0)
            {
                where += " AND CauseActionID IN (SELECT ID FROM [m_cause_action] WHERE CauseTypeID=" + P(ps, causeTypeID) + ")";
            }
            if (minMoney != 0)
            {
                where += " AND " + Money() + ">=" + P(ps, minMoney);
            }
            if (maxMoney != 0)
            {
                where += " AND " + Money() + "<=" + P(ps, maxMoney);
            }
            if (!string.IsNullOrEmpty(zbr))
            {
                where += " AND ZBRRealName LIKE " + Like(ps, zbr);
            }
            if (!string.IsNullOrEmpty(xbr))
            {
                string p = Like(ps, xbr);
                where += " AND (XBRRealName LIKE " + p + " OR XBRRealName2 LIKE " + p + ")";
            }
            if (!string.IsNullOrEmpty(num))
            {
                where += " AND Num LIKE " + Like(ps, num);
            }
            if (!string.IsNullOrEmpty(grade))
            {
                where += " AND Grade=" + P(ps, grade);
            }
            if (!string.IsNullOrEmpty(ids))
            {
                List<int> list = Ints(ids);
                where += list.Count == 0 ? " AND 1=0" : " AND ID IN (" + string.Join(",", list.Select(id => P(ps, id))) + ")";
            }
            if (personType != 0)
            {
                where += " AND PersonType=" + P(ps, personType);
            }
            if (state != 0)
            {
                where += " AND State=" + P(ps, state);
            }
            where += Range(ps, "AFDate", afBegin, afEnd) + Range(ps, "LADate", laBegin, laEnd) + Range(ps, "JADate", jaBegin, jaEnd);
            return where;
        }

        /// <summary>案件列表：total 为总数，totalMoney 为全部结果的罚没数额合计</summary>
        public static List<CaseInfo> FindPage(int AdminID, int Year, int DepartID, int CauseActionID, int CauseFromID, int CauseTypeID, decimal MinMoney, decimal MaxMoney, string ZBRRealName, string XBRRealName, string Num, string Grade, string IDs, int PersonType, int State, string AFBeginDate, string AFEndDate, string LABeginDate, string LAEndDate, string JABeginDate, string JAEndDate, PagerInfo pager, ref int total, ref decimal totalMoney)
        {
            List<object> ps = new List<object>();
            string where = Where(ps, AdminID, 0, Year, DepartID, CauseActionID, CauseFromID, CauseTypeID, MinMoney, MaxMoney, ZBRRealName, XBRRealName, Num, Grade, IDs, PersonType, State, AFBeginDate, AFEndDate, LABeginDate, LAEndDate, JABeginDate, JAEndDate);
            // The money total covers the whole filtered set before paging and uses the same
            // parameters.
            object money = DbHelper.Scalar("SELECT IFNULL(SUM(" + Money() + "),0) FROM [m_case] WHERE " + where, ps.ToArray());
            totalMoney = money == null || money is DBNull ? 0 : Convert.ToDecimal(money);
            // Page appends its LIMIT and OFFSET parameters after those already in ps.
            return Page(where, "ID DESC", pager, out total, ps.ToArray());
        }

        /// <summary>导出：FindPage 的条件（type 为案件类型，0 不限），不分页，填 RowNumber 和 CauseFromName</summary>
        public static List<CaseInfo> FindExport(int AdminID, int Type, int Year, int DepartID, int CauseActionID, int CauseFromID, int CauseTypeID, decimal MinMoney, decimal MaxMoney, string ZBRRealName, string XBRRealName, string Num, string Grade, int PersonType, int State, string LABeginDate, string LAEndDate, string JABeginDate, string JAEndDate, PagerInfo pager)
        {
            List<object> ps = new List<object>();
            // Export passes "" for ids and for the discovery-date range, so those filters are
            // always off here.
            string where = Where(ps, AdminID, Type, Year, DepartID, CauseActionID, CauseFromID, CauseTypeID, MinMoney, MaxMoney, ZBRRealName, XBRRealName, Num, Grade, "", PersonType, State, "", "", LABeginDate, LAEndDate, JABeginDate, JAEndDate);
            // CauseFromName is selected as an extra column, so each row gets it without a separate
            // lookup.
            List<CaseInfo> list = Query("SELECT *, (SELECT f.Name FROM [m_cause_from] f WHERE f.ID=[m_case].CauseFromID) AS CauseFromName FROM [m_case] WHERE " + where + " ORDER BY ID DESC", ps.ToArray());
            for (int i = 0; i < list.Count; i++)
            {
                // RowNumber starts at 1 and follows the export order, newest ID first.
                list[i].RowNumber = i + 1;
            }
            return list;
        }

        /// <summary>按状态查看可见案件，state 为 0 时不限</summary>
        public static List<CaseInfo> FindSearchPage(int AdminID, int State, PagerInfo pager, out int total)
        {
            List<object> ps = new List<object>();
            string where = "DeleteType=0" + Visible(ps, AdminID);
            if (State != 0)
            {
                where += " AND State=" + P(ps, State);
            }
            return Page(where, "ID DESC", pager, out total, ps.ToArray());
        }

        /// <summary>
        /// 等待该管理员审批的案件：某张审批表的 AuditNum 等于管理员角色的 AuditNum（大于 0）；
        /// 结案审批表为 100 且案件待结案时由 Five 及以上的角色处理（与 API 侧边栏提醒一致）
        /// </summary>
        private static string Waiting(List<object> ps, int adminID)
        {
            // An admin without a role, or with a role whose AuditNum is 0 or less, waits on
            // nothing.
            int level = Scalar("SELECT r.AuditNum FROM [m_admin] a JOIN [m_role] r ON r.ID=a.RoleID WHERE a.ID=@p0", adminID);
            if (level <= 0)
            {
                return "DeleteType=0 AND 1=0";
            }
            // The level parameter is added once and reused by every EXISTS clause.
            string p = P(ps, level);
            List<string> ors = new List<string>();
            // Tables without an AuditNum column are skipped, so the clause follows the schema
            // actually present.
            foreach (string table in AuditTables.Where(t => DbHelper.Columns(t).Contains("AuditNum")))
            {
                ors.Add("EXISTS (SELECT 1 FROM [" + table + "] f WHERE f.CaseID=[m_case].ID AND f.AuditNum=" + p + ")");
            }
            if (level >= Util.AuditNum.Five && DbHelper.Columns("m_case_ajjaspb").Contains("AuditNum"))
            {
                // AuditNum 100 equals AuditDAL.Closed, the value stored after the last approval
                // step. Together with State 2, it marks a case that is ready to settle.
                ors.Add("(State=2 AND EXISTS (SELECT 1 FROM [m_case_ajjaspb] f WHERE f.CaseID=[m_case].ID AND f.AuditNum=100))");
            }
            // Visible is called after the level parameter was added, so its department parameters
            // take the following numbers.
            return "DeleteType=0" + Visible(ps, adminID) + (ors.Count == 0 ? " AND 1=0" : " AND (" + string.Join(" OR ", ors) + ")");
        }

        /// <summary>待审批案件；type 为案件类型（0 不限），最后一个整数参数（调用方都传 12）不使用</summary>
        public static List<CaseInfo> FindAuditPage(int AdminID, int Type, string ZBRRealName, string XBRRealName, int flag, PagerInfo pager, out int total)
        {
            List<object> ps = new List<object>();
            string where = Waiting(ps, AdminID);
            if (Type != 0)
            {
                where += " AND Type=" + P(ps, Type);
            }
            if (!string.IsNullOrEmpty(ZBRRealName))
            {
                where += " AND ZBRRealName LIKE " + Like(ps, ZBRRealName);
            }
            if (!string.IsNullOrEmpty(XBRRealName))
            {
                string p = Like(ps, XBRRealName);
                where += " AND (XBRRealName LIKE " + p + " OR XBRRealName2 LIKE " + p + ")";
            }
            return Page(where, "ID DESC", pager, out total, ps.ToArray());
        }

        /// <summary>待审批案件数</summary>
        public static int FindAuditCount(int AdminID)
        {
            List<object> ps = new List<object>();
            string where = Waiting(ps, AdminID);
            // The count uses the same Waiting clause as FindAuditPage, so the two agree.
            return Scalar("SELECT COUNT(*) FROM [m_case] WHERE " + where, ps.ToArray());
        }

        /// <summary>App 首页的数量：AuditCount 待审批案件数，RemindCount 提醒数（同后台首页 Find_AuditCount）；调用方再添加成员</summary>
        public static ExpandoObject FindRemindCount(int AdminID)
        {
            ExpandoObject model = new ExpandoObject();
            IDictionary<string, object> d = model;
            d["AuditCount"] = FindAuditCount(AdminID);
            d["RemindCount"] = HasReadDAL.FindRemindCount(AdminID);
            return model;
        }

        /// <summary>即将到期：办理中、已立案、未作出处罚决定，且距处罚期限不足 RemindDays 天（含已超期）的可见案件</summary>
        public static List<CaseInfo> FindListOfRemind(int AdminID)
        {
            // @p0 is the unset date and @p1 is today minus 79 days (RemindDays − PunishDays + 1
            // with 10 and 90). A case filed 80 or more days ago, with 10 or fewer days left before
            // its 90-day limit, is listed. Visible's parameters start at @p2.
            List<object> ps = new List<object> { BaseInfo.DefaultDate, DateTime.Today.AddDays(RemindDays - PunishDays + 1) };
            return Query("SELECT * FROM [m_case] WHERE DeleteType=0" + Visible(ps, AdminID) + " AND State=1 AND LADate>@p0 AND PunishDate<=@p0 AND LADate<@p1 ORDER BY LADate", ps.ToArray());
        }

        /// <summary>处罚期限倒计时：立案后 PunishDays（加 days）天内作出决定；不适用时为 ""</summary>
        public static string GetPunishDown(CaseInfo info, int days)
        {
            // The text is empty when the case is settled, not yet filed, or already has a decision
            // date.
            if (info.State == 3 || info.LADate <= BaseInfo.DefaultDate || info.PunishDate > BaseInfo.DefaultDate)
            {
                return "";
            }
            // A case filed 85 days ago with days 0 gives a deadline 5 days ahead, "剩余5天"; one
            // filed 95 days ago gives "已超期5天".
            return Down(info.LADate.AddDays(PunishDays + days));
        }

        /// <summary>缴款期限倒计时：决定送达后 PaymentDays（加 days）天内缴纳；未送达、已缴纳或已结案时为 ""</summary>
        public static string GetPaymentDown(CaseInfo info, int days)
        {
            if (info.State == 3 || info.PunishDate <= BaseInfo.DefaultDate || info.PayDate > BaseInfo.DefaultDate)
            {
                return "";
            }
            // A decision delivered 20 days ago with days 0 gives a deadline 5 days past, "已超期5天".
            return Down(info.PunishDate.AddDays(PaymentDays + days));
        }

        private static string Down(DateTime deadline)
        {
            // Both sides are compared as dates, so the time of day does not change the count, and
            // the deadline day itself shows 0 left.
            int left = (deadline.Date - DateTime.Today).Days;
            return left >= 0 ? "剩余" + left + "天" : "已超期" + (-left) + "天";
        }

        /// <summary>编号查重：NumType 1、4 按部门，2、3 全局；不含已删除的案件</summary>
        public static CaseInfo FindOneByNum(int NumType, int DepartID, string Num)
        {
            // Types 1 and 4 allow the same number in different departments, so the check is
            // limited to the given department.
            if (NumType == 1 || NumType == 4)
            {
                return QueryOne("SELECT * FROM [m_case] WHERE DeleteType=0 AND Num=@p0 AND DepartID=@p1", Num, DepartID);
            }
            return QueryOne("SELECT * FROM [m_case] WHERE DeleteType=0 AND Num=@p0", Num);
        }

        /// <summary>最近新增的案件</summary>
        public static CaseInfo FindOneByPrev()
        {
            // Newest by ID, not by date.
            return QueryOne("SELECT * FROM [m_case] WHERE DeleteType=0 ORDER BY ID DESC LIMIT 1");
        }

        /// <summary>管理员可见（departID 不为 0 时限该部门）的最大案件 ID</summary>
        public static int FindMaxID(int DepartID, int AdminID)
        {
            List<object> ps = new List<object>();
            string where = "DeleteType=0" + Visible(ps, AdminID) + (DepartID == 0 ? "" : " AND DepartID=" + P(ps, DepartID));
            // MAX over no rows gives NULL, which Scalar turns into 0.
            return Scalar("SELECT MAX(ID) FROM [m_case] WHERE " + where, ps.ToArray());
        }

        /// <summary>
        /// 可重新使用的编号：已删除案件（DeleteType 不为 0，由 CaseBLL.Delete 标记，行保留）的编号中，
        /// 没有被正常案件占用的最小一个；NumType 1、4 限本部门。date 取该案件的 OrderDate。没有时为 ""。
        /// </summary>
        public static string FindDeleteNum(int NumType, int DepartID, ref DateTime date)
        {
            bool byDepart = NumType == 1 || NumType == 4;
            // A deleted number is offered only while no live case holds it, counting only the same
            // department for types 1 and 4. Numbers are compared as integers, so "9" comes before
            // "10".
            string sql = "SELECT Num, OrderDate FROM [m_case] c WHERE DeleteType<>0 AND Num<>''" + (byDepart ? " AND DepartID=@p0" : "")
                + " AND NOT EXISTS (SELECT 1 FROM [m_case] l WHERE l.DeleteType=0 AND l.Num=c.Num" + (byDepart ? " AND l.DepartID=c.DepartID" : "") + ")"
                + " ORDER BY CAST(Num AS INTEGER) LIMIT 1";
            // The department parameter is passed only when the SQL refers to @p0.
            DataTable dt = byDepart ? DbHelper.Table(sql, DepartID) : DbHelper.Table(sql);
            if (dt.Rows.Count == 0)
            {
                return "";
            }
            // The date is parsed from the column text using the current culture.
            date = DateTime.Parse(dt.Rows[0]["OrderDate"].ToString());
            return dt.Rows[0]["Num"].ToString();
        }

        /// <summary>部门内编号的最大值（按数字比较，没有时为 0）</summary>
        public static int MaxNum(int DepartID)
        {
            return MaxNumOf(" AND DepartID=@p0", DepartID);
        }

        /// <summary>全部案件编号的最大值（按数字比较，没有时为 0）</summary>
        public static int MaxNum()
        {
            return MaxNumOf("");
        }

        /// <summary>编号带年份（NumType 1、2）时只看本年的案件，新的一年从起始编号重新开始；含已删除的案件</summary>
        private static int MaxNumOf(string where, params object[] ps)
        {
            // Without a NumType column in m_config, numbering is treated as type 0, with no year
            // limit.
            int numType = DbHelper.Columns("m_config").Contains("NumType") ? Scalar("SELECT NumType FROM [m_config] WHERE ID=1") : 0;
            if (numType == 1 || numType == 2)
            {
                where += " AND substr(OrderDate,1,4)=@p" + ps.Length;
                ps = ps.Concat(new object[] { DateTime.Now.Year.ToString() }).ToArray();
            }
            // Numbers are compared after casting to integers, so "0012" counts as 12.
            return Scalar("SELECT IFNULL(MAX(CAST(Num AS INTEGER)),0) FROM [m_case] WHERE 1=1" + where, ps);
        }

        /// <summary>新增案件，返回新 ID</summary>
        public static new int Save(CaseInfo info)
        {
            if (info.CreateDate <= BaseInfo.DefaultDate)
            {
                info.CreateDate = DateTime.Now;
            }
            // BaseDAL<CaseInfo>.Save is named explicitly because a plain Save here would call this
            // hiding method again.
            return BaseDAL<CaseInfo>.Save(info);
        }

        /// <summary>修改案件信息（只写 EditColumns；编号为空时不改），返回 ID，失败为 0</summary>
        public static new int Edit(CaseInfo info)
        {
            HashSet<string> cols = DbHelper.Columns(Table);
            List<object> ps = new List<object>();
            List<string> sets = new List<string>();
            foreach (string name in EditColumns)
            {
                // Columns missing from the table are skipped. An empty Num keeps the stored
                // number, so a form without one cannot blank it.
                if (!cols.Contains(name) || (name == "Num" && string.IsNullOrEmpty(info.Num)))
                {
                    continue;
                }
                // A null property value is sent as "".
                sets.Add("[" + name + "]=" + P(ps, typeof(CaseInfo).GetProperty(name).GetValue(info, null) ?? ""));
            }
            // The ID parameter is added last, so its number follows all the SET parameters.
            string id = P(ps, info.ID);
            return Execute("UPDATE [m_case] SET " + string.Join(",", sets) + " WHERE ID=" + id, ps.ToArray()) > 0 ? info.ID : 0;
        }

        /// <summary>当事人（单位按统一信用代码，个人按身份证号，都没有时按名称）的案件数，含本案</summary>
        public static int FindIllegalNumber(CaseInfo info)
        {
            // PersonType 2 is matched by CreditCode and any other type by IDCard. A person with no
            // IDCard is counted by RealName across all live cases.
            string column = info.PersonType == 2 ? "CreditCode" : "IDCard";
            string value = info.PersonType == 2 ? info.CreditCode : info.IDCard;
            if (string.IsNullOrEmpty(value))
            {
                column = "RealName";
                value = info.RealName;
            }
            if (string.IsNullOrEmpty(value))
            {
                // With no identifier and no name, the count is 0 rather than a count of rows with
                // blank values.
                return 0;
            }
            return Scalar("SELECT COUNT(*) FROM [m_case] WHERE DeleteType=0 AND [" + column + "]=@p0", value);
        }

        /// <summary>统计用：某年（0 为全部）的案件</summary>
        public static List<CaseInfo> FindChartData(int year)
        {
            if (year == 0)
            {
                return Query("SELECT * FROM [m_case] WHERE DeleteType=0 ORDER BY ID");
            }
            // Year is matched on the text of OrderDate, as in Where.
            return Query("SELECT * FROM [m_case] WHERE DeleteType=0 AND substr(OrderDate,1,4)=@p0 ORDER BY ID", year.ToString());
        }

        /// <summary>统计用：全部年份的 TotalCount（案件数）和 TotalMoney（罚没数额合计）；调用方再添加成员</summary>
        public static ExpandoObject FindChartData0()
        {
            ExpandoObject model = new ExpandoObject();
            IDictionary<string, object> d = model;
            d["TotalCount"] = Scalar("SELECT COUNT(*) FROM [m_case] WHERE DeleteType=0");
            object money = DbHelper.Scalar("SELECT IFNULL(SUM(" + Money() + "),0) FROM [m_case] WHERE DeleteType=0");
            d["TotalMoney"] = money == null || money is DBNull ? 0M : Convert.ToDecimal(money);
            return model;
        }

        /// <summary>结案：State=3；给出结案日期时写入，否则保留已有的结案日期（没有时为现在）</summary>
        public static bool Settle(int ID, int AdminID, DateTime JADate = default(DateTime))
        {
            List<object> ps = new List<object> { ID };
            // The ID is @p0, so the date parameters and Visible's department parameters follow it.
            string date = JADate > BaseInfo.DefaultDate
                ? P(ps, JADate)
                : "CASE WHEN JADate>" + P(ps, BaseInfo.DefaultDate) + " THEN JADate ELSE " + P(ps, DateTime.Now) + " END";
            // Visible limits the update to cases the admin can see, and DeleteType=0 leaves
            // deleted cases untouched. The result is false when no row changed.
            return Execute("UPDATE [m_case] SET State=3, JADate=" + date + " WHERE ID=@p0 AND DeleteType=0" + Visible(ps, AdminID), ps.ToArray()) > 0;
        }

        /// <summary>管理员能否看到这个未删除的案件（同列表的部门范围）</summary>
        public static bool IsVisible(int ID, int AdminID)
        {
            List<object> ps = new List<object> { ID };
            return Scalar("SELECT COUNT(*) FROM [m_case] WHERE ID=@p0 AND DeleteType=0" + Visible(ps, AdminID), ps.ToArray()) > 0;
        }

        /// <summary>待结案：State=2，记结案日期</summary>
        public static bool WaitSettle(int CaseID, DateTime date)
        {
            // Unlike Settle, no State, DeleteType or visibility condition applies here;
            // CaseBLL.UpdateWaitSettle checks State beforehand.
            return Execute("UPDATE [m_case] SET State=2, JADate=@p1 WHERE ID=@p0", CaseID, date) > 0;
        }

        /// <summary>取消结案：已结案的案件回到待结案（State=2），结案日期保留</summary>
        public static bool CancelSettle(int ID)
        {
            // Only a settled case changes, so calling this on a case that is already waiting
            // returns false.
            return Execute("UPDATE [m_case] SET State=2 WHERE ID=@p0 AND State=3", ID) > 0;
        }

        /// <summary>取消审核（NoteNum>0）：NoteNum 减 1，该道审批的审批表回到承办人（AuditNum=One）</summary>
        public static bool CancelAudit(int ID)
        {
            int noteNum = Scalar("SELECT NoteNum FROM [m_case] WHERE ID=@p0", ID);
            // The WHERE NoteNum>0 guard keeps a concurrent cancel from taking NoteNum below 0. The
            // value read first names the step to reopen.
            if (noteNum <= 0 || Execute("UPDATE [m_case] SET NoteNum=NoteNum-1 WHERE ID=@p0 AND NoteNum>0", ID) == 0)
            {
                return false;
            }
            // NoteNum 3 becomes 2, and every form of step 3 that has moved past One goes back to
            // One.
            Reopen(ID, noteNum);
            return true;
        }

        /// <summary>取消审核（NoteNum=0）：第一道审批（立案审批）送审中的审批表回到承办人；没有送审中的表时为 false</summary>
        public static bool UpdateIsAudit(int ID)
        {
            return Reopen(ID, 1) > 0;
        }

        /// <summary>把第 noteNum 道审批（m_sheet_menu.NoteNum）的审批表退回承办人，返回改动的行数</summary>
        private static int Reopen(int caseID, int noteNum)
        {
            int n = 0;
            foreach (DataRow row in DbHelper.Table("SELECT Method FROM [m_sheet_menu] WHERE NoteNum=@p0", noteNum).Rows)
            {
                // The form table name is "m_" plus the lower-cased Method, so "Case_Laspb" gives
                // m_case_laspb.
                string table = "m_" + row["Method"].ToString().ToLower();
                if (DbHelper.Columns(table).Contains("AuditNum"))
                {
                    // AuditNum>One leaves forms already back with the case handler unchanged, so
                    // the count is the number of forms actually sent back.
                    n += Execute("UPDATE [" + table + "] SET AuditNum=@p1 WHERE CaseID=@p0 AND AuditNum>@p1", caseID, Util.AuditNum.One);
                }
            }
            return n;
        }

        /// <summary>审批进度，只增不减（减少由 CancelAudit 完成）</summary>
        public static bool UpdateNoteNum(int CaseID, int NoteNum)
        {
            // MAX keeps the larger of the stored and given values, so a stored 3 with a given 2
            // stays 3.
            return Execute("UPDATE [m_case] SET NoteNum=MAX(NoteNum,@p1) WHERE ID=@p0", CaseID, NoteNum) > 0;
        }

        public static bool UpdateStage(int CaseID, int Stage)
        {
            return Execute("UPDATE [m_case] SET Stage=@p1 WHERE ID=@p0", CaseID, Stage) > 0;
        }

        /// <summary>立案时间</summary>
        public static bool UpdateLADate(int CaseID, DateTime date)
        {
            return Execute("UPDATE [m_case] SET LADate=@p1 WHERE ID=@p0", CaseID, date) > 0;
        }

        /// <summary>结案时间</summary>
        public static bool UpdateJADate(int CaseID, DateTime date)
        {
            return Execute("UPDATE [m_case] SET JADate=@p1 WHERE ID=@p0", CaseID, date) > 0;
        }

        /// <summary>告知书送达时间</summary>
        public static bool UpdateInformDate(int CaseID, DateTime date)
        {
            return Execute("UPDATE [m_case] SET InformDate=@p1 WHERE ID=@p0", CaseID, date) > 0;
        }

        /// <summary>决定书送达时间（决定日期）</summary>
        public static bool UpdatePunishDate(int CaseID, DateTime date)
        {
            return Execute("UPDATE [m_case] SET PunishDate=@p1 WHERE ID=@p0", CaseID, date) > 0;
        }

        /// <summary>罚款缴纳：票据号和缴款日期</summary>
        public static bool UpdateFkpj(int CaseID, string BillNum, DateTime PayDate)
        {
            // A null bill number is stored as "".
            return Execute("UPDATE [m_case] SET BillNum=@p1, PayDate=@p2 WHERE ID=@p0", CaseID, BillNum ?? "", PayDate) > 0;
        }

        public static bool UpdateCauseFromID(int CaseID, int CauseFromID)
        {
            return Execute("UPDATE [m_case] SET CauseFromID=@p1 WHERE ID=@p0", CaseID, CauseFromID) > 0;
        }
    }
}
