/*
 * Holds a role's name, sort order, a Power string, an AuditNum level (Util.AuditNum 1–6) and
 * ModelPower, a comma list of CaseType numbers that Common.ToList reads.
 */
namespace Model
{
    /// <summary>
    /// 角色
    /// </summary>
    public class RoleInfo : BaseInfo
    {
        public int ID { get; set; }
        public int AuditNum { get; set; }
        public string ModelPower { get; set; }
        public string Name { get; set; }
        public string Power { get; set; }
        public int Sort { get; set; }
    }
}
