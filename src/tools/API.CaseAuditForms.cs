/*
 * Serves case audit forms to the client and takes the reviewers' decisions on two of them.
 * GetAnnexInfo and GetCaseDetail read the case, the attachment row for one form and, for detail,
 * the form row chosen by the Method request value, then wrap them in dynamic objects passed to
 * GetSuccess. The submit handlers share one pattern: read the opinion fields from the request,
 * copy them onto the stored form row, update it, and only if that succeeds act on the admin's role
 * AuditNum. That step moves the form with Audit "Prev" or "Next", logs the decision, and finally
 * writes the case stage stored on the form's sheet menu row.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Util;
using DAL;
using BLL;
using Model;
using System.Web.Services;
using Newtonsoft.Json.Linq;
using System.Dynamic;
using Newtonsoft.Json;

namespace UI.Tools
{
    /// <summary>
    /// API 的摘要说明
    /// </summary>
    public partial class API : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class ApiActions
        {
            /// <summary>
            /// 获取表单的附件数据
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string GetAnnexInfo(int AdminID)
            {
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string MethodName = JobRequest.GetRequestString("Method");
                CaseInfo Case = CaseBLL.FindOneByID(CaseID);
                // The attachment row is keyed by both the case and the form method name, so each
                // form of a case keeps its own attachments.
                AnnexInfo ax = AnnexDAL.FindOneByCaseIDAndMethod(CaseID, MethodName);
                // ExpandoObject lets the response carry the ad hoc property names Entity (the
                // case) and Info (the attachment row).
                dynamic d = new ExpandoObject();
                d.Entity = Case;
                d.Info = ax;
                return GetSuccess("获取成功", d);
            }

            /// <summary>
            /// 获取流程单数据
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string GetCaseDetail(int AdminID)
            {
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string MethodName = JobRequest.GetRequestString("Method");
                CaseInfo Case = CaseBLL.FindOneByID(CaseID);
                AdminInfo Admin = AdminDAL.FindOneByID(AdminID);
                RoleInfo Role = RoleDAL.FindOneByID(Admin.RoleID);
                // d starts as an empty ExpandoObject and is replaced by the form row only when
                // MethodName matches one of the eight names below; for any other name Entity stays
                // that empty object and Expand has no Context property.
                dynamic d = new ExpandoObject();
                dynamic dc = new ExpandoObject();

                #region 审批阶段
                // CauseAction is loaded once up front because four of the context builders below
                // need the cause of action as well as the case.
                CauseActionInfo CauseAction = CauseActionDAL.FindOneByID(Case.CauseActionID);
                AnnexInfo Annex = AnnexDAL.FindOneByCaseIDAndMethod(CaseID, MethodName);

                // These are independent ifs on exact, case-sensitive string equality; the names
                // differ, so at most one of them matches.
                if (MethodName == "Case_Ajjaspb") { dc.Context = CaseBLL.FindContextCaseAjjaspb(MethodName, Case); d = CaseAjjaspbDAL.FindOneByCaseID(CaseID); }
                if (MethodName == "Case_Ajysspb") { dc.Context = CaseBLL.FindContextCaseAjysspb(MethodName, Case, CauseAction); d = CaseAjysspbDAL.FindOneByCaseID(CaseID); }
                if (MethodName == "Case_Cssbtzfhyjs") { dc.Context = CaseBLL.FindContextCaseCssbtzfhyjs(MethodName, Case, CauseAction); d = CaseCssbtzfhyjsDAL.FindOneByCaseID(CaseID); }
                if (MethodName == "Case_Laspb") { dc.Context = CaseBLL.FindContextCaseLaspb(MethodName, Case); d = CaseLaspbDAL.FindOneByCaseID(CaseID); }
                if (MethodName == "Case_Xzcfgzspb") { dc.Context = CaseBLL.FindContextCaseXzcfgzspb(MethodName, Case); d = CaseXzcfgzspbDAL.FindOneByCaseID(CaseID); }
                if (MethodName == "Case_Xzcfjdspb") { dc.Context = CaseBLL.FindContextCaseXzcfjdspb(MethodName, Case); d = CaseXzcfjdspbDAL.FindOneByCaseID(CaseID); }
                if (MethodName == "Case_Zybyfqspb") { dc.Context = CaseBLL.FindContextCaseZybyfqspb(MethodName, Case, CauseAction); d = CaseZybyfqspbDAL.FindOneByCaseID(CaseID); }
                if (MethodName == "Case_Xxdjbczjspb") { dc.Context = CaseBLL.FindContextCaseXxdjbczjspb(MethodName, Case, CauseAction); d = CaseXxdjbczjspbDAL.FindOneByCaseID(CaseID); }
                #endregion

                dynamic dy = new ExpandoObject();
                dy.Info = Case;
                dy.Entity = d;
                dy.Expand = dc;
                // Only the attachment ID and its image list are placed on the response, not the
                // whole attachment row.
                dy.AnnexID = Annex.ID;
                dy.ImgList = Annex.ImgList;
                return GetSuccess("获取成功", dy);
            }

            /// <summary>
            /// 提交立案审批表
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SubmitLaspbAudit(int AdminID)
            {
                int CaseID = JobRequest.GetRequestInt("CaseID");

                // CBJGSHYJ fields carry the AuditNum.Two reviewer's opinion and XZJGSHYJ fields
                // the AuditNum.Four reviewer's; this form has no FZJGSHYJ stage, so a role with
                // AuditNum.Three falls through every branch below.
                string CBJGSHYJ_IsAgree = JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                string CBJGSHYJ_Reason = JobRequest.GetRequestString("CBJGSHYJ_Reason");
                DateTime CBJGSHYJ_Date = JobRequest.GetRequestDateTime("CBJGSHYJ_Date");

                string XZJGSHYJ_IsAgree = JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = JobRequest.GetRequestDateTime("XZJGSHYJ_Date");

                int Result = 0;
                // NoteNum is what the response returns; it stays CaseNoteNum.One unless the
                // AuditNum.Four reviewer approves.
                int NoteNum = Util.CaseNoteNum.One;

                CaseLaspbInfo m = CaseLaspbDAL.FindOneByCaseID(CaseID);
                Result = m.ID;
                // Opinions are copied only onto an existing row; when FindOneByCaseID finds none
                // (ID 0), the unchanged object still goes to Update and Update's return alone
                // decides success.
                if (Result > 0)
                {
                    //如果存在
                    m.ID = Result; m.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree; m.CBJGSHYJ_Reason = CBJGSHYJ_Reason; m.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    m.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree; m.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }
                // Result now holds Update's return; only a positive value lets the audit steps,
                // the date setup and the stage update run.
                Result = CaseLaspbDAL.Update(m);
                if (Result > 0)
                {
                    AdminInfo Admin = AdminDAL.FindOneByID(AdminID);
                    RoleInfo Role = RoleDAL.FindOneByID(Admin.RoleID);
                    if (Role.AuditNum == AuditNum.One)
                    {
                        //部长是不需要审批的
                    }
                    if (Role.AuditNum == AuditNum.Two)
                    {
                        // Any opinion containing the character 不 counts as a rejection and sends
                        // the form back with "Prev"; every other value, an empty one included,
                        // advances it with "Next", so exactly one of the two runs.
                        if (CBJGSHYJ_IsAgree.Contains("不")) { CaseLaspbDAL.Audit( Result, Role.AuditNum, "Prev"); }
                        if (!CBJGSHYJ_IsAgree.Contains("不")) { CaseLaspbDAL.Audit(Result, Role.AuditNum, "Next"); }
                        // The decision is logged after the move, whichever way it went.
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Laspb", CBJGSHYJ_IsAgree);
                    }
                    if (Role.AuditNum == AuditNum.Four)
                    {
                        if (XZJGSHYJ_IsAgree.Contains("不")) { CaseLaspbDAL.Audit(Result, Role.AuditNum, "Prev"); }
                        // Order matters here: UpdateNoteNum writes NoteNum while it is still
                        // CaseNoteNum.One, and only afterwards is NoteNum set to CaseNoteNum.Two
                        // for the response.
                        if (!XZJGSHYJ_IsAgree.Contains("不")) { CaseDAL.UpdateNoteNum(CaseID, NoteNum); CaseLaspbDAL.Audit(Result, Role.AuditNum, "Next"); NoteNum = Util.CaseNoteNum.Two; }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Laspb", XZJGSHYJ_IsAgree);
                    }


                    //需要对特定的表进行数据初始化
                    CaseLatzsInfo latzs = CaseLatzsDAL.FindOneByCaseID(CaseID);
                    // When the related Latzs form has no saved date (SaveDate equals
                    // DateHelper.DefaultDate), the case's LA date is taken from the XZJGSHYJ date;
                    // this runs for every role and for both approval and rejection.
                    if (latzs.SaveDate == Util.DateHelper.DefaultDate) { CaseDAL.UpdateLADate(CaseID, XZJGSHYJ_Date); }
                    SheetMenuInfo SheetMenu = SheetMenuDAL.FindOneByMethod("Case_Laspb");
                    // The stage is written after any successful update, regardless of role or
                    // decision.
                    CaseDAL.UpdateStage(CaseID, SheetMenu.Stage); //更新案件阶段


                    return GetSuccess("提交成功", NoteNum);
                }
                else
                {
                    return GetFaild("提交失败");
                }
            }

            /// <summary>
            /// 提交行政处罚告知审批表
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SubmitXzcfgzspbAudit(int AdminID)
            {
                int CaseID = JobRequest.GetRequestInt("CaseID");

                String CBJGSHYJ_IsAgree = JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                String CBJGSHYJ_Reason = JobRequest.GetRequestString("CBJGSHYJ_Reason");
                DateTime CBJGSHYJ_Date = JobRequest.GetRequestDateTime("CBJGSHYJ_Date");

                // This form has three opinion stages: CBJGSHYJ for AuditNum.Two, FZJGSHYJ for
                // AuditNum.Three and XZJGSHYJ for AuditNum.Four.
                String FZJGSHYJ_IsAgree = JobRequest.GetRequestString("FZJGSHYJ_IsAgree");
                String FZJGSHYJ_Reason = JobRequest.GetRequestString("FZJGSHYJ_Reason");
                DateTime FZJGSHYJ_Date = JobRequest.GetRequestDateTime("FZJGSHYJ_Date");

                String XZJGSHYJ_IsAgree = JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = JobRequest.GetRequestDateTime("XZJGSHYJ_Date");

                //如果同意，则清空审批意见
                if (!CBJGSHYJ_IsAgree.Contains("不")) { CBJGSHYJ_Reason = ""; }

                int Result = 0;
                int NoteNum = Util.CaseNoteNum.One;

                // Same lookup-then-update rule as the Laspb form: fields are copied only onto a
                // found row, and Update's return decides the rest.
                CaseXzcfgzspbInfo m = CaseXzcfgzspbDAL.FindOneByCaseID(CaseID);
                Result = m.ID;
                if (Result > 0)
                {
                    //如果存在
                    m.ID = Result; m.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree; m.CBJGSHYJ_Reason = CBJGSHYJ_Reason; m.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    m.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree; m.FZJGSHYJ_Reason = FZJGSHYJ_Reason; m.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    m.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree; m.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }
                Result = CaseXzcfgzspbDAL.Update(m);
                if (Result > 0)
                {
                    AdminInfo Admin = AdminDAL.FindOneByID(AdminID);
                    RoleInfo Role = RoleDAL.FindOneByID(Admin.RoleID);
                    if (Role.AuditNum == AuditNum.One)
                    {
                        //部长是不需要审批的
                    }
                    if (Role.AuditNum == AuditNum.Two)
                    {
                        if (CBJGSHYJ_IsAgree.Contains("不")) { CaseXzcfgzspbDAL.Audit(Result, Role.AuditNum, "Prev"); }
                        if (!CBJGSHYJ_IsAgree.Contains("不")) { CaseXzcfgzspbDAL.Audit(Result, Role.AuditNum, "Next"); }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfgzspb", CBJGSHYJ_IsAgree);
                    }
                    // Only the FZJGSHYJ opinion decides this branch, and its reason is stored as
                    // sent even on approval, unlike CBJGSHYJ_Reason.
                    if (Role.AuditNum == AuditNum.Three)
                    {
                        if (FZJGSHYJ_IsAgree.Contains("不")) { CaseXzcfgzspbDAL.Audit(Result, Role.AuditNum, "Prev"); }
                        if (!FZJGSHYJ_IsAgree.Contains("不")) { CaseXzcfgzspbDAL.Audit(Result, Role.AuditNum, "Next"); }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfgzspb", FZJGSHYJ_IsAgree);
                    }
                    if (Role.AuditNum == AuditNum.Four)
                    {
                        if (XZJGSHYJ_IsAgree.Contains("不")) { CaseXzcfgzspbDAL.Audit(Result, Role.AuditNum, "Prev"); }
                        // On final approval the case note number is set directly to
                        // CaseNoteNum.Two, the same value the response then reports.
                        if (!XZJGSHYJ_IsAgree.Contains("不")) { CaseDAL.UpdateNoteNum(CaseID, Util.CaseNoteNum.Two); CaseXzcfgzspbDAL.Audit(Result, Role.AuditNum, "Next"); NoteNum = Util.CaseNoteNum.Two; }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfgzspb", XZJGSHYJ_IsAgree);
                    }
                    // A menu row missing for this method yields the empty object, so the case
                    // stage would be written as 0.
                    SheetMenuInfo SheetMenu = SheetMenuDAL.FindOneByMethod("Case_Xzcfgzspb");
                    CaseDAL.UpdateStage(CaseID, SheetMenu.Stage); //更新案件阶段
                    return GetSuccess("提交成功", NoteNum);
                }
                else
                {
                    return GetFaild("提交失败");
                }
            }
        }
    }
}
