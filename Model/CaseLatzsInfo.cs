/*
 * Small BaseInfo-derived record holding CauseAction text and a SaveDate, which stays
 * DateTime.MinValue until it is assigned.
 */
using System;

namespace Model
{
    /// <summary>
    /// 立案通知书
    /// </summary>
    public class CaseLatzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string CauseAction { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
