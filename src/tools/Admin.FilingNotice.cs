/*
 * Saves a case's filing notice: the posted fields are inserted when ID is 0 and updated otherwise.
 * Only after a positive id does the handler copy a set SaveDate onto the case as its filing date,
 * move the case to the stage SheetMenu lists for Case_Latzs, and save attachments under that key.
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
            /// 保存立案通知书
            /// </summary>
            internal string SaveCaseLatzs(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string CauseAction = JobRequest.GetRequestString("CauseAction");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                CaseLatzsInfo oCaseLatzsInfo = new CaseLatzsInfo();
                oCaseLatzsInfo.ID = ID;
                oCaseLatzsInfo.CaseID = CaseID;
                oCaseLatzsInfo.Back = Back;
                oCaseLatzsInfo.CauseAction = CauseAction;
                oCaseLatzsInfo.SaveDate = SaveDate;


                if (ID == 0)
                {
                    ID = CaseLatzsDAL.Save(oCaseLatzsInfo);
                }
                else
                {
                    ID = CaseLatzsDAL.Update(oCaseLatzsInfo);
                }
                if (ID > 0)
                {
                    // A SaveDate equal to DateHelper.DefaultDate counts as not entered, so the
                    // case's filing date is left unchanged.
                    if (SaveDate != DateHelper.DefaultDate)
                    {
                        CaseDAL.UpdateLADate(CaseID, SaveDate);
                    }
                    SheetMenuInfo oSheetMenuInfo;
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Latzs");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Latzs");
                    // Returns the record id; on an update this is whatever Update returned.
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
