/*
 * Request handlers on the nested ApiActions class read form fields through JobRequest, call a
 * static DAL method, and answer with a string built by GetSuccess or GetFaild. CaseXqccgzspb and
 * CaseFzshyjs records share one save pattern. An ID of 0 inserts through Save, any other ID
 * updates through Update, and a positive DAL result counts as success. Deletes pass the ID and a
 * bracketed table name to CommonDAL.DeleteByID. The file also returns the latest upgrade record.
 * It also turns an uploaded Base64 head image into a JPEG and four thumbnails in a folder for each
 * admin.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.IO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing;
using System.Dynamic;
using Model;
using Util;

namespace UI.Tools
{
    /// <summary>
    /// API 的摘要说明
    /// </summary>
    public partial class API : IHttpHandler, IRequiresSessionState
    {
    private sealed partial class ApiActions {
    /// <summary>
    /// Every field is copied from the request as sent, with no checks. The model built here, not a
    /// row read back from the database, is what the success response returns in Info.
    /// </summary>
    internal string SaveCaseXqccgzspb(int AdminID)
    {
    int ID = Util.JobRequest.GetRequestInt("ID");
    int CaseID = Util.JobRequest.GetRequestInt("CaseID");
    string CBJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
    string CBJGSHYJ_Reason = Util.JobRequest.GetRequestString("CBJGSHYJ_Reason");
    DateTime CBJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
    string FGLDSHYJ_IsAgree = Util.JobRequest.GetRequestString("FGLDSHYJ_IsAgree");
    DateTime FGLDSHYJ_Date = Util.JobRequest.GetRequestDateTime("FGLDSHYJ_Date");
    string DWLDSHYJ_IsAgree = Util.JobRequest.GetRequestString("DWLDSHYJ_IsAgree");
    DateTime DWLDSHYJ_Date = Util.JobRequest.GetRequestDateTime("DWLDSHYJ_Date");
    string FZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("FZJGSHYJ_IsAgree");
    string FZJGSHYJ_Reason = Util.JobRequest.GetRequestString("FZJGSHYJ_Reason");
    DateTime FZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
    string XZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
    DateTime XZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("XZJGSHYJ_Date");
    int AuditNum = Util.JobRequest.GetRequestInt("AuditNum");
    int trows = 0;

    Model.CaseXqccgzspbInfo info = new Model.CaseXqccgzspbInfo();
    info.ID = ID;
    info.CaseID = CaseID;
    info.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
    info.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
    info.CBJGSHYJ_Date = CBJGSHYJ_Date;
    info.FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree;
    info.FGLDSHYJ_Date = FGLDSHYJ_Date;
    info.DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree;
    info.DWLDSHYJ_Date = DWLDSHYJ_Date;
    info.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
    info.FZJGSHYJ_Reason = FZJGSHYJ_Reason;
    info.FZJGSHYJ_Date = FZJGSHYJ_Date;
    info.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
    info.XZJGSHYJ_Date = XZJGSHYJ_Date;
    info.AuditNum = AuditNum;

    // ID 0 marks a new row and goes to Save. Any other ID is treated as an existing row and goes
    // to Update, so a client editing a row must send its ID back.
    if (ID == 0)
    {
    trows = DAL.CaseXqccgzspbDAL.Save(info);
    }
    else
    {
    trows = DAL.CaseXqccgzspbDAL.Update(info);
    }
    if (trows > 0)
    {
    dynamic Sdata = new ExpandoObject();
    Sdata.Info = info;
    return GetSuccess("保存成功", Sdata);
    }
    else
    return GetFaild("保存失败");
    }
    /// <summary>
    /// Deletes by ID from [m_case_xqccgzspb]. The boolean from DeleteByID alone selects between the
    /// success response, with an empty data object, and the failure response.
    /// </summary>
    internal string DeleteCaseXqccgzspb(int AdminID)
    {
    int ID = Util.JobRequest.GetRequestInt("ID");

    bool result = DAL.CommonDAL.DeleteByID(ID, "[m_case_xqccgzspb]");
    if (result)
    {
    dynamic Sdata = new ExpandoObject();
    return GetSuccess("删除成功", Sdata);
    }
    else
    return GetFaild("删除失败");
    }
    /// <summary>
    /// The pager comes from the request. totalCount is filled through FindPage's out parameter and
    /// is sent as Count next to the page's rows in List.
    /// </summary>
    internal string ListCaseFzshyjs(int AdminID)
    {
    Model.PagerInfo page = Util.JobRequest.GetRequestPager();
    int totalCount = 0;
    List<Model.CaseFzshyjsInfo> listInfo = DAL.CaseFzshyjsDAL.FindPage(page, out totalCount);
    var Sdata = new
    {
    List = listInfo,
    Count = totalCount,
    };
    return Util.Common.GetSuccess("获取成功", Sdata);
    }
    /// <summary>
    /// The model from FindOneByID goes into Info without a null check, so whatever the DAL gives
    /// for an unknown ID is passed through.
    /// </summary>
    internal string GetCaseFzshyjs(int AdminID)
    {
    int ID = Util.JobRequest.GetRequestInt("ID");
    Model.CaseFzshyjsInfo model = DAL.CaseFzshyjsDAL.FindOneByID(ID);
    dynamic Sdata = new ExpandoObject();
    Sdata.Info = model;
    return GetSuccess("获取成功", Sdata);
    }
    internal string SaveCaseFzshyjs(int AdminID)
    {
    int ID = Util.JobRequest.GetRequestInt("ID");
    int CaseID = Util.JobRequest.GetRequestInt("CaseID");
    string Back = Util.JobRequest.GetRequestString("Back");
    string CheckMaterial = Util.JobRequest.GetRequestString("CheckMaterial");
    string OtherMaterial = Util.JobRequest.GetRequestString("OtherMaterial");
    string CBJGBLYJ = Util.JobRequest.GetRequestString("CBJGBLYJ");
    string AuditContext = Util.JobRequest.GetRequestString("AuditContext");
    string OtherContext = Util.JobRequest.GetRequestString("OtherContext");
    string SHYJ = Util.JobRequest.GetRequestString("SHYJ");

    int trows = 0;
    Model.CaseFzshyjsInfo info = new Model.CaseFzshyjsInfo();
    info.ID = ID;
    info.CaseID = CaseID;
    info.Back = Back;
    info.CheckMaterial = CheckMaterial;
    info.OtherMaterial = OtherMaterial;
    info.CBJGBLYJ = CBJGBLYJ;
    info.AuditContext = AuditContext;
    info.OtherContext = OtherContext;
    info.SHYJ = SHYJ;

    if (ID == 0)
    {
    trows = DAL.CaseFzshyjsDAL.Save(info);
    }
    else
    {
    trows = DAL.CaseFzshyjsDAL.Update(info);
    }
    if (trows > 0)
    {
    dynamic Sdata = new ExpandoObject();
    Sdata.Info = info;
    return GetSuccess("保存成功", Sdata);
    }
    else
    return GetFaild("保存失败");
    }
    internal string DeleteCaseFzshyjs(int AdminID)
    {
    int ID = Util.JobRequest.GetRequestInt("ID");

    bool result = DAL.CommonDAL.DeleteByID(ID, "[m_case_fzshyjs]");
    if (result)
    {
    dynamic Sdata = new ExpandoObject();
    return GetSuccess("删除成功", Sdata);
    }
    else
    return GetFaild("删除失败");
    }
    /// <summary>
    /// The record FindLastOne returns is handed straight to Util.Common.GetSuccess as the data.
    /// </summary>
    internal string GetLatestUpgrade(int AdminID)
    {
    Model.UpgradeInfo model = DAL.UpgradeDAL.FindLastOne();
    return Util.Common.GetSuccess("获取成功", model);
    }
    /// <summary>
    /// All steps sit in one try block. A bad Base64 string, bytes that are not an image, or a file
    /// system error all end with the message logged and the failure response.
    /// </summary>
    internal string UploadHeadImage(int AdminID)
    {
    try
    {
    string base64String = JobRequest.GetRequestString("HeadImg");
    // Each admin gets a folder named after the AdminID, so AdminID 12 writes into /upload/12/.
    // MapPath turns that into a disk path, and the folder is created on first use.
    string path = string.Format("/upload/{0}/", AdminID);
    string dir = HttpContext.Current.Server.MapPath(path);
    if (!Directory.Exists(dir))
    {
    Directory.CreateDirectory(dir);
    }

    // Form encoding turns '+' into a space, so spaces are changed back before decoding. The image
    // is then written as JPEG over any earlier headimg.jpg, whatever format was sent.
    byte[] bit = Convert.FromBase64String(base64String.Replace(" ", "+"));
    using (MemoryStream ms = new MemoryStream(bit))
    using (Bitmap bitmap = new Bitmap(ms))
    {
    bitmap.Save(dir + "headimg.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
    }

    // Next(1000, 9999) gives a value from 1000 to 9998. It is added as an id query value so the
    // returned URL changes with each upload while the file name stays fixed.
    int random = new Random().Next(1000, 9999);
    string extName = ".jpg";
    //原始图
    string imgsrc = dir + "headimg" + extName;
    string thumbnail30 = dir + "headimg_30" + extName;
    string thumbnail50 = dir + "headimg_50" + extName;
    string thumbnail80 = dir + "headimg_80" + extName;
    string thumbnail150 = dir + "headimg_150" + extName;
    // Each thumbnail is made from the JPEG saved just above, so this must run after that save.
    // Width and height are passed as 30, 50, 80 and 150.
    Thumbnail.MakeThumbnailImage(imgsrc, thumbnail30, 30, 30);
    Thumbnail.MakeThumbnailImage(imgsrc, thumbnail50, 50, 50);
    Thumbnail.MakeThumbnailImage(imgsrc, thumbnail80, 80, 80);
    Thumbnail.MakeThumbnailImage(imgsrc, thumbnail150, 150, 150);


    dynamic Sdata = new ExpandoObject();
    // Only the 150 size is returned, for example Common.Domain +
    // "/upload/12/headimg_150.jpg?id=4821".
    Sdata.HeadImg = Common.Domain + path + "headimg_150.jpg?id=" + random;
    return Common.GetSuccess("获取成功", Sdata);
    }
    catch (Exception ex)
    {
    Common.Log(ex.Message);
    return GetFaild("上传失败");
    }
    }



    }
    }
}
