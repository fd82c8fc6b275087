using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseJcfkspbDAL : AuditDAL<CaseJcfkspbInfo>
    {
        public static List<CaseJcfkspbInfo> FindListByCaseID(int caseID)
        {
            return Query("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID", caseID);
        }

        public static CaseJcfkspbInfo FindOneByCaseID(int caseID)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
        }

        public static List<CaseJcfkspbInfo> FindPage(PagerInfo pager, ref int total)
        {
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }
    }
}
