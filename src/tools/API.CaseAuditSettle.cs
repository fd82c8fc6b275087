/*
 * Takes the reviewers' decisions on six more case audit forms, then settles a case, cancels its
 * audit state, and reads guide entries. Each submit method follows one path: read CaseID and the
 * opinion fields from the request, copy them onto the form row found by case ID, persist it, and
 * only when that returns a positive ID look up the admin's role and act on its AuditNum.
 * AuditNum.Two reads the CBJGSHYJ opinion, Three reads FZJGSHYJ where the form has it, and Four
 * reads XZJGSHYJ; each moves the form with Audit "Prev" or "Next" and logs through AuditRecordBLL.
 * Every successful submit ends by writing the case stage stored on the form's sheet menu row, and
 * the response number is 1, or 2 after a final AuditNum.Four approval.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Dynamic;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace UI.Tools
{
    public partial class API : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class ApiActions
        {
            /// <summary>
            /// Three-stage Xzcfjdspb form; both the CBJGSHYJ and FZJGSHYJ reasons are blanked when
            /// their opinion lacks 不, so an approval is stored without a reason.
            /// </summary>
            internal string SubmitXzcfjdspbAudit(int AdminID)
            {
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string CBJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                string CBJGSHYJ_Reason = Util.JobRequest.GetRequestString("CBJGSHYJ_Reason");
                DateTime CBJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string FZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("FZJGSHYJ_IsAgree");
                string FZJGSHYJ_Reason = Util.JobRequest.GetRequestString("FZJGSHYJ_Reason");
                DateTime FZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("XZJGSHYJ_Date");
                // Example: an opinion of "同意" has no 不 and its reason is cleared, while "不同意"
                // contains 不 and keeps the reason as sent.
                if (!CBJGSHYJ_IsAgree.Contains("不"))
                {
                    CBJGSHYJ_Reason = "";
                }
                if (!FZJGSHYJ_IsAgree.Contains("不"))
                {
                    FZJGSHYJ_Reason = "";
                }
                int ID = 0;
                // NoteNum is only the value sent back in the response, 1 unless the final reviewer
                // approves.
                int NoteNum = 1;
                Model.CaseXzcfjdspbInfo item = DAL.CaseXzcfjdspbDAL.FindOneByCaseID(CaseID);
                ID = item.ID;
                // Fields are copied only when a row exists; with ID 0 the unchanged item still
                // goes to Update, and Update's return alone decides whether anything further
                // happens.
                if (ID > 0)
                {
                    item.ID = ID;
                    item.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    item.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    item.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    item.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    item.FZJGSHYJ_Reason = FZJGSHYJ_Reason;
                    item.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    item.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    item.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }

                // ID now holds Update's result and, when positive, is the row ID handed to Audit.
                ID = DAL.CaseXzcfjdspbDAL.Update(item);
                if (ID > 0)
                {
                    Model.AdminInfo admin = DAL.AdminDAL.FindOneByID(AdminID);
                    Model.RoleInfo role = DAL.RoleDAL.FindOneByID(admin.RoleID);
                    // AuditNum.One has no step of its own; such a role's submit only leads to the
                    // stage update below.
                    if (role.AuditNum == Util.AuditNum.One)
                    {

                    }

                    if (role.AuditNum == Util.AuditNum.Two)
                    {
                        // The two ifs test the same opinion with and without 不, so exactly one of
                        // Next and Prev runs.
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseXzcfjdspbDAL.Audit(ID, role.AuditNum, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            //审核不通过
                            DAL.CaseXzcfjdspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfjdspb", CBJGSHYJ_IsAgree);
                    }

                    // The AuditNum.Three step reads only FZJGSHYJ_IsAgree, independent of what the
                    // earlier CBJGSHYJ opinion said.
                    if (role.AuditNum == Util.AuditNum.Three)
                    {
                        if (!FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseXzcfjdspbDAL.Audit(ID, role.AuditNum, "Next");
                        }
                        if (FZJGSHYJ_IsAgree.Contains("不")) //审核不通过
                        {
                            DAL.CaseXzcfjdspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfjdspb", FZJGSHYJ_IsAgree);
                    }

                    if (role.AuditNum == Util.AuditNum.Four)
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            // On final approval the case note number is written as 3 while the
                            // response reports NoteNum 2; the two values are set separately.
                            DAL.CaseDAL.UpdateNoteNum(CaseID, 3);
                            DAL.CaseXzcfjdspbDAL.Audit(ID, role.AuditNum, "Next");
                            NoteNum = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseXzcfjdspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfjdspb", XZJGSHYJ_IsAgree);
                    }

                    //更新案件阶段  
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Xzcfjdspb");
                    // Runs for every role and outcome once the row was saved; if the menu row is
                    // missing, FindOneByMethod's empty object makes this write stage 0.
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);
                    return GetSuccess("提交成功", NoteNum);
                }
                // Reached only when Update returned 0 or less; no role lookup, log or stage write
                // happens then.
                return GetFaild("提交失败");
            }

            /// <summary>
            /// Two-stage Ajjaspb form: only CBJGSHYJ and XZJGSHYJ opinions exist, so a role with
            /// AuditNum.Three saves the opinions and updates the stage but moves nothing and logs
            /// nothing.
            /// </summary>
            internal string SubmitAjjaspbAudit(int AdminID)
            {
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string CBJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                string CBJGSHYJ_Reason = Util.JobRequest.GetRequestString("CBJGSHYJ_Reason");
                DateTime CBJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("XZJGSHYJ_Date");
                if (!CBJGSHYJ_IsAgree.Contains("不"))
                {
                    CBJGSHYJ_Reason = "";
                }

                int ID = 0;
                int NoteNum = 1;

                // Same rule as above: a missing row (ID 0) is passed to Update unchanged and its
                // return decides success.
                Model.CaseAjjaspbInfo item = DAL.CaseAjjaspbDAL.FindOneByCaseID(CaseID);
                ID = item.ID;
                if (ID > 0)
                {
                    item.ID = ID;

                    item.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    item.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    item.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    item.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    item.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }
                ID = DAL.CaseAjjaspbDAL.Update(item);

                if (ID > 0)
                {
                    Model.AdminInfo admin = DAL.AdminDAL.FindOneByID(AdminID);
                    Model.RoleInfo role = DAL.RoleDAL.FindOneByID(admin.RoleID);
                    if (role.AuditNum == Util.AuditNum.One)
                    {

                    }
                    if (role.AuditNum == Util.AuditNum.Two)
                    {
                        // Exactly one of Next or Prev runs, chosen by whether the CBJGSHYJ opinion
                        // contains 不.
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjjaspbDAL.Audit(ID, role.AuditNum, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            //审核不通过
                            DAL.CaseAjjaspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajjaspb", CBJGSHYJ_IsAgree);
                    }

                    if (role.AuditNum == Util.AuditNum.Four)
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjjaspbDAL.Audit(ID, role.AuditNum, "Next");
                            // Final approval of this form also calls CaseDAL.WaitSettle with the
                            // XZJGSHYJ date, after the form has been advanced; a rejection skips
                            // it.
                            DAL.CaseDAL.WaitSettle(CaseID, XZJGSHYJ_Date);
                            NoteNum = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjjaspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajjaspb", XZJGSHYJ_IsAgree);
                    }

                    //更新案件阶段  
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Ajjaspb");
                    // The stage comes from the Case_Ajjaspb menu row and is written for approval
                    // and rejection alike.
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);

                    return GetSuccess("提交成功", NoteNum);
                }
                return GetFaild("提交失败");
            }

            /// <summary>
            /// Three-stage Ajysspb form with the same reason blanking as Xzcfjdspb, but a final
            /// approval only advances the form and sets the response NoteNum to 2; the case note
            /// number is not changed here.
            /// </summary>
            internal string SubmitAjysspbAudit(int AdminID)
            {
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string CBJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                string CBJGSHYJ_Reason = Util.JobRequest.GetRequestString("CBJGSHYJ_Reason");
                DateTime CBJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string FZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("FZJGSHYJ_IsAgree");
                string FZJGSHYJ_Reason = Util.JobRequest.GetRequestString("FZJGSHYJ_Reason");
                DateTime FZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("XZJGSHYJ_Date");
                if (!CBJGSHYJ_IsAgree.Contains("不"))
                {
                    CBJGSHYJ_Reason = "";
                }
                if (!FZJGSHYJ_IsAgree.Contains("不"))
                {
                    FZJGSHYJ_Reason = "";
                }
                int ID = 0;

                int NoteNum = 1;

                // Opinions are copied only onto a found row; Update receives the item either way.
                Model.CaseAjysspbInfo item = DAL.CaseAjysspbDAL.FindOneByCaseID(CaseID);

                ID = item.ID;

                if (ID > 0)
                {
                    item.ID = ID;
                    item.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    item.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    item.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    item.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    item.FZJGSHYJ_Reason = FZJGSHYJ_Reason;
                    item.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    item.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    item.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }

                ID = DAL.CaseAjysspbDAL.Update(item);

                if (ID > 0)
                {

                    Model.AdminInfo admin = DAL.AdminDAL.FindOneByID(AdminID);

                    Model.RoleInfo role = DAL.RoleDAL.FindOneByID(admin.RoleID);
                    if (role.AuditNum == Util.AuditNum.One)
                    {

                    }

                    if (role.AuditNum == Util.AuditNum.Two)
                    {
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, role.AuditNum, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            //审核不通过
                            DAL.CaseAjysspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajysspb", CBJGSHYJ_IsAgree);
                    }
                    // The AuditNum.Three step reads only FZJGSHYJ_IsAgree, so it can approve or
                    // reject regardless of the CBJGSHYJ decision.
                    if (role.AuditNum == Util.AuditNum.Three)
                    {
                        if (!FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, role.AuditNum, "Next");
                        }
                        if (FZJGSHYJ_IsAgree.Contains("不")) //审核不通过
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajysspb", FZJGSHYJ_IsAgree);
                    }
                    // Unlike the Xzcfjdspb handler, approval here makes no CaseDAL call before the
                    // stage update.
                    if (role.AuditNum == Util.AuditNum.Four)
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, role.AuditNum, "Next");
                            NoteNum = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajysspb", XZJGSHYJ_IsAgree);
                    }

                    //更新案件阶段  
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Ajysspb");
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);

                    return GetSuccess("提交成功", NoteNum);
                }

                return GetFaild("提交失败");
            }

            /// <summary>
            /// Two-stage Cssbtzfhyjs form shaped like Ajjaspb but without WaitSettle: a final
            /// approval advances the form and reports NoteNum 2, nothing more.
            /// </summary>
            internal string SubmitCssbtzfhyjsAudit(int AdminID)
            {
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string CBJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                string CBJGSHYJ_Reason = Util.JobRequest.GetRequestString("CBJGSHYJ_Reason");
                DateTime CBJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("XZJGSHYJ_Date");
                if (!CBJGSHYJ_IsAgree.Contains("不"))
                {
                    CBJGSHYJ_Reason = "";
                }
                int ID = 0;
                int NoteNum = 1;
                // A role with AuditNum.Three matches none of the branches below, so its submit
                // only saves the row and writes the stage.
                Model.CaseCssbtzfhyjsInfo item = DAL.CaseCssbtzfhyjsDAL.FindOneByCaseID(CaseID);
                ID = item.ID;
                if (ID > 0)
                {
                    item.ID = ID;
                    item.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    item.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    item.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    item.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    item.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }

                ID = DAL.CaseCssbtzfhyjsDAL.Update(item);

                if (ID > 0)
                {

                    Model.AdminInfo admin = DAL.AdminDAL.FindOneByID(AdminID);

                    Model.RoleInfo role = DAL.RoleDAL.FindOneByID(admin.RoleID);
                    if (role.AuditNum == Util.AuditNum.One)
                    {

                    }
                    if (role.AuditNum == Util.AuditNum.Two)
                    {
                        // Exactly one of Next or Prev runs, chosen by whether the CBJGSHYJ opinion
                        // contains 不.
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseCssbtzfhyjsDAL.Audit(ID, role.AuditNum, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            //审核不通过
                            DAL.CaseCssbtzfhyjsDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Cssbtzfhyjs", CBJGSHYJ_IsAgree);
                    }

                    if (role.AuditNum == Util.AuditNum.Four)
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseCssbtzfhyjsDAL.Audit(ID, role.AuditNum, "Next");
                            NoteNum = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseCssbtzfhyjsDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Cssbtzfhyjs", XZJGSHYJ_IsAgree);
                    }

                    //更新案件阶段  
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Cssbtzfhyjs");
                    // Stage from the Case_Cssbtzfhyjs menu row, written for every role once the
                    // row was saved.
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);

                    return GetSuccess("提交成功", NoteNum);
                }

                return GetFaild("提交失败");
            }

            /// <summary>
            /// Two-stage Zybyfqspb form whose reasons are stored exactly as sent; unlike the other
            /// handlers it never blanks CBJGSHYJ_Reason on approval.
            /// </summary>
            internal string SubmitZybyfqspbAudit(int AdminID)
            {
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string CBJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                string CBJGSHYJ_Reason = Util.JobRequest.GetRequestString("CBJGSHYJ_Reason");
                DateTime CBJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("XZJGSHYJ_Date");
                int ID = 0;
                int NoteNum = 1;
                // Same lookup-then-update rule: fields are copied only onto a found row, and
                // Update's return decides the rest.
                Model.CaseZybyfqspbInfo item = DAL.CaseZybyfqspbDAL.FindOneByCaseID(CaseID);
                ID = item.ID;
                if (ID > 0)
                {
                    item.ID = ID;
                    item.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    item.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    item.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    item.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    item.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }

                ID = DAL.CaseZybyfqspbDAL.Update(item);
                if (ID > 0)
                {
                    Model.AdminInfo admin = DAL.AdminDAL.FindOneByID(AdminID);
                    Model.RoleInfo role = DAL.RoleDAL.FindOneByID(admin.RoleID);
                    // A role with AuditNum.Three matches none of these branches, so its submit
                    // saves the row and updates the stage only.
                    if (role.AuditNum == Util.AuditNum.One)
                    {

                    }
                    if (role.AuditNum == Util.AuditNum.Two)
                    {
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseZybyfqspbDAL.Audit(ID, role.AuditNum, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            //审核不通过
                            DAL.CaseZybyfqspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Zybyfqspb", CBJGSHYJ_IsAgree);
                    }

                    if (role.AuditNum == Util.AuditNum.Four)
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            // Final approval advances the form and reports NoteNum 2; the case
                            // note number is not touched here.
                            DAL.CaseZybyfqspbDAL.Audit(ID, role.AuditNum, "Next");
                            NoteNum = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseZybyfqspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Zybyfqspb", XZJGSHYJ_IsAgree);
                    }

                    //更新案件阶段  
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Zybyfqspb");
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);

                    return GetSuccess("提交成功", NoteNum);
                }

                return GetFaild("提交失败");
            }

            /// <summary>
            /// Two-stage Xxdjbczjspb form that, unlike the others, creates its row when none
            /// exists.
            /// </summary>
            internal string SubmitXxdjbczjspbAudit(int AdminID)
            {
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string CBJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                string CBJGSHYJ_Reason = Util.JobRequest.GetRequestString("CBJGSHYJ_Reason");
                DateTime CBJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("XZJGSHYJ_Date");
                int ID = 0;
                int NoteNum = 1;
                Model.CaseXxdjbczjspbInfo item = DAL.CaseXxdjbczjspbDAL.FindOneByCaseID(CaseID);
                ID = item.ID;
                // The opinions and CaseID are copied onto the item both for a found row and for an
                // empty one, so a newly saved row is already linked to the case.
                if (ID >= 0)
                {
                    item.ID = ID;
                    item.CaseID = CaseID;
                    item.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    item.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    item.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    item.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    item.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }

                // ID 0 means FindOneByCaseID found no row: Save inserts the item and its return
                // becomes the ID; otherwise Update rewrites the existing row.
                if (ID == 0)
                {
                    ID = DAL.CaseXxdjbczjspbDAL.Save(item);
                }
                else
                {
                    ID = DAL.CaseXxdjbczjspbDAL.Update(item);
                }

                // Whichever of Save or Update ran, only a positive ID lets the audit steps run,
                // and that ID is the one handed to Audit.
                if (ID > 0)
                {

                    Model.AdminInfo admin = DAL.AdminDAL.FindOneByID(AdminID);

                    Model.RoleInfo role = DAL.RoleDAL.FindOneByID(admin.RoleID);
                    if (role.AuditNum == Util.AuditNum.One)
                    {

                    }
                    if (role.AuditNum == Util.AuditNum.Two)
                    {
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseXxdjbczjspbDAL.Audit(ID, role.AuditNum, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            //审核不通过
                            DAL.CaseXxdjbczjspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Xxdjbczjspb", CBJGSHYJ_IsAgree);
                    }

                    if (role.AuditNum == Util.AuditNum.Four)
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            // Final approval advances the form and reports NoteNum 2 without
                            // changing the case note number.
                            DAL.CaseXxdjbczjspbDAL.Audit(ID, role.AuditNum, "Next");
                            NoteNum = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseXxdjbczjspbDAL.Audit(ID, role.AuditNum, "Prev");
                        }

                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Xxdjbczjspb", XZJGSHYJ_IsAgree);
                    }

                    //更新案件阶段  
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Xxdjbczjspb");
                    // Stage from the Case_Xxdjbczjspb menu row, written for every role once the
                    // row was saved or updated.
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);

                    return GetSuccess("提交成功", NoteNum);
                }

                return GetFaild("提交失败");
            }

            /// <summary>
            /// Settles the case named by CaseID on the date sent as JADate, recording the acting
            /// AdminID.
            /// </summary>
            internal string SettleCase(int AdminID)
            {
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                DateTime JADate = Util.JobRequest.GetRequestDateTime("JADate");
                // A JADate equal to DateHelper.DefaultDate is treated as missing and rejected
                // before anything is written, so Settle only ever receives a date other than the
                // default.
                if (JADate == Util.DateHelper.DefaultDate)
                {
                    return GetFaild("结案日期不能为空");
                }

                // The boolean from Settle alone chooses between the success and failure replies.
                bool Success = DAL.CaseDAL.Settle(CaseID, AdminID, JADate);

                if (Success)
                {
                    return GetSuccess("结案成功", "");
                }
                return GetFaild("结案失败");
            }

            internal string CancelCaseAudit(int AdminID)
            {
                // This action reads the case ID from the request key "ID", not "CaseID".
                int ID = Util.JobRequest.GetRequestInt("ID");
                bool Success = false;
                Model.CaseInfo Case = BLL.CaseBLL.FindOneByID(ID);
                // A case whose NoteNum is above zero goes through CancelAudit; one with NoteNum 0
                // or less goes through UpdateIsAudit instead.
                if (Case.NoteNum > 0)
                {
                    Success = DAL.CaseDAL.CancelAudit(ID);
                }
                else
                {
                    Success = DAL.CaseDAL.UpdateIsAudit(ID);
                }
                if (Success)
                {
                    // Case was loaded before the cancel, so the logged NoteNum is the value before
                    // the change, e.g. "取消审核，NoteNum=2"; nothing is logged when the cancel fails.
                    BLL.AuditRecordBLL.Save(ID, AdminID, "Case", "取消审核，NoteNum=" + Case.NoteNum);
                    return GetSuccess("取消审核成功", "");
                }
                return GetFaild("取消审核失败");
            }

            internal string GetGuidePageResult(int AdminID)
            {
                // The page settings come from the request through GetRequestPager.
                Model.PagerInfo Pager = Util.JobRequest.GetRequestPager();
                int RecordCount = 0;
                // FindPage returns one page of guides and sets RecordCount to the total, so the
                // response carries both the page and the overall count.
                System.Collections.Generic.List<Model.GuideInfo> List = DAL.GuideDAL.FindPage(Pager, out RecordCount);
                dynamic d = new ExpandoObject();
                d.List = List;
                d.Count = RecordCount;
                return GetSuccess("获取成功", d);
            }

            internal string GetGuideInfoResult(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                // The reply is a success whatever FindOneByID returns; this action produces no
                // separate not-found message.
                Model.GuideInfo item = DAL.GuideDAL.FindOneByID(ID);
                dynamic d = new ExpandoObject();
                d.Info = item;
                return GetSuccess("获取成功", d);
            }
        }
    }
}
