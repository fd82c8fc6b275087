/*
 * Saves the prior notice that no administrative penalty will be imposed. Request fields for facts,
 * violated rule, evidence, WhichOne, legal basis, address and dates fill a new record, which is
 * inserted when ID is 0 and updated otherwise. After a positive id, the case stage is set from
 * SheetMenu's Case_Byxzcfsxgzs entry, CaseBLL.UpdateOffice runs for the acting admin, and
 * attachments are saved. Otherwise a failure message is returned.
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
            /// 保存不予行政处罚事先告知书
            /// </summary>
            internal string SaveCaseByxzcfsxgzs(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                DateTime InquirerDate = JobRequest.GetRequestDateTime("InquirerDate");
                string CauseAction = JobRequest.GetRequestString("CauseAction");
                string Fact = JobRequest.GetRequestString("Fact");
                string Violated = JobRequest.GetRequestString("Violated");
                string EvidenceContext = JobRequest.GetRequestString("EvidenceContext");
                string WhichOne = JobRequest.GetRequestString("WhichOne");
                string LegalBasis = JobRequest.GetRequestString("LegalBasis");
                string Address = JobRequest.GetRequestString("Address");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                // The record is built only from request values, so the stored record is not
                // consulted before Save or Update.
                CaseByxzcfsxgzsInfo oCaseByxzcfsxgzsInfo = new CaseByxzcfsxgzsInfo();
                oCaseByxzcfsxgzsInfo.ID = ID;
                oCaseByxzcfsxgzsInfo.CaseID = CaseID;
                oCaseByxzcfsxgzsInfo.Back = Back;
                oCaseByxzcfsxgzsInfo.InquirerDate = InquirerDate;
                oCaseByxzcfsxgzsInfo.CauseAction = CauseAction;
                oCaseByxzcfsxgzsInfo.Fact = Fact;
                oCaseByxzcfsxgzsInfo.Violated = Violated;
                oCaseByxzcfsxgzsInfo.EvidenceContext = EvidenceContext;
                oCaseByxzcfsxgzsInfo.WhichOne = WhichOne;
                oCaseByxzcfsxgzsInfo.LegalBasis = LegalBasis;
                oCaseByxzcfsxgzsInfo.Address = Address;
                oCaseByxzcfsxgzsInfo.SaveDate = SaveDate;



                if (ID == 0)
                {
                    ID = CaseByxzcfsxgzsDAL.Save(oCaseByxzcfsxgzsInfo);
                }
                else
                {
                    ID = CaseByxzcfsxgzsDAL.Update(oCaseByxzcfsxgzsInfo);
                }
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Byxzcfsxgzs");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    // UpdateOffice runs only after a successful save and after the stage is set,
                    // and it receives the acting admin's id.
                    CaseBLL.UpdateOffice(CaseID, AdminID);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Byxzcfsxgzs");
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
