/*
 * Holds a case document linked by CaseID: a BeginDate to EndDate period, several text sections and
 * a SaveDate.
 */
using System;

namespace Model
{
    public class CaseAjdczjbgInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string BasicInfo { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string BasicCase { get; set; }

        public string Find { get; set; }

        public string Evidence { get; set; }

        public string Violated { get; set; }

        public string LegalBasis { get; set; }

        public string Penalty { get; set; }

        public string Refer { get; set; }

        public string Deal { get; set; }

        public string Upper { get; set; }

        /// <summary>
        /// Lower is a decimal while Upper is a string, so BaseInfo leaves Lower at 0 but sets Upper
        /// to "".
        /// </summary>
        public decimal Lower { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
