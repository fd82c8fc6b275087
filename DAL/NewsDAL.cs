using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 新闻 [m_news]
    /// </summary>
    public class NewsDAL : BaseDAL<NewsInfo>
    {
        /// <summary>分页；state 为 -1 表示不筛选（表中没有可筛选的状态列），newsTypeID 为 0 时不按类型筛选</summary>
        public static List<NewsInfo> FindPage(PagerInfo pager, int state, int newsTypeID, out int total)
        {
            return Page("(@p0=0 OR NewsTypeID=@p0)", "Sort, ID", pager, out total, newsTypeID);
        }
    }
}
