/*
 * Returns news types one page at a time, ordered by Sort and then ID.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 新闻类型 [m_news_type]
    /// </summary>
    public class NewsTypeDAL : BaseDAL<NewsTypeInfo>
    {
        public static List<NewsTypeInfo> FindPage(PagerInfo pager, out int total)
        {
            // The "1=1" filter matches every row, so paging is the only limit.
            return Page("1=1", "Sort, ID", pager, out total);
        }
    }
}
