/*
 * Pages cause-type rows ordered by Sort then ID, and updates the name and sort of one row,
 * returning its ID or 0 when no row matched.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 案由类型 [m_cause_type]
    /// </summary>
    public class CauseTypeDAL : BaseDAL<CauseTypeInfo>
    {
        public static List<CauseTypeInfo> FindPage(PagerInfo pager, out int total)
        {
            return Page("1=1", "Sort, ID", pager, out total);
        }

        /// <summary>修改名称和排序，返回 ID，失败为 0</summary>
        public static new int Edit(CauseTypeInfo info)
        {
            // Placeholders follow argument position, not SQL order: Name is @p0, ID is @p1 and
            // Sort is @p2.
            int n = Execute("UPDATE [m_cause_type] SET Name=@p0,Sort=@p2 WHERE ID=@p1", info.Name, info.ID, info.Sort);
            return n > 0 ? info.ID : 0;
        }
    }
}
