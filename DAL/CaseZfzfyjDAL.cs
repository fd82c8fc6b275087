using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseZfzfyjDAL : BaseDAL<CaseZfzfyjInfo>
    {
        public static CaseZfzfyjInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }

        public static List<CaseZfzfyjInfo> FindPage(PagerInfo pager, out int total)
        {
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }
    }
}
