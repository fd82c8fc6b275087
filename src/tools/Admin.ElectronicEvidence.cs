/*
 * Saves an electronic-data evidence extraction record for a case, built entirely from request
 * fields. On success it also moves the case to the stage linked to the "Case_Dzsjzjtqbl" sheet
 * method, then runs the annex save for that case and method. The stage update and the annex save
 * run only after the record save has succeeded.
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
            /// 保存电子数据证据提取笔录
            /// </summary>
            internal string SaveCaseDzsjzjtqbl(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                DateTime BeginDate = JobRequest.GetRequestDateTime("BeginDate");
                DateTime EndDate = JobRequest.GetRequestDateTime("EndDate");
                string Address = JobRequest.GetRequestString("Address");
                string ProvideName = JobRequest.GetRequestString("ProvideName");
                string ProvideState = JobRequest.GetRequestString("ProvideState");
                string ProvideProcedure = JobRequest.GetRequestString("ProvideProcedure");
                string ProvideContext = JobRequest.GetRequestString("ProvideContext");
                string ProvideVerify = JobRequest.GetRequestString("ProvideVerify");

                CaseDzsjzjtqblInfo oCaseDzsjzjtqblInfo = new CaseDzsjzjtqblInfo();
                oCaseDzsjzjtqblInfo.ID = ID;
                oCaseDzsjzjtqblInfo.CaseID = CaseID;
                oCaseDzsjzjtqblInfo.Back = Back;
                oCaseDzsjzjtqblInfo.BeginDate = BeginDate;
                oCaseDzsjzjtqblInfo.EndDate = EndDate;
                oCaseDzsjzjtqblInfo.Address = Address;
                oCaseDzsjzjtqblInfo.ProvideName = ProvideName;
                oCaseDzsjzjtqblInfo.ProvideState = ProvideState;
                oCaseDzsjzjtqblInfo.ProvideProcedure = ProvideProcedure;
                oCaseDzsjzjtqblInfo.ProvideContext = ProvideContext;
                oCaseDzsjzjtqblInfo.ProvideVerify = ProvideVerify;



                // ID 0 calls Save, and any other ID calls Update. The returned value replaces ID
                // and must be above 0 before the follow-up steps run.
                if (ID == 0)
                {
                    ID = CaseDzsjzjtqblDAL.Save(oCaseDzsjzjtqblInfo);
                }
                else
                {
                    ID = CaseDzsjzjtqblDAL.Update(oCaseDzsjzjtqblInfo);
                }
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    // The stage comes from the sheet menu entry found by the method key
                    // "Case_Dzsjzjtqbl". The same key is passed to AnnexBLL.Save, so the two
                    // strings must stay the same. The reply depends only on the record save, not
                    // on these two calls.
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Dzsjzjtqbl");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Dzsjzjtqbl");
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
