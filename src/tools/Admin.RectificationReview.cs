/*
 * Handles a save request for one case document. Request fields are read into a CaseZgfcyjsInfo,
 * which is inserted or updated through CaseZgfcyjsDAL. Only when that call yields a positive ID is
 * the case moved to the stage configured for the "Case_Zgfcyjs" sheet menu entry, and its
 * attachments are then saved under the same key.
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
            /// 保存整改复查意见书
            /// </summary>
            internal string SaveCaseZgfcyjs(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                int RectifyType = JobRequest.GetRequestInt("RectifyType");
                string RectifyContext = JobRequest.GetRequestString("RectifyContext");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                CaseZgfcyjsInfo oCaseZgfcyjsInfo = new CaseZgfcyjsInfo();
                oCaseZgfcyjsInfo.ID = ID;
                oCaseZgfcyjsInfo.CaseID = CaseID;
                oCaseZgfcyjsInfo.Back = Back;
                oCaseZgfcyjsInfo.RectifyType = RectifyType;
                oCaseZgfcyjsInfo.RectifyContext = RectifyContext;
                oCaseZgfcyjsInfo.SaveDate = SaveDate;



                // An ID of 0 means no stored record yet, so the form is inserted; any other ID
                // updates that record, and the int that either call returns replaces ID.
                if (ID == 0)
                {
                    ID = CaseZgfcyjsDAL.Save(oCaseZgfcyjsInfo);
                }
                else
                {
                    ID = CaseZgfcyjsDAL.Update(oCaseZgfcyjsInfo);
                }
                // A positive result counts as success: for example, ID 0 saved as 12 leads to
                // GetSuccess with 12, while a result of 0 or less skips the stage and attachment
                // steps.
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Zgfcyjs");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Zgfcyjs");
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
