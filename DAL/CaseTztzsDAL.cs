using Model;

namespace DAL
{
    public class CaseTztzsDAL : BaseDAL<CaseTztzsInfo>
    {
        public static CaseTztzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
