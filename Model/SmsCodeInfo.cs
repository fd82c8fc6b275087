/*
 * Holds a sent SMS code with its mobile and creation time. TodaySendCount is filled only for
 * display.
 */
using System;

namespace Model
{
    /// <summary>
    /// 短信验证码
    /// </summary>
    public class SmsCodeInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public DateTime CreateDate { get; set; }
        public string Mobile { get; set; }

        // 以下仅用于显示，不入库
        public int TodaySendCount { get; set; }
    }
}
