/*
 * Holds an inquiry notice for a case with cause, notice date, organ address, other text and
 * SaveDate. Its dates read 1900-01-01 until set.
 */
using System;

namespace Model
{
    /// <summary>
    /// 调查（询问）通知书
    /// </summary>
    public class CaseDcxwtzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string CauseAction { get; set; }

        public DateTime NoticeDate { get; set; }

        public string OrganAddress { get; set; }

        public string Other { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
