/*
 * BaseInfo-derived record with a CGDate, DocNum, Context text, ExeType and SaveDate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 行政决定履行催告书
    /// </summary>
    public class CaseXzjdlxcgsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        /// <summary>
        /// CGDate and SaveDate are separate values, so setting one does not fill the other.
        /// </summary>
        public DateTime CGDate { get; set; }

        public string DocNum { get; set; }

        public string Context { get; set; }

        public string ExeType { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
