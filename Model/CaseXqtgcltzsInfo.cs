/*
 * BaseInfo-derived record with Regulate, Days and Sheet text and a SaveDate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 限期提供材料通知书
    /// </summary>
    public class CaseXqtgcltzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string Regulate { get; set; }

        /// <summary>
        /// Days is a string, so any numeric check happens outside this class.
        /// </summary>
        public string Days { get; set; }

        public string Sheet { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
