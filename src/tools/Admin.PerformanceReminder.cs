/*
 * Handles an admin request that saves one case record: request fields are copied into a
 * CaseXzjdlxcgsInfo, which is inserted when ID is 0 and updated otherwise. On a positive result,
 * the case's stage is set from the sheet menu entry for "Case_Xzjdlxcgs", attachments are saved,
 * and a success or failure string is returned.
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
            /// 保存行政决定履行催告书
            /// </summary>
            internal string SaveCaseXzjdlxcgs(int AdminID)
            {
                // An ID of 0 selects the insert path below; any other value updates that record.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                DateTime CGDate = JobRequest.GetRequestDateTime("CGDate");
                string DocNum = JobRequest.GetRequestString("DocNum");
                string Context = JobRequest.GetRequestString("Context");
                string ExeType = JobRequest.GetRequestString("ExeType");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                CaseXzjdlxcgsInfo oCaseXzjdlxcgsInfo = new CaseXzjdlxcgsInfo();
                oCaseXzjdlxcgsInfo.ID = ID;
                oCaseXzjdlxcgsInfo.CaseID = CaseID;
                oCaseXzjdlxcgsInfo.Back = Back;
                oCaseXzjdlxcgsInfo.CGDate = CGDate;
                oCaseXzjdlxcgsInfo.DocNum = DocNum;
                oCaseXzjdlxcgsInfo.Context = Context;
                oCaseXzjdlxcgsInfo.ExeType = ExeType;
                oCaseXzjdlxcgsInfo.SaveDate = SaveDate;



                // ID is overwritten with the DAL's return value, so any non-positive result from
                // Save or Update is reported as failure.
                if (ID == 0)
                {
                    ID = CaseXzjdlxcgsDAL.Save(oCaseXzjdlxcgsInfo);
                }
                else
                {
                    ID = CaseXzjdlxcgsDAL.Update(oCaseXzjdlxcgsInfo);
                }
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    // The same "Case_Xzjdlxcgs" key picks the stage copied onto the case and tags
                    // the attachments saved next.
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Xzjdlxcgs");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Xzjdlxcgs");
                    // Returns the resulting ID, which after an insert is the one Save returned.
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
