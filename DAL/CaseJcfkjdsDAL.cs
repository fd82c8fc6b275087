using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseJcfkjdsDAL : BaseDAL<CaseJcfkjdsInfo>
    {
        public static List<CaseJcfkjdsInfo> FindListByCaseID(int caseID)
        {
            return Query("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID", caseID);
        }

        public static List<CaseJcfkjdsInfo> FindPage(PagerInfo pager, out int total)
        {
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }
    }
}
