/*
 * Pages cause-source rows ordered by Sort then ID, and renames one row by ID, returning that ID
 * when a row was updated or 0 when none matched.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 案件来源 [m_cause_from]
    /// </summary>
    public class CauseFromDAL : BaseDAL<CauseFromInfo>
    {
        public static List<CauseFromInfo> FindPage(PagerInfo pager, out int total)
        {
            return Page("1=1", "Sort, ID", pager, out total);
        }

        /// <summary>修改名称（Sort 不变：保存时送来的是新行的排序值），返回 ID，失败为 0</summary>
        public static new int Edit(CauseFromInfo info)
        {
            int n = Execute("UPDATE [m_cause_from] SET Name=@p0 WHERE ID=@p1", info.Name, info.ID);
            return n > 0 ? info.ID : 0;
        }
    }
}
