/*
 * Returns one page of [m_kf] rows ordered by Sort and then ID.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 客服 [m_kf]
    /// </summary>
    public class ServiceDAL : BaseDAL<ServiceInfo>
    {
        /// <summary>分页；state 为 -1 表示不筛选（表中没有可筛选的状态列）</summary>
        public static List<ServiceInfo> FindPage(int state, PagerInfo pager, ref int total)
        {
            // total is passed on as an out argument, so whatever value the caller had in it is
            // replaced.
            return Page("1=1", "Sort, ID", pager, out total);
        }
    }
}
