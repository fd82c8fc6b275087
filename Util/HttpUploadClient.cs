/*
 * Posts one file to the upload handler on the UploadHost setting's host, or on Common.Domain when
 * that setting is empty. The UploadKey setting goes along as a request header. The file's folder
 * relative to root is passed in the query string. The reply is decoded as UTF-8 and returned, and
 * any exception returns its message in place of the reply.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace Util
{
    /// <summary>
    /// 把站点下的文件上传到另一站点（appSetting "UploadHost"，默认本站）的 Upload.ashx?handle=upload_file_code，
    /// 带上两站相同的同步密钥（appSetting "UploadKey"）
    /// </summary>
    public static class HttpUploadClient
    {
        /// <summary>
        /// 上传 fullPath，目标目录为其相对 root 的目录；返回对方的回复文字，出错时为错误信息
        /// </summary>
        public static string PostFile(string root, string fullPath)
        {
            try
            {
                string host = ConfigurationManager.AppSettings["UploadHost"];
                if (string.IsNullOrEmpty(host))
                {
                    host = Common.Domain;
                }
                string rootDir = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar);
                string fileDir = Path.GetDirectoryName(Path.GetFullPath(fullPath));
                // Example: root C:\site and file C:\site\static\a\b.txt give the tail \static\a
                // and the path "static/a/"; a file directly in root gives "".
                string path = fileDir.Length > rootDir.Length ? fileDir.Substring(rootDir.Length).Replace('\\', '/').Trim('/') + "/" : "";
                string url = host.TrimEnd('/') + "/tools/Upload.ashx?handle=upload_file_code&path=" + HttpUtility.UrlEncode(path);
                using (WebClient client = new WebClient())
                {
                    client.Headers.Add("UploadKey", ConfigurationManager.AppSettings["UploadKey"]);
                    return Encoding.UTF8.GetString(client.UploadFile(url, "POST", fullPath));
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
