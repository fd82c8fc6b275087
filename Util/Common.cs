/*
 * Gathers static helpers used across the program. JSON reply envelopes share one shape for success
 * and failure. Request-signature and timestamp checks are kept apart: CheckSign only matches the
 * hash, and OutTime judges timestamp age. Domain is read from config on every access, and
 * AddDomain, ClearDomain, IsEmptyOrDomain and GetImgList all work against that value. Lookup
 * tables feed ToList, Chinese date, punctuation and money text builds the sentences GetCorrect
 * produces, and the rest covers QR images, SMS sending and a locked append-only log under
 * App_Data.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Dynamic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Hosting;
using Model;
using QRCoder;

namespace Util
{
    /// <summary>
    /// 公共方法：返回值、签名、域名、文字处理、二维码、短信、日志
    /// </summary>
    public static class Common
    {
        #region 返回值

        /// <summary>
        /// 成功：{"State":true,"code":200,"Count":count,"data":data,"PageSize":0,"msg":msg}
        /// </summary>
        public static string GetSuccess(string msg, object data, int count = 0)
        {
            return SerializeHelper.ToJson(new { State = true, code = 200, Count = count, data = data, PageSize = 0, msg = msg });
        }

        /// <summary>
        /// 失败：{"State":false,"code":code,"Count":0,"data":[],"PageSize":0,"msg":msg}，code 如 Error.F401
        /// </summary>
        public static string GetFaild(string msg, int code = 0)
        {
            return SerializeHelper.ToJson(new { State = false, code = code, Count = 0, data = new object[0], PageSize = 0, msg = msg });
        }

        #endregion

        #region 签名与令牌

        /// <summary>
        /// 不需要 Token 的 Act
        /// </summary>
        public static readonly List<string> NoCheckToken = new List<string>
        {
            "Login",
            "Send_RegistSmsCode",
            "Send_BackPwdSmsCode",
            "Init_Home",
            "Update_Client",
            "Find_ConfigInfo",
            "Find_CityData",
            "Save_ParkSignNameOfH5",
        };

        /// <summary>
        /// 签名：Sign = MD5(Act + Timestamp + SignKey)，32 位小写十六进制；SignKey 为 Web.config 的 appSetting
        /// </summary>
        public static bool CheckSign()
        {
            string act = JobRequest.GetRequestString("Act");
            string timestamp = JobRequest.GetRequestString("Timestamp");
            string sign = JobRequest.GetRequestString("Sign");
            string key = ConfigurationManager.AppSettings["SignKey"] ?? "";
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(act + timestamp + key));
                // BitConverter gives uppercase dash-separated pairs. Stripping the dashes and
                // lowercasing yields the 32-character form the Sign value must equal, and the
                // comparison is exact and case-sensitive.
                return sign == BitConverter.ToString(hash).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// 时间戳（Unix 秒）无效或与当前时间相差超过 300 秒时返回 true（链接已过期）
        /// </summary>
        public static bool OutTime(string timestamp)
        {
            long seconds;
            if (!long.TryParse(timestamp, out seconds))
            {
                return true;
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Math.Abs makes the window symmetric, so a timestamp 300 seconds ahead or behind
            // still passes and 301 fails.
            return Math.Abs(now - seconds) > 300;
        }

        /// <summary>
        /// 新令牌（32 位十六进制）
        /// </summary>
        public static string GetToken()
        {
            // The "N" format drops hyphens, leaving 32 lowercase hex digits.
            return Guid.NewGuid().ToString("N");
        }

        #endregion

        #region 域名

        /// <summary>
        /// 站点地址（appSetting "Domain"，不带结尾斜杠）
        /// </summary>
        public static string Domain
        {
            get
            {
                string domain = ConfigurationManager.AppSettings["Domain"];
                // A missing or empty setting gives a fixed local default. The trailing slash is
                // trimmed so that AddDomain can append paths starting with "/" without doubling
                // it.
                return string.IsNullOrEmpty(domain) ? "http://127.0.0.1:8080" : domain.TrimEnd('/');
            }
        }

        /// <summary>
        /// 相对路径前加站点地址
        /// </summary>
        public static string AddDomain(string path)
        {
            if (string.IsNullOrEmpty(path) || path.StartsWith("http://") || path.StartsWith("https://"))
            {
                // Empty paths and absolute http or https URLs come back unchanged, with null
                // turned into an empty string.
                return path ?? "";
            }
            // Paths are joined directly, so "/up/a.jpg" gets a slash from the path itself, while
            // "a.jpg" is glued to the domain with none.
            return Domain + path;
        }

        /// <summary>
        /// 去掉站点地址（可为逗号分隔的多个路径）
        /// </summary>
        public static string ClearDomain(string path)
        {
            // Removes every occurrence of Domain, so with Domain D, "D/a.jpg,D/b.jpg" becomes
            // "/a.jpg,/b.jpg". Null gives an empty string.
            return (path ?? "").Replace(Domain, "");
        }

        /// <summary>
        /// 为空或只有站点地址
        /// </summary>
        public static bool IsEmptyOrDomain(string path)
        {
            // Only a trailing slash on the path is ignored, so Domain + "/" counts as empty but
            // Domain + "/x" does not.
            return string.IsNullOrEmpty(path) || path.TrimEnd('/') == Domain;
        }

        /// <summary>
        /// 取内容中的图片地址：富文本取 img 的 src，否则按逗号拆分
        /// </summary>
        public static List<string> GetImgList(string content)
        {
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(content))
            {
                return list;
            }
            // Captures each img tag's src value, quoted or not, stopping at a quote, whitespace or
            // ">". Case is ignored.
            MatchCollection matches = Regex.Matches(content, "<img[^>]*?src\\s*=\\s*[\"']?([^\"'\\s>]+)", RegexOptions.IgnoreCase);
            if (matches.Count > 0)
            {
                foreach (Match match in matches)
                {
                    list.Add(ClearDomain(match.Groups[1].Value));
                }
                return list;
            }
            // Without img tags the content is treated as a comma list: each entry is trimmed and
            // blanks are dropped, so "a.jpg, ,b.jpg" gives two paths.
            foreach (string item in content.Split(','))
            {
                if (item.Trim() != "")
                {
                    list.Add(ClearDomain(item.Trim()));
                }
            }
            return list;
        }

        #endregion

        #region 字典

        /// <summary>
        /// 子系统名称（键为 ModelPower 中的 CaseType，0 为未开通）
        /// </summary>
        public static readonly Dictionary<int, string> SysName = new Dictionary<int, string>
        {
            { 0, "尚未开通任何系统" },
            { 1, "行政处罚系统" },
            { 2, "简易程序系统" },
            { 3, "违停管理系统" },
            { 4, "执法指导系统" },
        };

        /// <summary>
        /// 当事人类型：1 个人，2 单位（0 按个人）
        /// </summary>
        public static readonly Dictionary<int, string> PersonType = new Dictionary<int, string>
        {
            { 0, "个人" },
            { 1, "个人" },
            { 2, "单位" },
        };

        /// <summary>
        /// ModelPower（逗号分隔的 CaseType）转成 [{CaseType, SysName}]，与 Find_AdminInfo 的 SysList 相同
        /// </summary>
        public static List<object> ToList(string modelPower)
        {
            List<object> list = new List<object>();
            foreach (string item in (modelPower ?? "").Split(','))
            {
                // Non-numeric items become 0 here. Together with 0 and keys missing from SysName
                // they are skipped, so "1,x,3,9" yields entries for 1 and 3, and a duplicate such
                // as "1,1" yields two entries.
                int caseType = DataConvert.ToInt(item);
                if (caseType > 0 && SysName.ContainsKey(caseType))
                {
                    // ExpandoObject builds each entry with just the two members CaseType and
                    // SysName.
                    dynamic sysInfo = new ExpandoObject();
                    sysInfo.CaseType = caseType;
                    sysInfo.SysName = SysName[caseType];
                    list.Add(sysInfo);
                }
            }
            return list;
        }

        #endregion

        #region 日期与文字

        /// <summary>
        /// 时间差，unit："D" 天，"H" 小时，"M" 分钟，其他为秒
        /// </summary>
        public static int DateDiff(DateTime start, DateTime end, string unit)
        {
            // The span is end minus start, and each unit truncates toward zero. So 1 day 23 hours
            // gives 1 for "D", and a start after the end gives zero or a negative number.
            TimeSpan span = end - start;
            // Matching is case-sensitive, so "d" falls through to seconds.
            switch (unit)
            {
                case "D":
                    return (int)span.TotalDays;
                case "H":
                    return (int)span.TotalHours;
                case "M":
                    return (int)span.TotalMinutes;
                default:
                    return (int)span.TotalSeconds;
            }
        }

        /// <summary>
        /// yyyy年MM月dd日，未填写的日期为 ""
        /// </summary>
        public static string TranDateStr(DateTime date)
        {
            // MM and dd pad to two digits. Any date at or before the default, including
            // default(DateTime), prints as empty.
            return date <= DateHelper.DefaultDate ? "" : date.ToString("yyyy年MM月dd日");
        }

        /// <summary>
        /// yyyy年MM月dd日HH时mm分，未填写的日期为 ""
        /// </summary>
        public static string TranMinuteStr(DateTime date)
        {
            return date <= DateHelper.DefaultDate ? "" : date.ToString("yyyy年MM月dd日HH时mm分");
        }

        /// <summary>
        /// 整理拼接出的文字：合并重复的标点，去掉句号前的逗号等（保留换行和空格）
        /// </summary>
        public static string FilterChar(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            // Collapses a run of one repeated mark into a single mark, so "，，，" becomes "，". Mixed
            // runs such as "，、" are left for the next two steps.
            text = Regex.Replace(text, "([。，、；：])\\1+", "$1");
            // Drops a run of commas, enumeration commas, semicolons or colons sitting just before
            // a full stop, so "甲，；。" becomes "甲。".
            text = Regex.Replace(text, "[，、；：]+。", "。");
            // Removes commas, enumeration commas and semicolons right after a full stop, so "。，乙"
            // becomes "。乙". Colons after a full stop are kept.
            text = Regex.Replace(text, "。[，、；]+", "。");
            return text;
        }

        /// <summary>
        /// 去掉末尾的标点，以便接着加"。"
        /// </summary>
        public static string TrimEndChar(string text)
        {
            // Trailing whitespace is cut first so that a mark followed by spaces still goes, then
            // every trailing mark in the set is stripped. For example, "好。！ " becomes "好". Marks
            // outside the set, such as "？", stay.
            return (text ?? "").TrimEnd().TrimEnd('。', '.', '，', ',', '；', ';', '、', '！', '!');
        }

        /// <summary>
        /// 加中文引号，空文字不加
        /// </summary>
        public static string SetQuotation(string text)
        {
            // Only the start is checked, so quoting an already quoted text does not nest quotes.
            if (string.IsNullOrEmpty(text) || text.StartsWith("“"))
            {
                return text ?? "";
            }
            return "“" + text + "”";
        }

        /// <summary>
        /// 金额转中文大写，如 200 为"贰佰元整"，200.05 为"贰佰元零伍分"
        /// </summary>
        public static string MoneyToChinese(decimal money)
        {
            const string digits = "零壹贰叁肆伍陆柒捌玖";
            string[] units = { "", "拾", "佰", "仟" };
            string[] groups = { "", "万", "亿", "万" };
            // Works on the absolute value in fen, rounding half away from zero, so 12.345 becomes
            // 1235 fen. Anything that rounds to 0 fen, even a negative amount, returns 零元整 without
            // 负.
            long fen = (long)Math.Round(Math.Abs(money) * 100, MidpointRounding.AwayFromZero);
            if (fen == 0)
            {
                return "零元整";
            }
            // For 1235 fen, yuan is 12, jiao 3 and cent 5.
            long yuan = fen / 100;
            int jiao = (int)(fen / 10 % 10);
            int cent = (int)(fen % 10);
            StringBuilder sb = new StringBuilder(money < 0 ? "负" : "");
            if (yuan > 0)
            {
                string number = yuan.ToString();
                bool zero = false;
                bool groupHasDigit = false;
                // Walks the yuan digits from left to right. pos is the digit's power of ten: pos %
                // 4 picks 拾/佰/仟, and pos / 4 picks the 万/亿 group word.
                for (int i = 0; i < number.Length; i++)
                {
                    int pos = number.Length - 1 - i;
                    int d = number[i] - '0';
                    // Zeros are not written when met. One 零 goes out before the next non-zero
                    // digit, so 1005 reads 壹仟零伍, and the trailing zeros of 200 produce nothing.
                    if (d == 0)
                    {
                        zero = true;
                    }
                    else
                    {
                        if (zero)
                        {
                            sb.Append('零');
                            zero = false;
                        }
                        sb.Append(digits[d]).Append(units[pos % 4]);
                        groupHasDigit = true;
                    }
                    // At each group boundary the group word is added only if that group held a
                    // non-zero digit. So 100000000 gives 壹亿 with no stray 万, and 10001 gives 壹万零壹.
                    if (pos % 4 == 0)
                    {
                        if (pos > 0 && groupHasDigit)
                        {
                            sb.Append(groups[pos / 4]);
                        }
                        groupHasDigit = false;
                    }
                }
                sb.Append('元');
            }
            if (jiao == 0 && cent == 0)
            {
                sb.Append('整');
                return sb.ToString();
            }
            if (jiao > 0)
            {
                sb.Append(digits[jiao]).Append('角');
            }
            else if (yuan > 0)
            {
                // With no jiao but some cent, 零 bridges yuan and cent, so 10.07 gives 壹拾元零柒分. With
                // no yuan at all, 0.05 gives just 伍分. With cent 0, 12.30 ends at 壹拾贰元叁角 without 整.
                sb.Append('零');
            }
            if (cent > 0)
            {
                sb.Append(digits[cent]).Append('分');
            }
            return sb.ToString();
        }

        /// <summary>
        /// 简易程序责令改正的文字：CorrectType 2 为限期（CorrectDate 前）改正，其他为立即改正
        /// </summary>
        public static string GetCorrect(EasyInfo info)
        {
            // The deadline wording needs both CorrectType 2 and a CorrectDate after the default
            // date; anything else reads 立即.
            string when = info.CorrectType == 2 && info.CorrectDate > DateHelper.DefaultDate ? "于" + TranMinuteStr(info.CorrectDate) + "前" : "立即";
            // Trailing punctuation is stripped so the fixed closing "。" is not doubled. An empty
            // context drops the colon as well.
            string context = TrimEndChar(info.CorrectContext);
            return "责令你（单位）" + when + "改正上述违法行为" + (context == "" ? "" : "：" + context) + "。";
        }

        #endregion

        #region 二维码、短信、日志

        /// <summary>
        /// 生成二维码，返回 PNG 的 data URI（可直接作 img 的 src）
        /// </summary>
        public static string CreateEwm(string content)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content ?? "", QRCodeGenerator.ECCLevel.M))
            {
                // Uses error-correction level M and 10 pixels per module. Null content is encoded
                // as an empty string.
                byte[] png = new PngByteQRCode(data).GetGraphic(10);
                // The PNG stays in memory and is returned Base64-encoded behind the data-URI
                // prefix.
                return "data:image/png;base64," + Convert.ToBase64String(png);
            }
        }

        /// <summary>
        /// 发送短信（模板参数为 JSON 字符串），经 stubs/SmsGateway.cs
        /// </summary>
        public static bool SendSms(string mobile, string templateParam, string templateCode)
        {
            // Passes templateCode before templateParam, the reverse of this method's own parameter
            // order.
            return SmsGateway.Send(mobile, templateCode, templateParam);
        }

        /// <summary>
        /// Shared by every Log call in the process so that concurrent writes do not interleave
        /// lines in the one file.
        /// </summary>
        private static readonly object LogLock = new object();

        /// <summary>
        /// 写日志到 App_Data/log.txt
        /// </summary>
        public static void Log(string message)
        {
            lock (LogLock)
            {
                // Each line is local time, a tab, then the message, appended as UTF-8.
                File.AppendAllText(AppDataFile("log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + message + Environment.NewLine, Encoding.UTF8);
            }
        }

        /// <summary>
        /// App_Data 下的文件路径（不在网站中运行时为程序目录下的 App_Data），目录不存在时创建
        /// </summary>
        internal static string AppDataFile(string fileName)
        {
            string dir = HostingEnvironment.IsHosted ? HostingEnvironment.MapPath("~/App_Data") : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            // CreateDirectory does nothing when the folder already exists, so it can run before
            // every write.
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, fileName);
        }

        #endregion
    }
}
