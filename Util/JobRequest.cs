/*
 * Reads parameters of the current ASP.NET request. Every typed reader goes through
 * GetRequestString and turns a missing or unparsable value into a fixed default rather than
 * throwing. Because of that, a default cannot be told apart from the same value actually being
 * sent.
 */
using System;
using System.Globalization;
using System.Web;
using Model;

namespace Util
{
    /// <summary>
    /// 读取当前请求的参数（先表单，后查询字符串），取不到或格式不对时返回默认值
    /// </summary>
    public static class JobRequest
    {
        /// <summary>
        /// 字符串参数，永不返回 null
        /// </summary>
        public static string GetRequestString(string name)
        {
            HttpContext context = HttpContext.Current;
            // Outside a request, with no HttpContext, every parameter reads as empty.
            if (context == null)
            {
                return "";
            }
            // The form wins over the query string, and a form field sent empty returns "" without
            // consulting the query string, since ?? only skips null.
            return context.Request.Form[name] ?? context.Request.QueryString[name] ?? "";
        }

        /// <summary>
        /// 整数参数，无效时为 0
        /// </summary>
        public static int GetRequestInt(string name)
        {
            int value;
            // " 12 " gives 12; "12.5", "abc" or a number beyond the int range give 0.
            return int.TryParse(GetRequestString(name).Trim(), out value) ? value : 0;
        }

        /// <summary>
        /// 金额参数，无效时为 0
        /// </summary>
        public static decimal GetRequestDecimal(string name)
        {
            decimal value;
            // The invariant culture makes "." the decimal point whatever the server's culture is.
            return decimal.TryParse(GetRequestString(name).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// 日期参数，无效时为 DateHelper.DefaultDate
        /// </summary>
        public static DateTime GetRequestDateTime(string name)
        {
            DateTime value;
            // Parsed with the server's current culture, so the accepted day and month order
            // follows that culture.
            return DateTime.TryParse(GetRequestString(name).Trim(), out value) ? value : DateHelper.DefaultDate;
        }

        /// <summary>
        /// 布尔参数："true"、"1"、"on" 为真
        /// </summary>
        public static bool GetRequestBool(string name)
        {
            string value = GetRequestString(name).Trim().ToLower();
            return value == "true" || value == "1" || value == "on";
        }

        /// <summary>
        /// 分页参数 PageIndex、PageSize，缺省为 PagerInfo 的默认值
        /// </summary>
        public static PagerInfo GetRequestPager()
        {
            PagerInfo pager = new PagerInfo();
            int pageIndex = GetRequestInt("PageIndex");
            int pageSize = GetRequestInt("PageSize");
            // Zero or negative values are ignored, and PagerInfo's own defaults stay.
            if (pageIndex > 0)
            {
                pager.PageIndex = pageIndex;
            }
            if (pageSize > 0)
            {
                pager.PageSize = pageSize;
            }
            return pager;
        }
    }
}
