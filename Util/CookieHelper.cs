/*
 * Writes and reads cookies on the current HTTP context. Values are URL-encoded on write and
 * decoded on read, so non-ASCII text makes the round trip. Both methods need HttpContext.Current
 * to be set.
 */
using System;
using System.Web;

namespace Util
{
    /// <summary>
    /// Cookie 读写（值经 URL 编码，可存中文）
    /// </summary>
    public static class CookieHelper
    {
        /// <summary>
        /// 写 Cookie，expires 为有效分钟数
        /// </summary>
        public static void WriteCookie(string name, string value, int expires)
        {
            HttpCookie cookie = new HttpCookie(name, HttpUtility.UrlEncode(value ?? ""));
            cookie.HttpOnly = true;
            // Expiry counts from local now, so expires 30 lapses 30 minutes after the write, and
            // zero or a negative value makes the cookie already expired.
            cookie.Expires = DateTime.Now.AddMinutes(expires);
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 读 Cookie，没有时返回 ""
        /// </summary>
        public static string GetCookie(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            // A missing cookie and a cookie with a null value both give an empty string.
            return cookie == null ? "" : HttpUtility.UrlDecode(cookie.Value ?? "");
        }
    }
}
