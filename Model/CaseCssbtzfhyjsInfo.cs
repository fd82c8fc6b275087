/*
 * Holds a case approval form linked by CaseID: a Type and narrative fields about the measure, then
 * review stages. Each stage is an agreement string with a DateTime of the same prefix, and
 * CBJGSHYJ and FZJGSHYJ also carry a _Reason.
 */
using System;

namespace Model
{
    /// <summary>
    /// 查封扣押（或延期、解除查封扣押）审批表（或延期、解除行政强制措施决定书）
    /// </summary>
    public class CaseCssbtzfhyjsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string Type { get; set; }

        public string OriOpinion { get; set; }

        public string Fact { get; set; }

        public string NeedChange { get; set; }

        public string UndoProp { get; set; }

        public string HandleOpition { get; set; }

        public string CBRYJ { get; set; }

        public DateTime CBRYJ_Date { get; set; }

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
        /// AuditNum is the only int besides the two IDs, so it starts at 0 while every string
        /// starts as "" and every date as 1900-01-01.
        /// </summary>
        public int AuditNum { get; set; }
    }
}
