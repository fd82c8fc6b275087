/*
 * BaseInfo-derived record of a check. It holds a time span, the address, the recorder and header
 * names, one evidence person's details, an apply type and reason, the check text and four
 * signatures.
 */
using System;

namespace Model
{
    /// <summary>
    /// 现场检查（勘验）笔录
    /// </summary>
    public class CaseXcjckyblInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        /// <summary>
        /// BeginDate and EndDate are independent properties, and nothing here keeps EndDate after
        /// BeginDate.
        /// </summary>
        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Address { get; set; }

        public string RecordName { get; set; }

        public string HeaderName { get; set; }

        public string EvidenceName { get; set; }

        public string EvidenceWorkUnit { get; set; }

        public string EvidenceCardType { get; set; }

        public string EvidenceIDCard { get; set; }

        public string EvidenceAddress { get; set; }

        public string EvidenceMobile { get; set; }

        /// <summary>
        /// ApplyType is an int code whose values are not defined in this class.
        /// </summary>
        public int ApplyType { get; set; }

        public string ApplyReason { get; set; }

        public string CheckContext { get; set; }

        /// <summary>
        /// Signatures are stored as four numbered name and date pairs. An unused slot keeps a null
        /// name and DateTime.MinValue.
        /// </summary>
        public string SignName1 { get; set; }

        public DateTime SignDate1 { get; set; }

        public string SignName2 { get; set; }

        public DateTime SignDate2 { get; set; }

        public string SignName3 { get; set; }

        public DateTime SignDate3 { get; set; }

        public string SignName4 { get; set; }

        public DateTime SignDate4 { get; set; }
    }
}
