/*
 * BaseInfo-derived record with WeiFan and Punish text, a begin and end date span, SaveType, and
 * dates for ZBR and XBR.
 */
using System;

namespace Model
{
    /// <summary>
    /// 先行登记保存处理决定书
    /// </summary>
    public class CaseXxdjbccljdsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string WeiFan { get; set; }

        /// <summary>
        /// The span dates are not nullable, and an unset date reads DateTime.MinValue.
        /// </summary>
        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string SaveType { get; set; }

        public string Punish { get; set; }

        public DateTime ZBRDate { get; set; }

        public DateTime XBRDate { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
