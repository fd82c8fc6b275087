/*
 * Holds one audit record that links an admin to a case, with its content, method and creation
 * time.
 */
using System;

namespace Model
{
    /// <summary>
    /// 审核记录
    /// </summary>
    public class AuditRecordInfo : BaseInfo
    {
        public int ID { get; set; }
        public int AdminID { get; set; }
        public int CaseID { get; set; }
        public string Content { get; set; }
        public DateTime CreateDate { get; set; }
        public string Method { get; set; }
    }
}
