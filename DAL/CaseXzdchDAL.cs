using Model;

namespace DAL
{
    public class CaseXzdchDAL : BaseDAL<CaseXzdchInfo>
    {
        public static CaseXzdchInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
