/*
 * Adds unfiltered paging to AuditDAL for CaseXqccgzspbInfo rows.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseXqccgzspbDAL : AuditDAL<CaseXqccgzspbInfo>
    {
        public static List<CaseXqccgzspbInfo> FindPage(PagerInfo pager, ref int total)
        {
            // The caller's incoming total is ignored, since Page assigns it through out. Only
            // "desc" sorts newest first.
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }
    }
}
