/*
 * Pages through [m_audit_record] without a filter, newest first only when pager.Desc is "desc".
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 审批记录 [m_audit_record]
    /// </summary>
    public class AuditRecordDAL : BaseDAL<AuditRecordInfo>
    {
        public static List<AuditRecordInfo> FindPage(PagerInfo pager, out int total)
        {
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }
    }
}
