using Model;

namespace DAL
{
    public class CaseAjjaspbDAL : TwoStepAuditDAL<CaseAjjaspbInfo>
    {
        public static CaseAjjaspbInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
