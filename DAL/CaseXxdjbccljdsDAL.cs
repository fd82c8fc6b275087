using Model;

namespace DAL
{
    public class CaseXxdjbccljdsDAL : BaseDAL<CaseXxdjbccljdsInfo>
    {
        public static CaseXxdjbccljdsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
