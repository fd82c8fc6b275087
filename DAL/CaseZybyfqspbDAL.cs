using Model;

namespace DAL
{
    public class CaseZybyfqspbDAL : TwoStepAuditDAL<CaseZybyfqspbInfo>
    {
        public static CaseZybyfqspbInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
