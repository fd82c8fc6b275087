/*
 * BaseInfo-derived record of a recheck with its date, address and text, a Photo string, the
 * RealName and Witness names, and Bak.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工作情况复查记录
    /// </summary>
    public class CaseZlgzqkfcjlInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public DateTime RecheckDate { get; set; }

        public string RecheckAddress { get; set; }

        public string RecheckContext { get; set; }

        /// <summary>
        /// Photo is stored as text, not as image bytes.
        /// </summary>
        public string Photo { get; set; }

        public string RealName { get; set; }

        public string Witness { get; set; }

        public string Bak { get; set; }
    }
}
