using Model;

namespace DAL
{
    public class CaseDcxwtzsDAL : BaseDAL<CaseDcxwtzsInfo>
    {
        public static CaseDcxwtzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
