/*
 * Produces citation text for punishment documents: the bracketed name of a discretion standard,
 * and the article reference inside a legal-basis text, which GetBase wraps into a sentence.
 */
using System.Text.RegularExpressions;
using DAL;
using Util;

namespace BLL
{
    /// <summary>
    /// 裁量标准与法律依据的文字
    /// </summary>
    public class RangeBLL
    {
        /// <summary>
        /// 裁量标准的名称，加书名号，如 "《示例市行政处罚裁量基准》"；没有时为 ""
        /// </summary>
        public static string GetMeasure(int RangeID)
        {
            // Existing book-title marks are trimmed first, so a stored name with or without them
            // gets exactly one pair.
            string name = RangeDAL.FindOneByID(RangeID).Name.Trim().Trim('《', '》');
            return name == "" ? "" : "《" + name + "》";
        }

        /// <summary>
        /// 法律依据里引用的条文，如 "《城市市容和环境卫生管理条例》第三十六条第（一）项：……" 取
        /// "《城市市容和环境卫生管理条例》第三十六条第（一）项"；没有书名号时取冒号前的文字
        /// </summary>
        public static string FindRegular(string LegalBasis)
        {
            string text = (LegalBasis ?? "").Trim();
            // The match is the bracketed title followed by the 第…条, 第…款 or 第…项 parts that directly
            // follow it. Punctuation, a space, a quote or a new title ends it, and a title alone
            // still matches.
            Match match = Regex.Match(text, "《[^》]+》(第[^第，。；：,;:\\s《》“”]+?[条款项])*");
            if (match.Success)
            {
                return match.Value;
            }
            return Common.TrimEndChar(text.Split('：', ':')[0]);
        }

        /// <summary>
        /// 处罚依据：由法律依据得出，"依据" + 引用的条文 + "的规定"；法律依据为空时为 ""
        /// </summary>
        public static string GetBase(string LegalBasis)
        {
            string regular = FindRegular(LegalBasis);
            return regular == "" ? "" : "依据" + regular + "的规定";
        }
    }
}
