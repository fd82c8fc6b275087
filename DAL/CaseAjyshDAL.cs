using Model;

namespace DAL
{
    public class CaseAjyshDAL : BaseDAL<CaseAjyshInfo>
    {
        public static CaseAjyshInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
