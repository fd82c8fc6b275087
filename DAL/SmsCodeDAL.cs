/*
 * Stores one row for each verification code sent to a mobile number, sends it by SMS, and reports
 * the latest code with today's send count.
 */
using System;
using Model;

namespace DAL
{
    /// <summary>
    /// 短信验证码 [m_sms_code]：每发送一次存一行（Mobile, Code, CreateDate）
    /// </summary>
    public class SmsCodeDAL : BaseDAL<SmsCodeInfo>
    {
        /// <summary>验证码短信的模板编号</summary>
        private const string TemplateCode = "SMS_CODE";

        /// <summary>该手机号最近一次的验证码；TodaySendCount 为今天已发送的条数</summary>
        public static SmsCodeInfo FindOneByMobile(string mobile)
        {
            SmsCodeInfo info = QueryOne("SELECT * FROM [m_sms_code] WHERE Mobile=@p0 ORDER BY ID DESC LIMIT 1", mobile ?? "");
            // Counting starts at local midnight through DateTime.Today, so it resets each calendar
            // day rather than over a rolling 24 hours.
            info.TodaySendCount = Scalar("SELECT COUNT(*) FROM [m_sms_code] WHERE Mobile=@p0 AND CreateDate>=@p1", mobile ?? "", DateTime.Today);
            return info;
        }

        /// <summary>保存验证码（计入当天的发送次数）并通过 Common.SendSms 发送，返回是否发送成功</summary>
        public static bool SmsCode(string mobile, string code)
        {
            // The row is saved before sending, so a failed send still counts toward today's total.
            Save(new SmsCodeInfo { Mobile = mobile ?? "", Code = code ?? "", CreateDate = DateTime.Now });
            return Util.Common.SendSms(mobile, "{\"code\":\"" + code + "\"}", TemplateCode);
        }
    }
}
