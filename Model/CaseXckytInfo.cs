/*
 * BaseInfo-derived record that pairs an Img string with its description and date. It adds name and
 * date pairs for the maker, person, evidence and inquest roles, plus the person's address and
 * phone.
 */
using System;

namespace Model
{
    /// <summary>
    /// 现场勘验图
    /// </summary>
    public class CaseXckytInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        /// <summary>
        /// Img is a string, not image bytes.
        /// </summary>
        public string Img { get; set; }

        public string PhotoContext { get; set; }

        public DateTime PhotoDate { get; set; }

        public string MakeName { get; set; }

        public string PersonName { get; set; }

        public DateTime PersonDate { get; set; }

        public string EvidenceName { get; set; }

        public DateTime EvidenceDate { get; set; }

        public string InquestName { get; set; }

        public DateTime InquestDate { get; set; }

        public string PersonAddress { get; set; }

        public string PersonPhone { get; set; }
    }
}
