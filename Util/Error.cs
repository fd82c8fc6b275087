namespace Util
{
    /// <summary>
    /// 返回的错误码
    /// </summary>
    public static class Error
    {
        /// <summary>
        /// 登录过期
        /// </summary>
        public const int F401 = 401;

        /// <summary>
        /// 签名验证失败
        /// </summary>
        public const int F402 = 402;
    }
}
