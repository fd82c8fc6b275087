using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseXzjdlxcgsDAL : BaseDAL<CaseXzjdlxcgsInfo>
    {
        public static List<CaseXzjdlxcgsInfo> FindListByCaseID(int caseID)
        {
            return Query("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID", caseID);
        }

        public static CaseXzjdlxcgsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
