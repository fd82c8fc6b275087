using Model;

namespace DAL
{
    public class CaseDzsjzjtqblDAL : BaseDAL<CaseDzsjzjtqblInfo>
    {
        public static CaseDzsjzjtqblInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
