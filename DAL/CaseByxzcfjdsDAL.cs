using Model;

namespace DAL
{
    public class CaseByxzcfjdsDAL : BaseDAL<CaseByxzcfjdsInfo>
    {
        public static CaseByxzcfjdsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
