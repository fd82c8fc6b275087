using Model;

namespace DAL
{
    public class CaseXqtgcltzsDAL : BaseDAL<CaseXqtgcltzsInfo>
    {
        public static CaseXqtgcltzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
