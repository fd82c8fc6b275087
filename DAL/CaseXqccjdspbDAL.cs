using Model;

namespace DAL
{
    public class CaseXqccjdspbDAL : AuditDAL<CaseXqccjdspbInfo>
    {
        public static CaseXqccjdspbInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
