using Model;

namespace DAL
{
    public class CaseAjysspbDAL : AuditDAL<CaseAjysspbInfo>
    {
        public static CaseAjysspbInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
