/*
 * True only for one or more ASCII digits 0–9; null and "" give false, and signs, spaces or decimal
 * points fail.
 */
using System.Text.RegularExpressions;

namespace Util
{
    /// <summary>
    /// 格式校验
    /// </summary>
    public static class Validator
    {
        /// <summary>
        /// 是否全为数字
        /// </summary>
        public static bool IsNumber(string value)
        {
            return value != null && Regex.IsMatch(value, "^[0-9]+$");
        }
    }
}
