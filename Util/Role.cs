namespace Util
{
    /// <summary>
    /// 代码中直接引用的角色 ID
    /// </summary>
    public static class Role
    {
        /// <summary>
        /// 中队长：超过 20 分钟仍可撤销违停记录
        /// </summary>
        public const int ZDZ = 7;
    }
}
