/*
 * BaseInfo-derived record for one photo entry. It holds a description, date, address, the
 * ZBRRealName and XBRRealName names, a witness, the Photo text and Bak.
 */
using System;

namespace Model
{
    /// <summary>
    /// 现场照片
    /// </summary>
    public class CaseXczpjsmInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        /// <summary>
        /// Arrange is an int, so rows that share a CaseID can be sorted numerically by it.
        /// </summary>
        public int Arrange { get; set; }

        public string PhotoContext { get; set; }

        public DateTime PhotoDate { get; set; }

        public string ZBRRealName { get; set; }

        public string XBRRealName { get; set; }

        public string Witness { get; set; }

        public string Address { get; set; }

        public string Photo { get; set; }

        public string Bak { get; set; }
    }
}
