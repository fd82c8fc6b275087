/*
 * Saves one Case_Xzdch form record from the posted request fields, inserting it when the posted ID
 * is 0 and updating it otherwise. On success it moves the owning case to the stage configured for
 * the Case_Xzdch sheet, updates the case's office from the acting admin and saves attachments
 * under the same key.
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
            internal string SaveCaseXzdch(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Base = JobRequest.GetRequestString("Base");
                string Days = JobRequest.GetRequestString("Days");
                string Sheet = JobRequest.GetRequestString("Sheet");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                CaseXzdchInfo oCaseXzdchInfo = new CaseXzdchInfo();
                oCaseXzdchInfo.ID = ID;
                oCaseXzdchInfo.CaseID = CaseID;
                oCaseXzdchInfo.Back = Back;
                oCaseXzdchInfo.Base = Base;
                oCaseXzdchInfo.Days = Days;
                oCaseXzdchInfo.Sheet = Sheet;
                oCaseXzdchInfo.SaveDate = SaveDate;


                // An ID of 0 marks a new record and any other value goes to Update; whatever
                // either call returns replaces ID.
                if (ID == 0)
                {
                    ID = CaseXzdchDAL.Save(oCaseXzdchInfo);
                }
                else
                {
                    ID = CaseXzdchDAL.Update(oCaseXzdchInfo);
                }
                // Only a positive returned ID counts as success, so a failed save leaves the case
                // stage, office and attachments untouched and returns the failure message.
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Xzdch");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    CaseBLL.UpdateOffice(CaseID, AdminID);
                    
                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Xzdch");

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
