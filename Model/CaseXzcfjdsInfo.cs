/*
 * BaseInfo-derived record of many free-text sections, such as BasicCase, LegalBasis, Evidence,
 * Penalty, Argue and Opinion. It also holds a decimal Lower, a TakeDate and a SaveDate.
 */
using System;

namespace Model
{
    /// <summary>
    /// Shares every property with CaseXqccjdsInfo except Effect.
    /// </summary>
    public class CaseXzcfjdsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string BasicCase { get; set; }

        public string LegalBasis { get; set; }

        public string Regular { get; set; }

        public string Action { get; set; }

        public string Evidence { get; set; }

        public string Violate { get; set; }

        public string Base { get; set; }

        public string IllegalAct { get; set; }

        public string Standard { get; set; }

        public string Penalty { get; set; }

        public string Deal { get; set; }

        public string CauseAction { get; set; }

        /// <summary>
        /// Lower is decimal and reads 0 when unset, while the string sections stay null until
        /// assigned.
        /// </summary>
        public decimal Lower { get; set; }

        public string Type { get; set; }

        public string Whereas { get; set; }

        public DateTime TakeDate { get; set; }

        public string Argue { get; set; }

        public string Consider { get; set; }

        public string Opinion { get; set; }

        public string Believe { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
