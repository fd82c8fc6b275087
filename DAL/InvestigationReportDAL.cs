/*
 * Reads investigation report rows for several cases at once, using the table name supplied by its
 * base class CaseDocDAL.
 */
using System.Collections.Generic;
using System.Linq;
using Model;

namespace DAL
{
    public class InvestigationReportDAL : CaseDocDAL<CaseAjdczjbgInfo>
    {
        /// <summary>逗号分隔的案件 ID 对应的行（可为空串）</summary>
        public static List<CaseAjdczjbgInfo> FindListByCaseIDs(string caseIDs)
        {
            List<int> ids = CommonDAL.ToIDs(caseIDs);
            // Null, empty or any non-numeric ID gives an empty list without querying.
            if (ids == null || ids.Count == 0)
            {
                return new List<CaseAjdczjbgInfo>();
            }
            return Query("SELECT * FROM [" + Table + "] WHERE CaseID IN (" + CommonDAL.InParams(ids.Count) + ") ORDER BY ID", ids.Cast<object>().ToArray());
        }
    }
}
