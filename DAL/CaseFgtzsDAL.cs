using Model;

namespace DAL
{
    public class CaseFgtzsDAL : BaseDAL<CaseFgtzsInfo>
    {
        public static CaseFgtzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
