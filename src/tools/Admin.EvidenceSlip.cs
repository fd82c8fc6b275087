/*
 * Saves an evidence slip record (取证单) for a case from request fields. On success it moves the case
 * to the stage linked to the "Case_Qzd" sheet method, then runs the annex save for that case and
 * method. Both follow-up steps run only after the record save has succeeded.
 */
using System;
using System.Web;
using System.Web.SessionState;
using Util;
using Model;
using BLL;
using DAL;
using Newtonsoft.Json;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            /// 保存取证单
            /// </summary>
            internal string SaveCaseQzd(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string EvidenceName = JobRequest.GetRequestString("EvidenceName");
                DateTime ObtainDate = JobRequest.GetRequestDateTime("ObtainDate");
                string ObtainAddress = JobRequest.GetRequestString("ObtainAddress");
                string ObtainName = JobRequest.GetRequestString("ObtainName");
                string ProvideName = JobRequest.GetRequestString("ProvideName");
                string Evidence = JobRequest.GetRequestString("Evidence");

                CaseQzdInfo oCaseQzdInfo = new CaseQzdInfo();
                oCaseQzdInfo.ID = ID;
                oCaseQzdInfo.CaseID = CaseID;
                oCaseQzdInfo.Back = Back;
                oCaseQzdInfo.EvidenceName = EvidenceName;
                oCaseQzdInfo.ObtainDate = ObtainDate;
                oCaseQzdInfo.ObtainAddress = ObtainAddress;
                oCaseQzdInfo.ObtainName = ObtainName;
                oCaseQzdInfo.ProvideName = ProvideName;
                oCaseQzdInfo.Evidence = Evidence;



                // ID 0 calls CaseQzdDAL.Save, and any other ID calls Update. The returned value
                // replaces ID and is checked before the follow-up steps.
                if (ID == 0)
                {
                    ID = CaseQzdDAL.Save(oCaseQzdInfo);
                }
                else
                {
                    ID = CaseQzdDAL.Update(oCaseQzdInfo);
                }
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    // The method key "Case_Qzd" is used both for the stage lookup and for
                    // AnnexBLL.Save, so the two must match. The reply depends only on the record
                    // save.
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Qzd");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Qzd");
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
