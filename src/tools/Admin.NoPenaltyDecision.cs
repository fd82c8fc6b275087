/*
 * Saves the decision not to impose an administrative penalty. Request fields for facts, violated
 * rule, evidence, WhichOne, legal basis, sheet and dates fill a new record, which is inserted when
 * ID is 0 and updated otherwise. A positive id then triggers, in order, the stage update from
 * SheetMenu's Case_Byxzcfjds entry, CaseBLL.UpdateOffice for the acting admin, and attachment
 * saving. A non-positive id returns a failure message.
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
            /// 保存不予行政处罚决定书
            /// </summary>
            internal string SaveCaseByxzcfjds(int AdminID)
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
                string Sheet = JobRequest.GetRequestString("Sheet");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                // The record passed to Save or Update carries only request values, not previously
                // stored ones.
                CaseByxzcfjdsInfo oCaseByxzcfjdsInfo = new CaseByxzcfjdsInfo();
                oCaseByxzcfjdsInfo.ID = ID;
                oCaseByxzcfjdsInfo.CaseID = CaseID;
                oCaseByxzcfjdsInfo.Back = Back;
                oCaseByxzcfjdsInfo.InquirerDate = InquirerDate;
                oCaseByxzcfjdsInfo.CauseAction = CauseAction;
                oCaseByxzcfjdsInfo.Fact = Fact;
                oCaseByxzcfjdsInfo.Violated = Violated;
                oCaseByxzcfjdsInfo.EvidenceContext = EvidenceContext;
                oCaseByxzcfjdsInfo.WhichOne = WhichOne;
                oCaseByxzcfjdsInfo.LegalBasis = LegalBasis;
                oCaseByxzcfjdsInfo.Sheet = Sheet;
                oCaseByxzcfjdsInfo.SaveDate = SaveDate;



                // ID 0 means a new record, and Save returns its id; otherwise Update's return
                // value replaces ID and is checked below.
                if (ID == 0)
                {
                    ID = CaseByxzcfjdsDAL.Save(oCaseByxzcfjdsInfo);
                }
                else
                {
                    ID = CaseByxzcfjdsDAL.Update(oCaseByxzcfjdsInfo);
                }
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Byxzcfjds");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    // UpdateOffice runs only after a successful save and after the stage is set.
                    CaseBLL.UpdateOffice(CaseID, AdminID);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Byxzcfjds");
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
