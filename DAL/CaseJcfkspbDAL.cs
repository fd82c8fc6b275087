/*
 * Adds unfiltered paging to AuditDAL for CaseJcfkspbInfo rows.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseJcfkspbDAL : AuditDAL<CaseJcfkspbInfo>
    {
        public static List<CaseJcfkspbInfo> FindPage(PagerInfo pager, ref int total)
        {
            // total is taken by ref but is overwritten through Page's out parameter, so the
            // caller's incoming value is discarded.
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }
    }
}
