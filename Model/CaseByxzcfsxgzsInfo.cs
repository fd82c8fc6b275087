/*
 * Holds a case notice's inquiry date, cause, fact, evidence and legal basis text, linked by
 * CaseID. It shares its fields with CaseByxzcfjdsInfo, except that it has Address where that class
 * has Sheet.
 */
using System;

namespace Model
{
    /// <summary>
    /// 不予行政处罚事先告知书
    /// </summary>
    public class CaseByxzcfsxgzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public DateTime InquirerDate { get; set; }

        public string CauseAction { get; set; }

        public string Fact { get; set; }

        public string Violated { get; set; }

        public string EvidenceContext { get; set; }

        public string WhichOne { get; set; }

        public string LegalBasis { get; set; }

        public string Address { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
