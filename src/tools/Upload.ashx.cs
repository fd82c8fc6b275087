/*
 * Receives uploaded files at an ASP.NET handler, picks a save routine from the "handle" request
 * value, and writes that routine's reply as the response body. ProcessRequest stores the request
 * context in an instance field, and every save routine reads it from there, so no routine may be
 * called before that assignment. Most routines create a dated or fixed folder under /upload/, save
 * each non-empty posted file under a fresh GUID name, and return JSON built by
 * Util.Common.GetSuccess or the local GetSuccess. Image routines also rotate the saved file and
 * make copies sized 200, 500 and 1000 through Util.ImageHelper, and two routines pass the saved
 * file to Util.Ocr. The code-sync route is the only one that keeps uploaded names, and it is gated
 * by a shared key and a check that paths stay under the site root.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Dynamic;
using Newtonsoft.Json;
using System.Drawing;
using System.IO;
using Image = Util.ImageHelper;
using System.Web.SessionState;
namespace UI.tools
{
    /// <summary>
    /// Upload 的摘要说明
    /// </summary>
    public class Upload : IHttpHandler, IRequiresSessionState
    {
        #region Property

        /// <summary>
        /// Per-request state set at the top of ProcessRequest. Every upload method reaches Request,
        /// Files and Server only through this field, so calling one before ProcessRequest fails
        /// with a null reference. IsReusable returning false keeps a single request per instance,
        /// so the field is never shared between requests.
        /// </summary>
        private HttpContext context;

        /// <summary>
        /// 服务器会执行或按代码处理的文件类型：除代码同步（upload_file_code）外不保存
        /// </summary>
        private static readonly string[] executableExts = { ".aspx", ".ashx", ".asmx", ".asax", ".ascx", ".master", ".config", ".cs", ".svc", ".soap", ".rem" };

        #endregion

        #region IHttpHandler Members

        /// <summary>
        /// 处理http请求
        /// </summary>
        /// <param name="context">请求上下文</param>
        public void ProcessRequest(HttpContext context)
        {

            // This assignment must come first, because the extension check and all the save
            // routines below read the request through the field, not the parameter.
            this.context = context;
            // The Request indexer looks in the query string, form, cookies and server variables,
            // so handle may arrive in the URL or as a form field. A missing value is null, matches
            // no branch below, and leaves an empty response body.
            string handle = context.Request["handle"];
            // Every reply goes out as text/plain, including the JSON strings and the APK route's
            // plain "url*name" string.
            context.Response.ContentType = "text/plain";
            //服务器会执行的文件类型不收
            for (int i = 0; i < context.Request.Files.Count && handle != "upload_file_code"; i++)
            {
                // Path.GetExtension keeps the dot and the case, and ToLowerInvariant folds it:
                // "Page.ASPX" gives ".ASPX", then ".aspx", which is found, so the whole request is
                // refused before any file is saved, even if the other files would pass. A name
                // without a dot gives "" and is not matched. Code sync skips this loop through the
                // loop condition.
                if (Array.IndexOf(executableExts, Path.GetExtension(context.Request.Files[i].FileName).ToLowerInvariant()) >= 0)
                {
                    // The return stops dispatch, so no save routine runs and nothing is written to
                    // disk for any file in this request.
                    context.Response.Write(Util.Common.GetFaild("不允许上传该类型的文件"));
                    return;
                }
            }
            //身份证
            if (handle == "upload_file_x")
            {
                // The branches are separate ifs, not an else-if chain, but each compares handle
                // with a different string, so at most one routine runs per request.
                string result = UploadIdCard();
                context.Response.Write(result);
            }
            //营业执照
            if (handle == "upload_file_b")
            {
                string result = UploadBusinessLicense();
                context.Response.Write(result);
            }
            //居住证
            if (handle == "upload_file_z")
            {
                string result = UploadFileByXzzfz();
                context.Response.Write(result);
            }
            //局部图片3个尺寸
            if (handle == "upload_file_o")
            {                string result = UploadFile(true);
                // The handles "upload_file_o", "upload_file_p" and "upload_file_t" all run the
                // same UploadFile(true), so each of them goes through the orientation check and
                // the three resized copies.
                context.Response.Write(result);
            }
            //签名专用
            if (handle == "upload_file_signname")
            {
                string result = UploadFileSignName(true);
                context.Response.Write(result);
            }
            //产品组图
            if (handle == "upload_file_p")
            {
                string result = UploadFile(true);
                context.Response.Write(result);
            }
            //产品组视频
            if (handle == "upload_file_t")
            {

                string result = UploadFile(true);
                context.Response.Write(result);
            }
            //app-apk
            if (handle == "upload_file_apk")
            {
                // This is the only route whose reply is a bare "url*originalName" string instead
                // of a JSON envelope.
                string result = UploadFileAPK();
                context.Response.Write(result);
            }
            //声音
            if (handle == "upload_file_audio")
            {
                string result = UploadFileByAudio();
                context.Response.Write(result);
            }
            //视频
            if (handle == "upload_file_video")
            {
                string result = UploadFileByVideo();
                context.Response.Write(result);
            }
            //Tinymce编辑器图片上传
            if (handle == "upload_file_by_tinymce")
            {
                string result = UploadFileByTinymce();
                context.Response.Write(result);
            }
            //编辑代码中图片附件同步上传，上传路径为代码相对路径
            if (handle == "upload_file_code")
            {
                //只收带同步密钥（appSetting "UploadKey"）的代码同步
                string key = System.Configuration.ConfigurationManager.AppSettings["UploadKey"];
                // If the appSetting is missing or empty, every sync request is refused. Otherwise
                // the UploadKey header must equal the setting exactly, because string inequality
                // here is an ordinal, case-sensitive comparison.
                if (string.IsNullOrEmpty(key) || context.Request.Headers["UploadKey"] != key)
                {
                    context.Response.Write(Util.Common.GetFaild("同步密钥错误"));
                    return;
                }
                // The path may be null. In that case the concatenation in UploadFileCode treats it
                // as empty, and files land directly in the site root.
                string path = context.Request["path"];
                // The variable is reused for the JSON reply. A path outside the root makes
                // UploadFileCode throw HttpException 400, which leaves ProcessRequest without
                // writing anything.
                path = UploadFileCode(path);
                context.Response.Write(path);
            }
        }

        /// <summary>
        /// 通用文件+图片上传
        /// success = true：上传成功
        /// success = false:上传失败
        /// 注释：如果thumb = true;会另外生成200*200，500*500，1000*1000三张图片
        ///  如果thumb = false;只保存原图。
        /// </summary>
        public string UploadFile(bool thumb)
        {
            //文件保存目录路径
            string savePath = "/upload/" + DateTime.Now.ToString("yyyy-MM-dd") + "/";
            // MapPath turns the virtual "/upload/<yyyy-MM-dd>/" folder into a physical one, with
            // one folder per local calendar day. CreateDirectory also builds any missing parent
            // folders.
            string saveDirectory = context.Server.MapPath(savePath);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }

            // Each saved file overwrites Path and Name on this one object, so when several files
            // are posted only the last non-empty one is reported. When none is saved, the object
            // reaches GetSuccess with no members.
            dynamic result = new ExpandoObject();
            //1、 上传文件+生成图片类【文件自动重命名为GUID】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                // Zero-length parts, such as an empty file input, are skipped and produce no file
                // and no result.
                if (file.ContentLength > 0)
                {
                    //文件扩展名
                    string fileExt = Path.GetExtension(file.FileName);
                    //自定义文件名：GUID去掉横线，同一目录下不重名
                    string fileName = Guid.NewGuid().ToString("N");
                    // For "a.JPG" the extension ".JPG" is kept exactly as sent, and the stored
                    // name is 32 hex digits (a GUID with format "N"), giving <saveDirectory><32
                    // hex>.JPG.
                    string savefileName = saveDirectory + fileName + fileExt;
                    // 不含扩展名的保存路径（缩略图在其后加尺寸）
                    string savefileNoExt = saveDirectory + fileName;
                    //创建目录-文件保存
                    file.SaveAs(savefileName);

                    //是否生成小尺寸图片
                    if (thumb)
                    {
                        //判断是否是图片,并且是放在IMG目录，
                        string orientation = Image.GetImgDirect(savefileName);
                        // Only the string "6" from GetImgDirect triggers a rotation. Any other
                        // value leaves the saved file as uploaded before the resized copies are
                        // made.
                        switch (orientation)
                        {
                            case "6":
                                {
                                    Bitmap bmp;
                                    // The copy is taken inside the using block so the Bitmap
                                    // loaded from the file is disposed before the Save below
                                    // writes to the same path. GDI+ keeps a file locked while a
                                    // Bitmap loaded from it is alive.
                                    using (Bitmap source = new Bitmap(savefileName))
                                    {
                                        bmp = new Bitmap(source);// 载入图片
                                    }
                                    // Rotate90FlipNone turns the image 90 degrees clockwise, which
                                    // swaps its width and height.
                                    bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);// 旋转图片为90度
                                    // The rotated image is written with JPEG encoding whatever the
                                    // original extension was.
                                    bmp.Save(savefileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                                    //创建目录-文件保存
                                    var savefileAppend = saveDirectory + "1" + fileName + fileExt;
                                    // A second copy, with "1" prepended to the name, is made at
                                    // the rotated bitmap's width and height with a last argument
                                    // of 100. Width and Height must be read here, before the
                                    // Dispose on the next line.
                                    Image.MakeThumbnail(savefileName, savefileAppend, bmp.Width, bmp.Height, "Auto", 100);
                                    bmp.Dispose();
                                    // Only when that copy exists does it replace the original,
                                    // through a delete and then a move. If it was not made, the
                                    // JPEG written above stays in place. Either way, the resized
                                    // copies below are made from the rotated file.
                                    if (System.IO.File.Exists(savefileAppend))
                                    {
                                        System.IO.File.Delete(savefileName);
                                        System.IO.File.Move(savefileAppend, savefileName);
                                    }
                                } break;
                        }


                        // The resized copies sit beside the original with a size suffix before the
                        // extension, for example <32 hex>_200.JPG, _500.JPG and _1000.JPG.
                        var savefileSmall = savefileNoExt + "_200" + fileExt;
                        var savefileMiddle = savefileNoExt + "_500" + fileExt;
                        var savefileLarge = savefileNoExt + "_1000" + fileExt;
                        // The 200 copy uses mode "Cut" while the 500 and 1000 copies use "Auto".
                        // All three pass 80 as the last argument and read the already rotated
                        // original.
                        Image.MakeThumbnail(savefileName, savefileSmall, 200, 200, "Cut", 80);
                        Image.MakeThumbnail(savefileName, savefileMiddle, 500, 500, "Auto", 80);
                        Image.MakeThumbnail(savefileName, savefileLarge, 1000, 1000, "Auto", 80);

                    }
                    //调用插件上传对象参数
                    result.Path = savePath + fileName + fileExt;
                    // Name is the file name exactly as the client sent it, unchanged.
                    result.Name = file.FileName;
                }
            }
            //返回格式
            return Util.Common.GetSuccess("上传成功", result);
        }



        /// <summary>
        /// 通用文件+图片上传(大尺寸3张)
        /// success = true：上传成功
        /// success = false:上传失败
        /// 注释：图片先旋转270度，再生成200*200，500*500，1000*1000三张图片
        /// </summary>
        public string UploadFileSunmi(bool thumb)
        {
            //文件保存目录路径
            string savePath = "/upload/" + DateTime.Now.ToString("yyyy-MM-dd") + "/";
            string saveDirectory = context.Server.MapPath(savePath);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }

            dynamic result = new ExpandoObject();
            //1、 上传文件+生成图片类【文件自动重命名为GUID】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                if (file.ContentLength > 0)
                {
                    //文件扩展名
                    string fileExt = Path.GetExtension(file.FileName);
                    //自定义文件名：GUID去掉横线，同一目录下不重名
                    string fileName = Guid.NewGuid().ToString("N");
                    string savefileName = saveDirectory + fileName + fileExt;
                    // 不含扩展名的保存路径（缩略图在其后加尺寸）
                    string savefileNoExt = saveDirectory + fileName;
                    //创建目录-文件保存
                    file.SaveAs(savefileName);

                    //是否生成小尺寸图片
                    if (thumb)
                    {
                        //判断是否是图片,并且是放在IMG目录，
                        string orientation = Image.GetImgDirect(savefileName);

                        var savefileSmall = savefileNoExt + "_200" + fileExt;
                        var savefileMiddle = savefileNoExt + "_500" + fileExt;
                        var savefileLarge = savefileNoExt + "_1000" + fileExt;

                        Bitmap bmp;
                        using (Bitmap source = new Bitmap(savefileName))
                        {
                            bmp = new Bitmap(source);// 载入图片
                        }
                        // Unlike UploadFile, the 270-degree turn is applied to every file whenever
                        // thumb is true, without any condition on an orientation value.
                        bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);// 旋转图片为270度
                        // PNG encoding is written under the original extension, so a ".jpg" name
                        // can hold PNG data.
                        bmp.Save(savefileName, System.Drawing.Imaging.ImageFormat.Png);
                        //创建目录-文件保存
                        var savefileAppend = saveDirectory + "1" + fileName + fileExt;
                        // Same replace step as in UploadFile: a "1"-prefixed copy is made at the
                        // rotated size, and if it exists it takes the original's place before the
                        // resized copies are made.
                        Image.MakeThumbnailSunmi(savefileName, savefileAppend, bmp.Width, bmp.Height, "Auto", 100);
                        bmp.Dispose();
                        if (System.IO.File.Exists(savefileAppend))
                        {
                            System.IO.File.Delete(savefileName);
                            System.IO.File.Move(savefileAppend, savefileName);
                        }

                        // All three copies use mode "Auto" and 50 as the last argument, so the 200
                        // copy is not made with "Cut" here.
                        Image.MakeThumbnailSunmi(savefileName, savefileSmall, 200, 200, "Auto", 50);
                        Image.MakeThumbnailSunmi(savefileName, savefileMiddle, 500, 500, "Auto", 50);
                        Image.MakeThumbnailSunmi(savefileName, savefileLarge, 1000, 1000, "Auto", 50);
                    }
                    //调用插件上传对象参数
                    result.Path = Util.Common.Domain + savePath + fileName + fileExt;
                    result.Name = file.FileName;
                }
            }
            //返回格式
            return Util.Common.GetSuccess("上传成功", result);
        }

        /// <summary>
        /// 签名图片上传(大尺寸3张)
        /// success = true：上传成功
        /// success = false:上传失败
        /// 注释：图片先旋转270度，再生成200*200，500*500，1000*1000三张图片
        /// </summary>
        public string UploadFileSignName(bool thumb)
        {
            //文件保存目录路径
            string savePath = "/upload/" + DateTime.Now.ToString("yyyy-MM-dd") + "/";
            // Follows the UploadFileSunmi steps exactly (a 270-degree turn for every file, PNG
            // encoding, the replace step, then three "Auto" copies at 50). The only difference is
            // that the ImageHelper calls go to MakeThumbnailSignName.
            string saveDirectory = context.Server.MapPath(savePath);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }

            dynamic result = new ExpandoObject();
            //1、 上传文件+生成图片类【文件自动重命名为GUID】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                if (file.ContentLength > 0)
                {
                    //文件扩展名
                    string fileExt = Path.GetExtension(file.FileName);
                    //自定义文件名：GUID去掉横线，同一目录下不重名
                    string fileName = Guid.NewGuid().ToString("N");
                    string savefileName = saveDirectory + fileName + fileExt;
                    // 不含扩展名的保存路径（缩略图在其后加尺寸）
                    string savefileNoExt = saveDirectory + fileName;
                    //创建目录-文件保存
                    file.SaveAs(savefileName);

                    //是否生成小尺寸图片
                    if (thumb)
                    {
                        //判断是否是图片,并且是放在IMG目录，
                        string orientation = Image.GetImgDirect(savefileName);

                        var savefileSmall = savefileNoExt + "_200" + fileExt;
                        var savefileMiddle = savefileNoExt + "_500" + fileExt;
                        var savefileLarge = savefileNoExt + "_1000" + fileExt;

                        Bitmap bmp;
                        using (Bitmap source = new Bitmap(savefileName))
                        {
                            bmp = new Bitmap(source);// 载入图片
                        }
                        bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);// 旋转图片为270度
                        bmp.Save(savefileName, System.Drawing.Imaging.ImageFormat.Png);
                        //创建目录-文件保存
                        var savefileAppend = saveDirectory + "1" + fileName + fileExt;
                        Image.MakeThumbnailSignName(savefileName, savefileAppend, bmp.Width, bmp.Height, "Auto", 100);
                        bmp.Dispose();
                        if (System.IO.File.Exists(savefileAppend))
                        {
                            System.IO.File.Delete(savefileName);
                            System.IO.File.Move(savefileAppend, savefileName);
                        }

                        Image.MakeThumbnailSignName(savefileName, savefileSmall, 200, 200, "Auto", 50);
                        Image.MakeThumbnailSignName(savefileName, savefileMiddle, 500, 500, "Auto", 50);
                        Image.MakeThumbnailSignName(savefileName, savefileLarge, 1000, 1000, "Auto", 50);
                    }
                    //调用插件上传对象参数
                    result.Path = Util.Common.Domain + savePath + fileName + fileExt;
                    result.Name = file.FileName;
                }
            }
            //返回格式
            return Util.Common.GetSuccess("上传成功", result);
        }




        /// <summary>
        /// APK文件上传
        /// </summary>
        /// <returns></returns>
        public string UploadFileAPK()
        {
            //文件保存目录路径
            string savePath = "/upload/apk/" + DateTime.Now.ToString("yyyy-MM-dd") + "/";
            // APK files get their own dated folder under /upload/apk/, apart from the image
            // folders.
            string saveDirectory = context.Server.MapPath(savePath);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }
            string json = "";

            //上传文件+生成图片类【文件自动重命名为GUID】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                if (file.ContentLength > 0)
                {
                    //文件扩展名
                    string fileExt = Path.GetExtension(file.FileName);
                    //自定义文件名：GUID去掉横线，同一目录下不重名
                    string fileName = Guid.NewGuid().ToString("N");
                    string savefileName = saveDirectory + fileName + fileExt;
                    // 不含扩展名的保存路径（缩略图在其后加尺寸）
                    string savefileNoExt = saveDirectory + fileName;
                    //创建目录-文件保存
                    file.SaveAs(savefileName);
                    // Built by concatenation as "<Domain>/upload/apk/<yyyy-MM-dd>/<32
                    // hex><ext>*<client file name>". Each saved file overwrites it, so only the
                    // last one is returned, and the method returns "" when no non-empty file was
                    // posted.
                    json = Util.Common.Domain + savePath + fileName + fileExt + "*" + file.FileName;

                }
            }
            //返回格式
            return json;
        }


        /// <summary>
        /// 居住证美化照片上传
        /// success = true：上传成功
        /// success = false:上传失败
        /// </summary>
        public string UploadFileByXzzfz()
        {
            //文件保存目录路径
            string savePath = "/upload/zfzpic/";
            // The folder is fixed rather than dated, so every upload of this kind shares one
            // directory. The GUID names keep them from colliding.
            string saveDirectory = context.Server.MapPath(savePath);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }

            dynamic result = new ExpandoObject();
            //1、 上传文件+生成图片类【文件自动重命名为GUID】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                if (file.ContentLength > 0)
                {
                    //文件扩展名
                    string fileExt = Path.GetExtension(file.FileName);
                    //自定义文件名：GUID去掉横线，同一目录下不重名
                    string fileName = Guid.NewGuid().ToString("N");
                    string savefileName = saveDirectory + fileName + fileExt;
                    // 不含扩展名的保存路径（缩略图在其后加尺寸）
                    string savefileNoExt = saveDirectory + fileName;
                    //创建目录-文件保存
                    file.SaveAs(savefileName);

                    //调用插件上传对象参数
                    result.Path = Util.Common.AddDomain(savePath + fileName + fileExt);
                    result.Name = file.FileName;
                }
            }
            //返回格式
            return Util.Common.GetSuccess("上传成功", result);
        }


        /// <summary>
        /// 录音文件上传
        /// </summary>
        /// <returns></returns>
        public string UploadFileByAudio()
        {
            //文件保存目录路径
            string savePath = "/upload/audio/" + DateTime.Now.ToString("yyyy-MM-dd") + "/";
            // Audio goes to a per-day folder under /upload/audio/. No checks or conversions are
            // done beyond skipping empty parts.
            string saveDirectory = context.Server.MapPath(savePath);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }

            dynamic result = new ExpandoObject();
            //1、 上传文件+生成图片类【文件自动重命名为GUID】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                if (file.ContentLength > 0)
                {
                    //文件扩展名
                    string fileExt = Path.GetExtension(file.FileName);
                    //自定义文件名：GUID去掉横线，同一目录下不重名
                    string fileName = Guid.NewGuid().ToString("N");
                    string savefileName = saveDirectory + fileName + fileExt;
                    // 不含扩展名的保存路径（缩略图在其后加尺寸）
                    string savefileNoExt = saveDirectory + fileName;
                    //创建目录-文件保存
                    file.SaveAs(savefileName);


                    //调用插件上传对象参数AddDomain
                    result.Path = Util.Common.AddDomain(savePath + fileName + fileExt);
                    result.Name = file.FileName;
                }
            }
            //返回格式
            return Util.Common.GetSuccess("上传成功", result);
        }


        /// <summary>
        /// 视频文件上传
        /// </summary>
        /// <returns></returns>
        public string UploadFileByVideo()
        {
            //文件保存目录路径
            string savePath = "/upload/video/" + DateTime.Now.ToString("yyyy-MM-dd") + "/";
            // Video follows the same steps as audio but in /upload/video/<yyyy-MM-dd>/.
            string saveDirectory = context.Server.MapPath(savePath);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }

            dynamic result = new ExpandoObject();
            //1、 上传文件+生成图片类【文件自动重命名为GUID】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                if (file.ContentLength > 0)
                {
                    //文件扩展名
                    string fileExt = Path.GetExtension(file.FileName);
                    //自定义文件名：GUID去掉横线，同一目录下不重名
                    string fileName = Guid.NewGuid().ToString("N");
                    string savefileName = saveDirectory + fileName + fileExt;
                    // 不含扩展名的保存路径（缩略图在其后加尺寸）
                    string savefileNoExt = saveDirectory + fileName;
                    //创建目录-文件保存
                    file.SaveAs(savefileName);


                    //调用插件上传对象参数AddDomain
                    result.Path = Util.Common.AddDomain(savePath + fileName + fileExt);
                    result.Name = file.FileName;
                }
            }
            //返回格式
            return Util.Common.GetSuccess("上传成功", result);
        }


        /// <summary>
        /// Tinymce编辑器图片上传
        /// 返回的data为文件上传所保存的位置（即包含了路径和文件名，是一个相对于服务器的相对路径）；
        /// </summary>
        public string UploadFileByTinymce()
        {
            //文件保存目录路径
            string savePath = "/upload/" + DateTime.Now.ToString("yyyy-MM-dd") + "/";
            //文件保存目录路径 - 文件全物理路径：context.Server.MapPath(savePath);
            string saveDirectory = context.Server.MapPath(savePath);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }

            // Only result.Path is passed to the local GetSuccess at the end, so the reply's data
            // is a single relative path string from the last saved file, or "" when nothing was
            // saved.
            dynamic result = new ExpandoObject();
            //没有文件时回复空路径
            result.Path = "";
            //1、 上传文件+生成图片类【文件自动重命名为GUID】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                if (file.ContentLength > 0)
                {
                    //文件扩展名
                    string fileExt = Path.GetExtension(file.FileName);
                    //自定义文件名：GUID去掉横线，同一目录下不重名
                    string fileName = Guid.NewGuid().ToString("N");
                    string savefileName = saveDirectory + fileName + fileExt;
                    // 不含扩展名的保存路径（缩略图在其后加尺寸）
                    string savefileNoExt = saveDirectory + fileName;
                    //创建目录-文件保存
                    file.SaveAs(savefileName);

                    //调用插件上传对象参数
                    result.Path = savePath + fileName + fileExt;
                    result.Name = file.FileName;
                }
            }
            //返回格式
            return GetSuccess("上传成功", result.Path);
        }


        /// <summary>
        /// 通用文件+图片上传(身份证识别)
        /// </summary>
        public string UploadIdCard()
        {
            //文件保存目录路径
            string savePath = "/upload/idcard/";
            string saveDirectory = context.Server.MapPath(savePath);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }

            // Each saved file replaces the whole result with the object returned by
            // Util.Ocr.GetIdCard for its physical path. With several files the reply carries only
            // the last file's recognition result, and with none it carries an empty object.
            dynamic result = new ExpandoObject();
            //1、 上传文件+生成图片类【文件自动重命名为GUID】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                if (file.ContentLength > 0)
                {
                    //文件扩展名
                    string fileExt = Path.GetExtension(file.FileName);
                    //自定义文件名：GUID去掉横线，同一目录下不重名
                    string fileName = Guid.NewGuid().ToString("N");
                    string savefileName = saveDirectory + fileName + fileExt;
                    // 不含扩展名的保存路径（缩略图在其后加尺寸）
                    string savefileNoExt = saveDirectory + fileName;
                    //创建目录-文件保存
                    file.SaveAs(savefileName);

                    //调用插件上传对象参数
                    result = Util.Ocr.GetIdCard(savefileName);
                }
            }
            //返回格式
            return GetSuccess("上传成功", result);
        }

        /// <summary>
        /// Mirrors UploadIdCard for the "upload_file_b" handle: it saves to the fixed
        /// /upload/blicense/ folder and replies, through the local GetSuccess, with what
        /// Util.Ocr.GetBusinessLicense returns for the last non-empty file.
        /// </summary>
        public string UploadBusinessLicense()
        {
            //文件保存目录路径
            string savePath = "/upload/blicense/";
            string saveDirectory = context.Server.MapPath(savePath);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }

            dynamic result = new ExpandoObject();
            //1、 上传文件+生成图片类【文件自动重命名为GUID】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                if (file.ContentLength > 0)
                {
                    //文件扩展名
                    string fileExt = Path.GetExtension(file.FileName);
                    //自定义文件名：GUID去掉横线，同一目录下不重名
                    string fileName = Guid.NewGuid().ToString("N");
                    string savefileName = saveDirectory + fileName + fileExt;
                    // 不含扩展名的保存路径（缩略图在其后加尺寸）
                    string savefileNoExt = saveDirectory + fileName;
                    //创建目录-文件保存
                    file.SaveAs(savefileName);

                    //调用插件上传对象参数
                    result = Util.Ocr.GetBusinessLicense(savefileName);
                }
            }
            //返回格式
            return GetSuccess("上传成功", result);
        }


        /// <summary>
        /// 编辑代码时文件上传
        /// </summary> 
        /// <param name="path">代码文件路径</param>
        /// <returns></returns>
        public string UploadFileCode(string path)
        {
            //文件保存目录路径
            string rootDirectory = context.Server.MapPath("/");
            // This is plain concatenation with no separator inserted. Relative segments such as
            // "../" are resolved only inside IsWithinDirectory, so the check below runs on the
            // combined, normalized path.
            string saveDirectory = rootDirectory + path;
            // The check runs before CreateDirectory, so a path that resolves outside the root
            // makes no folder and throws HttpException 400 to the caller.
            if (!IsWithinDirectory(saveDirectory, rootDirectory))
            {
                throw new HttpException(400, "Invalid path");
            }
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }

            //上传文件+生成图片类【文件自动重命名为时分秒毫秒】
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                // Despite the rename note above, files keep their uploaded names here, so a later
                // upload with the same name replaces the existing file. File.Delete does nothing
                // when the file is absent.
                HttpPostedFile file = context.Request.Files[i];
                if (file.ContentLength > 0)
                {
                    // Path.GetFileName drops any folder part of the client name, so
                    // "img/../logo.png" becomes "logo.png". The result is appended to
                    // saveDirectory without a separator being added.
                    string saveFileName = saveDirectory + Path.GetFileName(file.FileName);
                    // Parts with an empty name, such as one ending in a separator, or whose
                    // combined path leaves the root are skipped silently, and the remaining files
                    // are still processed.
                    if (string.IsNullOrEmpty(Path.GetFileName(file.FileName)) || !IsWithinDirectory(saveFileName, rootDirectory))
                    {
                        continue;
                    }
                    //先删除文件
                    System.IO.File.Delete(saveFileName);
                    //创建目录-文件保存
                    file.SaveAs(saveFileName);
                }
            }
            //返回格式
            return GetSuccess("上传成功", "");
        }

        /// <summary>
        /// Both paths are normalized with Path.GetFullPath. For example, base "D:\site" becomes
        /// "D:\site\", and target "D:\site\img\..\..\x.png" resolves to "D:\x.png", which does not
        /// start with the base, so the result is false.
        /// </summary>
        private static bool IsWithinDirectory(string targetPath, string baseDirectory)
        {
            string basePath = Path.GetFullPath(baseDirectory);
            // The trailing separator is added so that a sibling such as "D:\site2\a.png" does not
            // pass for base "D:\site" just because it shares a text prefix.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(targetPath);
            // The comparison ignores case, so "d:\SITE\img" counts as inside "D:\site\".
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// 公共返回文件上传
        /// </summary> 
        /// <param name="msg">msg-反馈消息</param>
        /// <param name="data">返回数据</param>
        /// <returns></returns>
        public static string GetSuccess(string msg, dynamic data)
        {
            // State is always true and code always 0, whatever data holds: a path string, an
            // ExpandoObject or an OCR result. Count and PageSize keep their default 0, and the
            // envelope is serialized through Util.SerializeHelper.ToJsonByDynamic.
            JSonInfos jsoninfos = new JSonInfos();
            jsoninfos.State = true;
            jsoninfos.code = 0;
            jsoninfos.msg = msg;
            jsoninfos.data = data;
            return Util.SerializeHelper.ToJsonByDynamic(jsoninfos);
        }

        /// <summary>
        /// 分页返会类
        /// </summary>
        public class JSonInfos
        {
            /// <summary>
            /// These defaults are used by every reply from the local GetSuccess, which overwrites
            /// only State, code, msg and data.
            /// </summary>
            public bool State = true;
            public int code = 0;
            public int Count = 0;
            public dynamic data = new List<object>();
            public int PageSize = 0;
            public string msg = "";
        }

        #endregion

        #region IsReusable Members

        /// <summary>
        /// 是否能重用
        /// </summary>
        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler for each request, which the
                // per-request context field depends on.
                return false;
            }
        }

        #endregion
    }
}
