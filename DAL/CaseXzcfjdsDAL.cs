using Model;

namespace DAL
{
    public class CaseXzcfjdsDAL : BaseDAL<CaseXzcfjdsInfo>
    {
        public static CaseXzcfjdsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
