/*
 * Saves one Case_Zlxqgztzs form record built from the posted fields, inserting it when ID is 0 and
 * updating it otherwise. On success it moves the case to the stage configured for that sheet,
 * updates the case's office from the acting admin and saves attachments under the same key.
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
            /// 保存责令限期改正通知书
            /// </summary>
            internal string SaveCaseZlxqgztzs(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Fact = JobRequest.GetRequestString("Fact");
                string Violate = JobRequest.GetRequestString("Violate");
                string Base = JobRequest.GetRequestString("Base");
                string CorrectType = JobRequest.GetRequestString("CorrectType");
                DateTime CorrectDate = JobRequest.GetRequestDateTime("CorrectDate");
                string CorrectContext = JobRequest.GetRequestString("CorrectContext");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                // A fresh object is built rather than loading the stored record, so an update
                // writes every field from the request, and a field left out of the post overwrites
                // the stored value with whatever JobRequest returns for it.
                CaseZlxqgztzsInfo oCaseZlxqgztzsInfo = new CaseZlxqgztzsInfo();
                oCaseZlxqgztzsInfo.ID = ID;
                oCaseZlxqgztzsInfo.CaseID = CaseID;
                oCaseZlxqgztzsInfo.Back = Back;
                oCaseZlxqgztzsInfo.Fact = Fact;
                oCaseZlxqgztzsInfo.Violate = Violate;
                oCaseZlxqgztzsInfo.Base = Base;
                oCaseZlxqgztzsInfo.CorrectType = CorrectType;
                oCaseZlxqgztzsInfo.CorrectDate = CorrectDate;
                oCaseZlxqgztzsInfo.CorrectContext = CorrectContext;
                oCaseZlxqgztzsInfo.SaveDate = SaveDate;


                if (ID == 0)
                {
                    ID = CaseZlxqgztzsDAL.Save(oCaseZlxqgztzsInfo);
                }
                else
                {
                    ID = CaseZlxqgztzsDAL.Update(oCaseZlxqgztzsInfo);
                }
                // Only a positive ID from Save or Update counts as success; otherwise nothing else
                // is changed and the failure message is returned.
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    // The stage comes from the sheet-menu row whose method is Case_Zlxqgztzs, the
                    // same key used for the attachments below.
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Zlxqgztzs");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    CaseBLL.UpdateOffice(CaseID, AdminID);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Zlxqgztzs");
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
