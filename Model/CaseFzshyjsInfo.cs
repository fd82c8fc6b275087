/*
 * Holds a legal-review opinion for a case as text fields only. With no dates it needs no System
 * import, and BaseInfo starts every string as "".
 */
namespace Model
{
    /// <summary>
    /// 法制审核意见
    /// </summary>
    public class CaseFzshyjsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string CheckMaterial { get; set; }

        public string OtherMaterial { get; set; }

        public string CBJGBLYJ { get; set; }

        public string AuditContext { get; set; }

        public string OtherContext { get; set; }

        public string SHYJ { get; set; }
    }
}
