/*
 * Holds a news item's title, content, image, click count, sort order, creation date and the
 * integer NewsTypeID. Nothing here validates any of them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 新闻
    /// </summary>
    public class NewsInfo : BaseInfo
    {
        public int ID { get; set; }
        public int ClickCount { get; set; }
        public string Context { get; set; }
        public DateTime CreateDate { get; set; }
        public string Img { get; set; }
        public int NewsTypeID { get; set; }
        public int Sort { get; set; }
        public string Title { get; set; }
    }
}
