/*
 * Saves a CaseFgtzsInfo built from request fields, including StopDate and ReworkDate, through
 * CaseFgtzsDAL, inserting when ID is 0 and updating otherwise. A positive returned ID then drives
 * two follow-up steps in order. First, the case stage is set from the SheetMenuDAL entry found by
 * the "Case_Fgtzs" method key. Then AnnexBLL saves the case's attachments under that key. The
 * handler returns the GetSuccess or GetFaild string as its response.
 */
using System;
using System.Web;
using System.Web.SessionState;
using Util;
using Model;
using BLL;
using DAL;
using Newtonsoft.Json;



namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            /// 保存复工通知书
            /// </summary>
            internal string SaveCaseFgtzs(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Base = JobRequest.GetRequestString("Base");
                DateTime StopDate = JobRequest.GetRequestDateTime("StopDate");
                string CorrectContext = JobRequest.GetRequestString("CorrectContext");
                DateTime ReworkDate = JobRequest.GetRequestDateTime("ReworkDate");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                CaseFgtzsInfo oCaseFgtzsInfo = new CaseFgtzsInfo();
                oCaseFgtzsInfo.ID = ID;
                oCaseFgtzsInfo.CaseID = CaseID;
                oCaseFgtzsInfo.Back = Back;
                oCaseFgtzsInfo.Base = Base;
                oCaseFgtzsInfo.StopDate = StopDate;
                oCaseFgtzsInfo.CorrectContext = CorrectContext;
                oCaseFgtzsInfo.ReworkDate = ReworkDate;
                oCaseFgtzsInfo.SaveDate = SaveDate;



                // The DAL return value overwrites ID, so on update the response carries whatever
                // Update reports rather than the ID sent in the request.
                if (ID == 0)
                {
                    ID = CaseFgtzsDAL.Save(oCaseFgtzsInfo);
                }
                else
                {
                    ID = CaseFgtzsDAL.Update(oCaseFgtzsInfo);
                }
                // Stage and attachment changes happen only after the record is stored; a result of
                // 0 returns the failure message and leaves the case stage and attachments
                // untouched.
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Fgtzs");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Fgtzs");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }

            }
        }
    }

}
