using Model;

namespace DAL
{
    public class CaseByxzcfsxgzsDAL : BaseDAL<CaseByxzcfsxgzsInfo>
    {
        public static CaseByxzcfsxgzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
