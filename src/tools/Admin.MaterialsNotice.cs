/*
 * Saves the notice requiring materials within a time limit, inserting when ID is 0 and updating
 * otherwise. After a positive id it sets the case stage from SheetMenu's Case_Xqtgcltzs entry,
 * calls CaseBLL.UpdateOffice with the case and the acting admin, and saves attachments. A
 * non-positive id returns a failure with none of these steps run.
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
            /// 保存限期提供材料通知书
            /// </summary>
            internal string SaveCaseXqtgcltzs(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Regulate = JobRequest.GetRequestString("Regulate");
                // Days is kept as the posted string; no numeric check is made here.
                string Days = JobRequest.GetRequestString("Days");
                string Sheet = JobRequest.GetRequestString("Sheet");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                CaseXqtgcltzsInfo oCaseXqtgcltzsInfo = new CaseXqtgcltzsInfo();
                oCaseXqtgcltzsInfo.ID = ID;
                oCaseXqtgcltzsInfo.CaseID = CaseID;
                oCaseXqtgcltzsInfo.Back = Back;
                oCaseXqtgcltzsInfo.Regulate = Regulate;
                oCaseXqtgcltzsInfo.Days = Days;
                oCaseXqtgcltzsInfo.Sheet = Sheet;
                oCaseXqtgcltzsInfo.SaveDate = SaveDate;


                if (ID == 0)
                {
                    ID = CaseXqtgcltzsDAL.Save(oCaseXqtgcltzsInfo);
                }
                else
                {
                    ID = CaseXqtgcltzsDAL.Update(oCaseXqtgcltzsInfo);
                }
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Xqtgcltzs");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);


                    // UpdateOffice runs after the stage change and receives AdminID, so the acting
                    // admin is passed into the case update.
                    CaseBLL.UpdateOffice(CaseID, AdminID);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Xqtgcltzs");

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
