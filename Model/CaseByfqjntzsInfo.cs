/*
 * Holds a case document with send and divide dates and a reason. PunishMoney is a string, so an
 * unset amount is "" rather than 0.
 */
using System;

namespace Model
{
    public class CaseByfqjntzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public DateTime SendDate { get; set; }

        public string PunishMoney { get; set; }

        public DateTime DivideDate { get; set; }

        public string Reason { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
