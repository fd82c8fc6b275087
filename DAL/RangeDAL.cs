/*
 * Pages [m_range] rows by Sort and then ID, and updates one row's name and sort order.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 案由范围 [m_range]
    /// </summary>
    public class RangeDAL : BaseDAL<RangeInfo>
    {
        public static List<RangeInfo> FindPage(PagerInfo pager, out int total)
        {
            return Page("1=1", "Sort, ID", pager, out total);
        }

        /// <summary>修改名称和排序，返回 ID，失败为 0</summary>
        public static new int Edit(RangeInfo info)
        {
            // The arguments follow the placeholder numbers, not the SQL order: Name is @p0, ID is
            // @p1 and Sort is @p2.
            int n = Execute("UPDATE [m_range] SET Name=@p0,Sort=@p2 WHERE ID=@p1", info.Name, info.ID, info.Sort);
            return n > 0 ? info.ID : 0;
        }
    }
}
