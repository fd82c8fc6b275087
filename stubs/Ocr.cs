// 替身（stand-in）：OCR 识别服务（Util.Ocr.GetIdCard / GetBusinessLicense，身份证和营业执照识别）。
// 什么也不识别：返回保存的图片地址（Path）和表单要填的字段名，字段值为空。
using System.Dynamic;
using System.IO;
using System.Web.Hosting;

namespace Util
{
    public static class Ocr
    {
        /// <summary>
        /// 身份证：Path、RealName、Sex、Birthday、IDCard、Address
        /// </summary>
        public static object GetIdCard(string path)
        {
            dynamic result = new ExpandoObject();
            result.Path = ToUrl(path);
            result.RealName = "";
            result.Sex = "";
            result.Birthday = "";
            result.IDCard = "";
            result.Address = "";
            return result;
        }

        /// <summary>
        /// 营业执照：Path、RealName（单位名称）、LegalName、CreditCode、Address
        /// </summary>
        public static object GetBusinessLicense(string path)
        {
            dynamic result = new ExpandoObject();
            result.Path = ToUrl(path);
            result.RealName = "";
            result.LegalName = "";
            result.CreditCode = "";
            result.Address = "";
            return result;
        }

        /// <summary>
        /// 站点下的物理路径转为带域名的地址
        /// </summary>
        private static string ToUrl(string path)
        {
            string root = HostingEnvironment.IsHosted ? HostingEnvironment.ApplicationPhysicalPath : null;
            string full = Path.GetFullPath(path);
            if (root == null || !full.StartsWith(root))
            {
                return path;
            }
            return Common.AddDomain("/" + full.Substring(root.Length).Replace('\\', '/').TrimStart('/'));
        }
    }
}
