/*
 * Wide BaseInfo-derived record made only of auto-properties. It holds applicant details, two agent
 * slots, further name, duty and nation fields, several dates, a Type, two project fields, a court
 * name and a signer.
 */
using System;

namespace Model
{
    /// <summary>
    /// 强制执行申请书
    /// </summary>
    public class CaseQzzxsqsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string T63 { get; set; }

        public string Back { get; set; }

        public string ApplyName { get; set; }

        public string ApplyAddress { get; set; }

        public string ApplyLegalName { get; set; }

        public string ApplyDuty { get; set; }

        public string ApplyPhone { get; set; }

        /// <summary>
        /// Agent details sit in slots numbered 1 and 2 rather than in a list, so a third agent
        /// would need new properties.
        /// </summary>
        public string AgentName1 { get; set; }

        public string AgentUnit1 { get; set; }

        public string AgentDuty1 { get; set; }

        public string AgentName2 { get; set; }

        public string AgentUnit2 { get; set; }

        public string AgentDuty2 { get; set; }

        public string Nation { get; set; }

        public string WorkType { get; set; }

        public string LegalName { get; set; }

        public string LegalDuty { get; set; }

        public string SendBookNum { get; set; }

        /// <summary>
        /// SendDate, TakeDate and MakeDate are not nullable, so a date not yet filled reads
        /// DateTime.MinValue.
        /// </summary>
        public DateTime SendDate { get; set; }

        public DateTime TakeDate { get; set; }

        public DateTime MakeDate { get; set; }

        public string Type { get; set; }

        public string Project1 { get; set; }

        public string Project2 { get; set; }

        public string CourtName { get; set; }

        public string SignName { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
