using Model;

namespace DAL
{
    public class NonAcceptanceNoticeDAL : BaseDAL<CaseBysltztzsInfo>
    {
        public static CaseBysltztzsInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }
    }
}
