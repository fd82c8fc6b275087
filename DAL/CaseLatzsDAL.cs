using Model;

namespace DAL
{
    public class CaseLatzsDAL : BaseDAL<CaseLatzsInfo>
    {
        public static CaseLatzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
