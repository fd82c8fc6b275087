using Model;

namespace DAL
{
    public class CaseXqccjdsDAL : BaseDAL<CaseXqccjdsInfo>
    {
        public static CaseXqccjdsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
