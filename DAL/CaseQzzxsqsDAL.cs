using Model;

namespace DAL
{
    public class CaseQzzxsqsDAL : BaseDAL<CaseQzzxsqsInfo>
    {
        public static CaseQzzxsqsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
