using Model;

namespace DAL
{
    public class CaseXxdjbczjspbDAL : TwoStepAuditDAL<CaseXxdjbczjspbInfo>
    {
        public static CaseXxdjbczjspbInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
