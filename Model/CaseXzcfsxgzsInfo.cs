/*
 * BaseInfo-derived record with BasicCase, Action, Violate, Evidence, Base, IllegalAct, Standard
 * and Deal text, plus a decimal Lower, a Type and a SaveDate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 行政处罚事先告知书
    /// </summary>
    public class CaseXzcfsxgzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string BasicCase { get; set; }

        public string Action { get; set; }

        public string Violate { get; set; }

        public string Evidence { get; set; }

        public string Base { get; set; }

        public string IllegalAct { get; set; }

        public string Standard { get; set; }

        public string Deal { get; set; }

        /// <summary>
        /// Lower uses decimal, like the matching field on CaseXzcfjdsInfo, so values can move
        /// between the two without conversion.
        /// </summary>
        public decimal Lower { get; set; }

        public string Type { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
