/*
 * Data holder derived from BaseInfo with auto-properties only and no logic of its own.
 */
using System;

namespace Model
{
    /// <summary>
    /// 加处罚款决定书
    /// </summary>
    public class CaseJcfkjdsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string JueDingSendType { get; set; }

        public DateTime CuiGaoDate { get; set; }

        public string CuiGaoDocNum { get; set; }

        public DateTime CuiGaoSendDate { get; set; }

        public string CuiGaoSendType { get; set; }

        /// <summary>
        /// PenaltyMoney is decimal, so amounts stay exact and an unset value reads 0. Unset
        /// DateTime fields here read DateTime.MinValue.
        /// </summary>
        public decimal PenaltyMoney { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
