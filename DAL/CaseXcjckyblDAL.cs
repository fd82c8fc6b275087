using Model;

namespace DAL
{
    public class CaseXcjckyblDAL : BaseDAL<CaseXcjckyblInfo>
    {
        public static CaseXcjckyblInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
