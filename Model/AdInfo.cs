/*
 * Holds an advertisement's fields. BaseInfo starts its strings as "" and its three dates as
 * 1900-01-01, and the int fields start at 0.
 */
using System;

namespace Model
{
    /// <summary>
    /// 广告
    /// </summary>
    public class AdInfo : BaseInfo
    {
        public int ID { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Img { get; set; }
        public string Link { get; set; }
        public string Name { get; set; }
        public int Position { get; set; }
        public int SID { get; set; }
        public int Sort { get; set; }
        public int Type { get; set; }
    }
}
