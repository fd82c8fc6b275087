/*
 * BaseInfo-derived record of a discussion. It holds a time span and address, the DiscussReason,
 * the Anchor and Recorder with their duties, participants, BasicCase text, opinions, a conclusion
 * and a signatory.
 */
using System;

namespace Model
{
    /// <summary>
    /// 重大复杂案件集体讨论记录
    /// </summary>
    public class CaseZdfzajjttljlInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Address { get; set; }

        public string DiscussReason { get; set; }

        public string Anchor { get; set; }

        public string AnchorDuty { get; set; }

        public string Recorder { get; set; }

        public string RecorderDuty { get; set; }

        /// <summary>
        /// JoinAndDuty and AttendAndDuty each hold names and duties in a single string rather than
        /// in a list.
        /// </summary>
        public string JoinAndDuty { get; set; }

        public string AttendAndDuty { get; set; }

        public string BasicCase { get; set; }

        public string OpinionAndReason { get; set; }

        public string Conclusion { get; set; }

        public string Signatory { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
