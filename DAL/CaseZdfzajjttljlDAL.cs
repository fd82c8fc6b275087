/*
 * Adds unfiltered paging to the by-case lookups for CaseZdfzajjttljlInfo.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseZdfzajjttljlDAL : CaseDocDAL<CaseZdfzajjttljlInfo>
    {
        public static List<CaseZdfzajjttljlInfo> FindPage(PagerInfo pager, out int total)
        {
            // The condition "1=1" applies no filter. Only the exact string "desc" sorts newest
            // first.
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }
    }
}
