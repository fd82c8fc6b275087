/*
 * BaseInfo-derived record with auto-properties for one item: EvidenceName, the date and place it
 * was obtained, the ObtainName and ProvideName people, and Evidence text.
 */
using System;

namespace Model
{
    /// <summary>
    /// 取证单
    /// </summary>
    public class CaseQzdInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string EvidenceName { get; set; }

        public DateTime ObtainDate { get; set; }

        public string ObtainAddress { get; set; }

        public string ObtainName { get; set; }

        public string ProvideName { get; set; }

        public string Evidence { get; set; }
    }
}
