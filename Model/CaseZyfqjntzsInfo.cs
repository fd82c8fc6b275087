/*
 * BaseInfo-derived record with a SendDate, a PunishMoney string, an int PayType and an ExtendDate.
 * It also holds two numbered period entries, each made of an int, a date and a money string.
 */
using System;

namespace Model
{
    public class CaseZyfqjntzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public DateTime SendDate { get; set; }

        /// <summary>
        /// The amounts here are strings, unlike the decimal PenaltyMoney on CaseJcfkjdsInfo, so any
        /// arithmetic needs parsing first.
        /// </summary>
        public string PunishMoney { get; set; }

        public int PayType { get; set; }

        public DateTime ExtendDate { get; set; }

        public int Period1 { get; set; }

        public DateTime Period1Date { get; set; }

        public string Period1Money { get; set; }

        public int Period2 { get; set; }

        public DateTime Period2Date { get; set; }

        public string Period2Money { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
