using Model;

namespace DAL
{
    public class CaseZgfcyjsDAL : BaseDAL<CaseZgfcyjsInfo>
    {
        public static CaseZgfcyjsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
