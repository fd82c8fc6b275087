/*
 * BaseInfo-derived record with an int RectifyType, RectifyContext text and a SaveDate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 整改复查意见书
    /// </summary>
    public class CaseZgfcyjsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        /// <summary>
        /// RectifyType defaults to 0 when it is not set.
        /// </summary>
        public int RectifyType { get; set; }

        public string RectifyContext { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
