using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseXqccgzspbDAL : AuditDAL<CaseXqccgzspbInfo>
    {
        public static CaseXqccgzspbInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }

        public static List<CaseXqccgzspbInfo> FindPage(PagerInfo pager, ref int total)
        {
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }
    }
}
