/*
 * Both methods make the same call with one shared settings object, so every DateTime is written
 * without a time zone or fractional seconds.
 */
using Newtonsoft.Json;

namespace Util
{
    /// <summary>
    /// JSON 序列化，日期格式 yyyy-MM-dd HH:mm:ss
    /// </summary>
    public static class SerializeHelper
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateFormatString = "yyyy-MM-dd HH:mm:ss"
        };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings);
        }

        /// <summary>
        /// 序列化含 dynamic / ExpandoObject 成员的对象
        /// </summary>
        public static string ToJsonByDynamic(object obj)
        {
            // Json.NET writes an ExpandoObject as its name/value pairs, so this takes the same
            // path as ToJson.
            return JsonConvert.SerializeObject(obj, Settings);
        }
    }
}
