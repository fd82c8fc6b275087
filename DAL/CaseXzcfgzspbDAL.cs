using Model;

namespace DAL
{
    public class CaseXzcfgzspbDAL : AuditDAL<CaseXzcfgzspbInfo>
    {
        public static CaseXzcfgzspbInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
