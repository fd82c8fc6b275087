using Model;

namespace DAL
{
    public class CaseXzcfjdspbDAL : AuditDAL<CaseXzcfjdspbInfo>
    {
        public static CaseXzcfjdspbInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
