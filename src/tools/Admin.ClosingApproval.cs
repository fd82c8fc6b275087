/*
 * Saves the Case_Ajjaspb approval form and drives its review workflow in one request. The posted
 * fields are copied onto the record loaded by ID, which is then inserted or updated. On success
 * the acting admin's role decides which reviewer opinions are acted on: each opinion moves the
 * form forward with an Audit "Next" call or back to AuditNum.Two with "Prev", and is logged
 * through AuditRecordBLL. Finally the case stage and attachments are refreshed, and the caller
 * gets 2 when the XZJGSHYJ opinion approved and 1 otherwise.
 */
using System;
using System.Linq;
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
            /// 保存结案审批表
            /// </summary>
            internal string SaveCaseAjjaspb(int AdminID)
            {
                // Opinions come per reviewer level (CBRYJ, CBJGSHYJ, FGLDSHYJ, DWLDSHYJ, FZJGSHYJ,
                // XZJGSHYJ); the *_IsAgree strings are later tested only for being empty and for
                // containing the character 不.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Abstract = JobRequest.GetRequestString("Abstract");
                string PunishContext = JobRequest.GetRequestString("PunishContext");
                string OpenSituation = JobRequest.GetRequestString("OpenSituation");
                string Reconsider = JobRequest.GetRequestString("Reconsider");
                string Implement = JobRequest.GetRequestString("Implement");
                string ExeResult = JobRequest.GetRequestString("ExeResult");
                string Correct = JobRequest.GetRequestString("Correct");
                string IsPublicity = JobRequest.GetRequestString("IsPublicity");
                string PublicityAddress = JobRequest.GetRequestString("PublicityAddress");
                string PublicityReason = JobRequest.GetRequestString("PublicityReason");
                string CBRYJ = JobRequest.GetRequestString("CBRYJ");
                DateTime CBRYJ_Date = JobRequest.GetRequestDateTime("CBRYJ_Date");
                string CBJGSHYJ_IsAgree = JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                string CBJGSHYJ_Reason = JobRequest.GetRequestString("CBJGSHYJ_Reason");
                DateTime CBJGSHYJ_Date = JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string FGLDSHYJ_IsAgree = JobRequest.GetRequestString("FGLDSHYJ_IsAgree");
                DateTime FGLDSHYJ_Date = JobRequest.GetRequestDateTime("FGLDSHYJ_Date");
                string DWLDSHYJ_IsAgree = JobRequest.GetRequestString("DWLDSHYJ_IsAgree");
                DateTime DWLDSHYJ_Date = JobRequest.GetRequestDateTime("DWLDSHYJ_Date");
                string FZJGSHYJ_IsAgree = JobRequest.GetRequestString("FZJGSHYJ_IsAgree");
                DateTime FZJGSHYJ_Date = JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = JobRequest.GetRequestDateTime("XZJGSHYJ_Date");

                // This value is returned to the caller instead of the record ID, and it stays 1
                // unless the XZJGSHYJ opinion approves, which sets it to 2.
                int Result = 1;

                // The stored record is loaded first, and the object returned here is the one
                // filled in, even when ID is 0 and it is then saved as new.
                CaseAjjaspbInfo oCaseAjjaspbInfo = CaseAjjaspbDAL.FindOneByID(ID);
                if (ID >= 0)
                {
                    oCaseAjjaspbInfo.ID = ID;
                    oCaseAjjaspbInfo.CaseID = CaseID;
                    oCaseAjjaspbInfo.Back = Back;
                    oCaseAjjaspbInfo.Abstract = Abstract;
                    oCaseAjjaspbInfo.PunishContext = PunishContext;
                    oCaseAjjaspbInfo.OpenSituation = OpenSituation;
                    oCaseAjjaspbInfo.Reconsider = Reconsider;
                    oCaseAjjaspbInfo.Implement = Implement;
                    oCaseAjjaspbInfo.ExeResult = ExeResult;
                    oCaseAjjaspbInfo.Correct = Correct;
                    oCaseAjjaspbInfo.IsPublicity = IsPublicity;
                    oCaseAjjaspbInfo.PublicityAddress = PublicityAddress;
                    oCaseAjjaspbInfo.PublicityReason = PublicityReason;
                    oCaseAjjaspbInfo.CBRYJ = CBRYJ;
                    oCaseAjjaspbInfo.CBRYJ_Date = CBRYJ_Date;
                    oCaseAjjaspbInfo.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    oCaseAjjaspbInfo.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    oCaseAjjaspbInfo.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    oCaseAjjaspbInfo.FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree;
                    oCaseAjjaspbInfo.FGLDSHYJ_Date = FGLDSHYJ_Date;
                    oCaseAjjaspbInfo.DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree;
                    oCaseAjjaspbInfo.DWLDSHYJ_Date = DWLDSHYJ_Date;
                    oCaseAjjaspbInfo.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    oCaseAjjaspbInfo.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    oCaseAjjaspbInfo.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    oCaseAjjaspbInfo.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }
                // 0 means insert and anything else means update; the returned value replaces ID.
                if (ID == 0)
                {
                    ID = CaseAjjaspbDAL.Save(oCaseAjjaspbInfo);
                }
                else
                {
                    ID = CaseAjjaspbDAL.Update(oCaseAjjaspbInfo);
                }
                // A non-positive result skips every audit step below and returns the failure
                // message.
                if (ID > 0)
                {
                    // The acting admin's role, looked up through its RoleID, gates which of the
                    // opinion blocks below run.
                    AdminInfo oAdminInfo = AdminDAL.FindOneByID(AdminID);
                    RoleInfo oRoleInfo = RoleDAL.FindOneByID(oAdminInfo.RoleID);
                    // A role at AuditNum.One always advances the form with Audit Four "Next" and
                    // logs an empty opinion on every save, before its own opinion blocks are
                    // checked.
                    if (oRoleInfo.AuditNum == AuditNum.One)
                    {
                        CaseAjjaspbDAL.Audit(ID, AuditNum.Four, "Next");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajjaspb", "");
                    }
                    // Each opinion block follows one pattern: an empty opinion is ignored;
                    // otherwise an opinion containing 不 sends the form back with Audit Two "Prev",
                    // any other text advances it, and the opinion text is logged. A One-level role
                    // with both CBJGSHYJ and FGLDSHYJ filled therefore makes up to three Audit
                    // calls in a row.
                    if (oRoleInfo.AuditNum == AuditNum.One)
                    {
                        if (CBJGSHYJ_IsAgree != "")
                        {
                            if (!CBJGSHYJ_IsAgree.Contains("不"))
                            {
                                CaseAjjaspbDAL.Audit(ID, AuditNum.Four, "Next");
                            }
                            if (CBJGSHYJ_IsAgree.Contains("不"))
                            {
                                CaseAjjaspbDAL.Audit(ID, AuditNum.Two, "Prev");
                            }
                            AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajjaspb", CBJGSHYJ_IsAgree);
                        }
                    }
                    if (oRoleInfo.AuditNum == AuditNum.One)
                    {
                        if (FGLDSHYJ_IsAgree != "")
                        {
                            if (!FGLDSHYJ_IsAgree.Contains("不"))
                            {
                                CaseAjjaspbDAL.Audit(ID, AuditNum.Four, "Next");
                            }
                            if (FGLDSHYJ_IsAgree.Contains("不"))
                            {
                                CaseAjjaspbDAL.Audit(ID, AuditNum.Two, "Prev");
                            }
                            AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajjaspb", FGLDSHYJ_IsAgree);
                        }
                    }
                    // Roles at AuditNum.Five or higher handle the DWLDSHYJ, FZJGSHYJ and XZJGSHYJ
                    // opinions and advance to Five; these roles never reach the One-only blocks
                    // above, and a One-level role never reaches these.
                    if (oRoleInfo.AuditNum >= AuditNum.Five)
                    {
                        if (DWLDSHYJ_IsAgree != "")
                        {
                            if (!DWLDSHYJ_IsAgree.Contains("不"))
                            {
                                CaseAjjaspbDAL.Audit(ID, AuditNum.Five, "Next");
                            }
                            if (DWLDSHYJ_IsAgree.Contains("不"))
                            {
                                CaseAjjaspbDAL.Audit(ID, AuditNum.Two, "Prev");
                            }
                            AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajjaspb", DWLDSHYJ_IsAgree);
                        }
                    }
                    if (oRoleInfo.AuditNum >= AuditNum.Five)
                    {
                        if (FZJGSHYJ_IsAgree != "")
                        {
                            if (!FZJGSHYJ_IsAgree.Contains("不"))
                            {
                                CaseAjjaspbDAL.Audit(ID, AuditNum.Five, "Next");
                            }
                            if (FZJGSHYJ_IsAgree.Contains("不"))
                            {
                                CaseAjjaspbDAL.Audit(ID, AuditNum.Two, "Prev");
                            }
                            AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajjaspb", FZJGSHYJ_IsAgree);
                        }
                    }
                    // The XZJGSHYJ opinion is the closing step: without 不 it sets the case's
                    // NoteNum to 4, advances to AuditNum.Six, stores XZJGSHYJ_Date as the case's
                    // JADate and sets Result to 2. For example, a Five-level role posting a
                    // non-empty XZJGSHYJ_IsAgree without 不 gets 2 back, while the same role
                    // posting text containing 不 has the form sent to Two and gets 1.
                    if (oRoleInfo.AuditNum >= AuditNum.Five)
                    {
                        if (XZJGSHYJ_IsAgree != "")
                        {
                            if (!XZJGSHYJ_IsAgree.Contains("不"))
                            {
                                CaseDAL.UpdateNoteNum(CaseID,4);
                                CaseAjjaspbDAL.Audit(ID, AuditNum.Six, "Next");
                                CaseDAL.UpdateJADate(CaseID, XZJGSHYJ_Date);
                                Result = 2;
                            }
                            if (XZJGSHYJ_IsAgree.Contains("不"))
                            {
                                CaseAjjaspbDAL.Audit(ID, AuditNum.Two, "Prev");
                            }
                            // Only this opinion is also recorded through HasReadBLL, in addition
                            // to the audit log.
                            HasReadBLL.Save(CaseID, AdminID, "Case_Ajjaspb", XZJGSHYJ_IsAgree);
                            AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajjaspb", XZJGSHYJ_IsAgree);
                        }
                    }
                    // Regardless of AuditNum, a role whose ID is 8 sends the form back to Two
                    // whenever Back is non-empty, and this runs after all opinion blocks.
                    if (oRoleInfo.ID == 8)
                    {
                        if (Back != "")
                        {
                            CaseAjjaspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                    }
                    // The stage update and attachment save run on every successful save, whatever
                    // the audit outcome, using the same Case_Ajjaspb key as the audit log.
                    SheetMenuInfo oSheetMenuInfo;
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Ajjaspb");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);
                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Ajjaspb");
                    // The payload is Result (1 or 2), not the record ID.
                    return GetSuccess("保存成功", Result);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
        }
    }
}
