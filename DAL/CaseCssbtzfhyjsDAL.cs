using Model;

namespace DAL
{
    public class CaseCssbtzfhyjsDAL : TwoStepAuditDAL<CaseCssbtzfhyjsInfo>
    {
        public static CaseCssbtzfhyjsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
