using Model;

namespace DAL
{
    public class CaseByfqjntzsDAL : BaseDAL<CaseByfqjntzsInfo>
    {
        public static CaseByfqjntzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
