/*
 * BaseInfo-derived record with TakeDate, HoldDate and DeferDate, cause text, an address, and one
 * string for each named role, such as Anchor, Listener and Recorder.
 */
using System;

namespace Model
{
    /// <summary>
    /// 听证通知书
    /// </summary>
    public class CaseTztzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public DateTime TakeDate { get; set; }

        public string CauseAction { get; set; }

        public DateTime HoldDate { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// Secret is a string, not a bool, so its allowed values are set outside this class.
        /// </summary>
        public string Secret { get; set; }

        public string Anchor { get; set; }

        public string Listener { get; set; }

        public string Recorder { get; set; }

        public string Translater { get; set; }

        public string Identifier { get; set; }

        public string Inspecter { get; set; }

        public DateTime DeferDate { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
