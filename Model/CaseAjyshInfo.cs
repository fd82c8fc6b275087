/*
 * Holds a case document linked by CaseID, with the receiving party's name, cause, act, reason,
 * basis and sheet text, and a SaveDate that reads 1900-01-01 until set.
 */
using System;

namespace Model
{
    /// <summary>
    /// 案件移送
    /// </summary>
    public class CaseAjyshInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string MoveToName { get; set; }

        public string CauseAction { get; set; }

        public string IllegalAct { get; set; }

        public string Reason { get; set; }

        public string Base { get; set; }

        public string Sheet { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
