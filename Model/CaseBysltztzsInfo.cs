/*
 * Holds only the case link, a Back string and SaveDate; NonAcceptanceNoticeDAL is typed to it.
 */
using System;

namespace Model
{
    public class CaseBysltztzsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
