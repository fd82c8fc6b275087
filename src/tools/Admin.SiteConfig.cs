/*
 * Admin actions that save site-wide settings and upload options, change menu stage and sort order,
 * send a site file to an upload client, and raise a version number in the admin master page. Each
 * action reads its inputs from the current request through JobRequest and hands them to a DAL call
 * or a file operation. It then turns the outcome into a response string through Admin.GetSuccess
 * or Admin.GetFaild. The path-based upload and the two table-named sort updates first pass their
 * input through IsInsideRoot or IsSafeTableName and return failure early if it is rejected. None
 * of the actions reads AdminID.
 */
using System;
using System.Web;
using Newtonsoft.Json;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.SessionState;
using Util;

namespace UI.Tools
{
    public partial class Admin : IRequiresSessionState, IHttpHandler
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            /// Collects every config field from the request into one ConfigInfo whose ID is fixed
            /// at 1, so each save edits that single row; success means Edit reported more than zero
            /// affected rows.
            /// </summary>
            internal string SaveSiteConfig(int AdminID)
            {
                string Logo = JobRequest.GetRequestString("Logo");
                string WebName = JobRequest.GetRequestString("WebName");
                string ComName = JobRequest.GetRequestString("ComName");
                string BankName = JobRequest.GetRequestString("BankName");
                string BankAccount = JobRequest.GetRequestString("BankAccount");
                string BankNum = JobRequest.GetRequestString("BankNum");
                string Government = JobRequest.GetRequestString("Government");
                string Courthouse = JobRequest.GetRequestString("Courthouse");
                string Contact = JobRequest.GetRequestString("Contact");
                string Address = JobRequest.GetRequestString("Address");
                string Phone = JobRequest.GetRequestString("Phone");

                int NumType = JobRequest.GetRequestInt("NumType");
                int ZeroCount = JobRequest.GetRequestInt("ZeroCount");

                string EasyZeGai1 = JobRequest.GetRequestString("EasyZeGai1");
                string EasyZeGai2 = JobRequest.GetRequestString("EasyZeGai2");
                string EasyChuFa1 = JobRequest.GetRequestString("EasyChuFa1");
                string EasyChuFa2 = JobRequest.GetRequestString("EasyChuFa2");
                string EasyChuFa3 = JobRequest.GetRequestString("EasyChuFa3");

                string ParkWhich = JobRequest.GetRequestString("ParkWhich");
                string ParkAddress = JobRequest.GetRequestString("ParkAddress");
                string ParkPhone = JobRequest.GetRequestString("ParkPhone");
                string ParkGaoZhi = JobRequest.GetRequestString("ParkGaoZhi");
                string ParkChuFa1 = JobRequest.GetRequestString("ParkChuFa1");
                string ParkChuFa2 = JobRequest.GetRequestString("ParkChuFa2");
                string ParkChuFa3 = JobRequest.GetRequestString("ParkChuFa3");

                string EasyPrint = JobRequest.GetRequestString("EasyPrint");
                string ParkPrint = JobRequest.GetRequestString("ParkPrint");

                // Every "_200." in the logo path is reduced to ".", so "logo_200.png" is stored as
                // "logo.png".
                Logo = Logo.Replace("_200.", ".");

                var model = new Model.ConfigInfo
                {
                    ID = 1,
                    Logo = Logo,
                    WebName = WebName,
                    ComName = ComName,
                    BankName = BankName,
                    BankAccount = BankAccount,
                    BankNum = BankNum,
                    Government = Government,
                    Courthouse = Courthouse,
                    Contact = Contact,
                    Address = Address,
                    Phone = Phone,

                    NumType = NumType,
                    ZeroCount = ZeroCount,

                    EasyZeGai1 = EasyZeGai1,
                    EasyZeGai2 = EasyZeGai2,
                    EasyChuFa1 = EasyChuFa1,
                    EasyChuFa2 = EasyChuFa2,
                    EasyChuFa3 = EasyChuFa3,

                    ParkWhich = ParkWhich,
                    ParkAddress = ParkAddress,
                    ParkPhone = ParkPhone,
                    ParkGaoZhi = ParkGaoZhi,
                    ParkChuFa1 = ParkChuFa1,
                    ParkChuFa2 = ParkChuFa2,
                    ParkChuFa3 = ParkChuFa3,

                    EasyPrint = EasyPrint,
                    ParkPrint = ParkPrint
                };

                // A return of zero, such as when no row has ID 1, is reported as a failed save.
                int count = DAL.ConfigDAL.Edit(model);

                if (count > 0)
                {
                    return Admin.GetSuccess("保存成功", "");
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }

            /// <summary>
            /// Both strings go to UpdateUpFiles exactly as received, and its boolean result picks
            /// the reply.
            /// </summary>
            internal string SaveUploadSettings(int AdminID)
            {
                string UpFolds = JobRequest.GetRequestString("UpFolds");
                string UpFiles = JobRequest.GetRequestString("UpFiles");

                bool bRes = DAL.ConfigDAL.UpdateUpFiles(UpFolds, UpFiles);

                if (bRes)
                {
                    return Admin.GetSuccess("保存成功", "");
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }

            internal string SaveAndUploadFile(int AdminID)
            {
                string file = JobRequest.GetRequestString("file");

                // MapPath("/") gives the site's physical root; the requested file is appended to
                // it by plain string concatenation.
                string root = System.Web.HttpContext.Current.Server.MapPath("/");

                // Rejects any combined path that resolves outside the site root, such as one built
                // with "..\..", before anything is posted, and gives the same message as a failed
                // upload.
                if (!IsInsideRoot(root, root + file))
                {
                    return Admin.GetFaild("保存并上传失败");
                }

                // Receives the root and the full file path.
                string res = HttpUploadClient.PostFile(root, root + file);

                // Success is judged only by whether the response text contains that phrase, so any
                // other reply counts as failure.
                if (res.Contains("上传成功"))
                {
                    return Admin.GetSuccess("保存并上传成功", "");
                }
                else
                {
                    return Admin.GetFaild("保存并上传失败");
                }
            }

            internal string ChangeMenuStage(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int Stage = JobRequest.GetRequestInt("Stage");

                // ID and Stage are passed through unchecked; the DAL result alone decides the
                // reply.
                bool bRes = DAL.SheetMenuDAL.ReStage(ID, Stage);

                if (bRes)
                {
                    return Admin.GetSuccess("修改成功", "");
                }
                else
                {
                    return Admin.GetFaild("修改失败");
                }
            }

            internal string ChangeSort(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int Sort = JobRequest.GetRequestInt("Sort");
                string table = JobRequest.GetRequestString("Table");

                // The table name goes to ReSort as a name rather than a value, so it must pass the
                // pattern check first.
                if (!IsSafeTableName(table))
                {
                    return Admin.GetFaild("修改失败");
                }

                bool bRes = DAL.CommonDAL.ReSort(ID, Sort, table);

                if (bRes)
                {
                    return Admin.GetSuccess("修改成功", "");
                }
                else
                {
                    return Admin.GetFaild("修改失败");
                }
            }

            internal string ChangeTotalSort(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int TotalSort = JobRequest.GetRequestInt("TotalSort");
                string table = JobRequest.GetRequestString("Table");

                // Uses the same table-name check as ChangeSort, for the same reason.
                if (!IsSafeTableName(table))
                {
                    return Admin.GetFaild("修改失败");
                }

                bool bRes = DAL.CommonDAL.ReTotalSort(ID, TotalSort, table);

                if (bRes)
                {
                    return Admin.GetSuccess("修改成功", "");
                }
                else
                {
                    return Admin.GetFaild("修改失败");
                }
            }

            /// <summary>
            /// Both paths are normalized with GetFullPath, which resolves ".." segments, before the
            /// prefix comparison.
            /// </summary>
            private static bool IsInsideRoot(string root, string path)
            {
                try
                {
                    string fullRoot = Path.GetFullPath(root);
                    // The trailing separator stops a sibling folder from matching by prefix, for
                    // example "C:\site2\a" against root "C:\site".
                    if (!fullRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        fullRoot += Path.DirectorySeparatorChar;
                    }
                    string fullPath = Path.GetFullPath(path);
                    // The comparison ignores case.
                    return fullPath.StartsWith(fullRoot, StringComparison.OrdinalIgnoreCase);
                }
                catch (Exception)
                {
                    // Any path that GetFullPath cannot resolve is treated as outside the root.
                    return false;
                }
            }

            private static bool IsSafeTableName(string table)
            {
                // Requires one or more word characters or dots, so "dbo.Menu" passes while null,
                // empty or "Menu;x" fail.
                return table != null && Regex.IsMatch(table, "^[\\w.]+$");
            }

            /// <summary>
            /// Keeps a version number in the first line of Site.Master, for example
            /// "&lt;!--7--&gt;", and raises it along with the matching "v=" strings in the rest of
            /// the page.
            /// </summary>
            internal string ClearCache(int AdminID)
            {
                try
                {
                    string masterPath = System.Web.HttpContext.Current.Server.MapPath("/Admin/Site.Master");

                    // A missing master file is skipped, and success is still returned.
                    if (System.IO.File.Exists(masterPath))
                    {
                        // The file is read whole and closed at once, so nothing below holds it open.
                        StringReader masterFile = new StringReader(File.ReadAllText(masterPath, Encoding.UTF8));

                        // In an empty file firstLine is null, so the Replace below throws and the
                        // catch reports failure.
                        string firstLine = masterFile.ReadLine();
                        string masterBody = masterFile.ReadToEnd();

                        int version = DataConvert.ToInt(firstLine.Replace("<!--", "").Replace("-->", ""));

                        // With version 7, each "v=7" in the body becomes "v=8", so references that
                        // carry the version string point at a new value.
                        masterBody = Regex.Replace(masterBody, "v=" + version, "v=" + (version + 1));

                        masterFile.Close();

                        // Writes the raised number back as the first line, followed by the rest of
                        // the page, replacing the whole file.
                        File.WriteAllText(masterPath, "<!--" + (version + 1) + "-->\n" + masterBody, Encoding.UTF8);
                    }

                    return Admin.GetSuccess("清除缓存成功！", "");
                }
                catch (Exception)
                {
                    // Any failure while reading, parsing or writing ends up here as a single
                    // failure message.
                    return Admin.GetFaild("清除缓存失败");
                }
            }
        }
    }
}
