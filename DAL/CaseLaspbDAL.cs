/*
 * Extends TwoStepAuditDAL for CaseLaspbInfo with a lookup of rows for several cases at once.
 */
using System.Collections.Generic;
using System.Linq;
using Model;

namespace DAL
{
    public class CaseLaspbDAL : TwoStepAuditDAL<CaseLaspbInfo>
    {
        /// <summary>逗号分隔的案件 ID 对应的行（可为空串）</summary>
        public static List<CaseLaspbInfo> FindListByCaseIDs(string caseIDs)
        {
            List<int> ids = CommonDAL.ToIDs(caseIDs);
            // Empty or unparsable input returns an empty list without touching the database, so an
            // empty IN () is never built.
            if (ids == null || ids.Count == 0)
            {
                return new List<CaseLaspbInfo>();
            }
            // InParams gets the same count as the ids array passed as parameters, so the two must
            // stay in step. Rows come back in ID order, not input order.
            return Query("SELECT * FROM [" + Table + "] WHERE CaseID IN (" + CommonDAL.InParams(ids.Count) + ") ORDER BY ID", ids.Cast<object>().ToArray());
        }
    }
}
