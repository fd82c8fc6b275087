/*
 * Names six audit levels, One through Six, as integer constants equal to their numbers.
 */
namespace Util
{
    /// <summary>
    /// 审核级别（RoleInfo.AuditNum 的取值），数值越大级别越高
    /// </summary>
    public static class AuditNum
    {
        public const int One = 1;
        public const int Two = 2;
        public const int Three = 3;
        public const int Four = 4;
        public const int Five = 5;
        public const int Six = 6;
    }
}
