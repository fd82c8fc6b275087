using Model;

namespace DAL
{
    public class CaseXzcfsxgzsDAL : BaseDAL<CaseXzcfsxgzsInfo>
    {
        public static CaseXzcfsxgzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
