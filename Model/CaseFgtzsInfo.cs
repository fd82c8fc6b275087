/*
 * Holds a work-resumption notice for a case with its basis, stop date, correction text, rework
 * date and SaveDate. Unset dates read 1900-01-01.
 */
using System;

namespace Model
{
    /// <summary>
    /// 复工通知书
    /// </summary>
    public class CaseFgtzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string Base { get; set; }

        public DateTime StopDate { get; set; }

        public string CorrectContext { get; set; }

        public DateTime ReworkDate { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
