/*
 * Converts loosely typed values by trimming their string form and parsing it. Null or unparsable
 * input gives 0 instead of throwing.
 */
using System.Globalization;

namespace Util
{
    /// <summary>
    /// 类型转换，转换失败时返回 0
    /// </summary>
    public static class DataConvert
    {
        public static int ToInt(object value)
        {
            int result;
            // A decimal string such as "12.5" fails int parsing and yields 0.
            return value != null && int.TryParse(value.ToString().Trim(), out result) ? result : 0;
        }

        public static decimal ToDecimal(object value)
        {
            decimal result;
            // Invariant culture fixes "." as the decimal point, so "1,234.5" reads as 1234.5
            // whatever the server culture.
            return value != null && decimal.TryParse(value.ToString().Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : 0;
        }
    }
}
