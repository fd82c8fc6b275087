/*
 * Shared base for case documents: subclasses supply the row type, and Table selects the table the
 * queries run against.
 */
using System.Collections.Generic;

namespace DAL
{
    /// <summary>
    /// 案件文书（表里有 CaseID）：按案件取最新的一条或全部
    /// </summary>
    public class CaseDocDAL<T> : BaseDAL<T> where T : new()
    {
        public static T FindOneByCaseID(int caseID)
        {
            // The table name is spliced into the SQL, while caseID goes in as parameter @p0. The
            // highest ID is treated as the latest document.
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }

        public static List<T> FindListByCaseID(int caseID)
        {
            // Ascending ID returns the documents in insertion order, oldest first.
            return Query("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID", caseID);
        }
    }
}
