using Model;

namespace DAL
{
    public class CaseZlxqgztzsDAL : BaseDAL<CaseZlxqgztzsInfo>
    {
        public static CaseZlxqgztzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
