using Model;

namespace DAL
{
    public class CaseSddzjfsqrsDAL : BaseDAL<CaseSddzjfsqrsInfo>
    {
        public static CaseSddzjfsqrsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
