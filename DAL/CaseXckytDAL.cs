using Model;

namespace DAL
{
    public class CaseXckytDAL : BaseDAL<CaseXckytInfo>
    {
        public static CaseXckytInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
