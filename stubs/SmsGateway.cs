// 替身（stand-in）：短信网关（Common.SendSms 背后的短信服务商）。
// 不发送短信：把每条消息（时间、手机号、模板、参数）追加到 ~/App_Data/sms.log
// （不在网站中运行时为程序目录下的 App_Data/sms.log），并报告已发送。
using System;
using System.IO;
using System.Text;

namespace Util
{
    internal static class SmsGateway
    {
        private static readonly object Lock = new object();

        public static bool Send(string mobile, string templateCode, string templateParam)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + mobile + "\t" + templateCode + "\t" + templateParam;
            lock (Lock)
            {
                File.AppendAllText(Common.AppDataFile("sms.log"), line + Environment.NewLine, Encoding.UTF8);
            }
            return true;
        }
    }
}
