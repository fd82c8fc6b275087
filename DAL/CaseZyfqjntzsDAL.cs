using Model;

namespace DAL
{
    public class CaseZyfqjntzsDAL : BaseDAL<CaseZyfqjntzsInfo>
    {
        public static CaseZyfqjntzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
