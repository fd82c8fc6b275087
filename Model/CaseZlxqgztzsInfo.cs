/*
 * BaseInfo-derived record with Fact, Violate and Base text, a CorrectType, CorrectDate and
 * CorrectContext, and a SaveDate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 责令限期改正通知书
    /// </summary>
    public class CaseZlxqgztzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string Fact { get; set; }

        public string Violate { get; set; }

        public string Base { get; set; }

        /// <summary>
        /// CorrectType is a string here, while RectifyType and CollectType in the other records are
        /// ints.
        /// </summary>
        public string CorrectType { get; set; }

        public DateTime CorrectDate { get; set; }

        public string CorrectContext { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
