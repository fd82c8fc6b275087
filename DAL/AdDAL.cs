using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 广告 [m_ad]
    /// </summary>
    public class AdDAL : BaseDAL<AdInfo>
    {
        /// <summary>分页；position 为 0 时不按位置筛选，state 为 -1 表示不筛选（表中没有可筛选的状态列）</summary>
        public static List<AdInfo> FindPage(PagerInfo pager, int position, int state, ref int total)
        {
            return Page("(@p0=0 OR Position=@p0)", "Sort, ID", pager, out total, position);
        }
    }
}
