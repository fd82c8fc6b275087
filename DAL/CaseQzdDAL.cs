using Model;

namespace DAL
{
    public class CaseQzdDAL : BaseDAL<CaseQzdInfo>
    {
        public static CaseQzdInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
