/*
 * BaseInfo-derived approval record with a SaveAddress, a begin and end date span, and SaveReason
 * and LegalBasis text. These are followed by the CBRYJ-to-XZJGSHYJ sign-off entries and AuditNum.
 */
using System;

namespace Model
{
    /// <summary>
    /// 先行登记保存证据审批表
    /// </summary>
    public class CaseXxdjbczjspbInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string SaveAddress { get; set; }

        /// <summary>
        /// Nothing in the class checks that EndDate is not before BeginDate.
        /// </summary>
        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string SaveReason { get; set; }

        public string LegalBasis { get; set; }

        public string CBRYJ { get; set; }

        public DateTime CBRYJ_Date { get; set; }

        /// <summary>
        /// Reason fields exist only beside CBJGSHYJ and FZJGSHYJ. The other entries hold an
        /// _IsAgree string and a date.
        /// </summary>
        public string CBJGSHYJ_IsAgree { get; set; }

        public string CBJGSHYJ_Reason { get; set; }

        public DateTime CBJGSHYJ_Date { get; set; }

        public string FGLDSHYJ_IsAgree { get; set; }

        public DateTime FGLDSHYJ_Date { get; set; }

        public string DWLDSHYJ_IsAgree { get; set; }

        public DateTime DWLDSHYJ_Date { get; set; }

        public string FZJGSHYJ_IsAgree { get; set; }

        public string FZJGSHYJ_Reason { get; set; }

        public DateTime FZJGSHYJ_Date { get; set; }

        public string XZJGSHYJ_IsAgree { get; set; }

        public DateTime XZJGSHYJ_Date { get; set; }

        /// <summary>
        /// AuditNum is 0 on a new instance.
        /// </summary>
        public int AuditNum { get; set; }
    }
}
