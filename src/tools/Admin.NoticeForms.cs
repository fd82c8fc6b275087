/*
 * Save handlers for the penalty notice approval sheet, the prior notice of penalty, the coercive
 * measure notice approval sheet, the hearing notice, and the seal or seize approval sheet. The
 * three approval sheets share one flow: load the existing record by CaseID, overwrite it with
 * posted fields, save or update it, then read the caller's role. For each opinion field that role
 * may fill, the handler calls Audit and AuditRecordBLL; an opinion containing 不 sends the sheet
 * back with AuditNum.Two and Prev, and any other non-empty opinion moves it forward. The two
 * notices only upsert, set stage and office, and save attachments.
 */
using BLL;
using DAL;
using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Util;

namespace UI.Tools
{
    /// <summary>
    /// Admin 的摘要说明
    /// 🥅具体的处理程序🥅
    /// </summary>
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            #region XzcfgzspbSave 保存行政处罚告知审批表
            /// <summary>
            /// 保存行政处罚告知审批表
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SaveCaseXzcfgzspb(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Type = JobRequest.GetRequestString("Type");
                string Fact = JobRequest.GetRequestString("Fact");
                string Opinion = JobRequest.GetRequestString("Opinion");
                string Base = JobRequest.GetRequestString("Base");

                string AJJYQK = JobRequest.GetRequestString("AJJYQK");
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
                string FZJGSHYJ_Reason = JobRequest.GetRequestString("FZJGSHYJ_Reason");
                DateTime FZJGSHYJ_Date = JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = JobRequest.GetRequestDateTime("XZJGSHYJ_Date");
                // Base is read again from the raw request and URL-decoded, replacing the value
                // JobRequest returned, so encoded characters posted in Base are stored decoded.
                Base = HttpContext.Current.Server.UrlDecode
                       (HttpContext.Current.Request["Base"]);
                // The CBJG reason is kept only when its opinion contains 不; an approving or empty
                // opinion clears it. FZJGSHYJ_Reason has no such step.
                if (!CBJGSHYJ_IsAgree.Contains("不"))
                {
                    CBJGSHYJ_Reason = "";
                }
                // Result stays 1 unless the XZJG opinion approves, which sets it to 2; the client
                // receives this value instead of the record id.
                int Result = 1;
                #region 创建Model对象
                // The existing record for the case is loaded and overwritten field by field, so
                // fields not copied below keep their stored values. The posted ID, not the loaded
                // one, is written onto the model.
                Model.CaseXzcfgzspbInfo model = CaseXzcfgzspbDAL.FindOneByCaseID(CaseID);
                // Any non-negative posted ID passes this test. A negative ID skips the copy, and
                // the loaded record then goes to Update unchanged.
                if (ID >= 0)
                {
                    model.ID = ID;
                    model.CaseID = CaseID;
                    model.Back = Back;
                    model.Type = Type;
                    model.Fact = Fact;
                    model.Opinion = Opinion;
                    // Base is stored with seven leading spaces added in front of the decoded text.
                    model.Base = "       " + Base;

                    model.AJJYQK = AJJYQK;
                    model.CBRYJ = CBRYJ;
                    model.CBRYJ_Date = CBRYJ_Date;
                    model.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    model.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    model.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    model.FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree;
                    model.FGLDSHYJ_Date = FGLDSHYJ_Date;
                    model.DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree;
                    model.DWLDSHYJ_Date = DWLDSHYJ_Date;
                    model.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    model.FZJGSHYJ_Reason = FZJGSHYJ_Reason;
                    model.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    model.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    model.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }
                #endregion
                #region ID==0 执行保存
                if (ID == 0)
                {
                    ID = CaseXzcfgzspbDAL.Save(model);
                }
                #endregion
                #region ID>0 执行修改 
                else
                {
                    ID = CaseXzcfgzspbDAL.Update(model);
                }
                #endregion
                if (ID > 0)
                {
                    #region 保存审核人员意见
                    // The caller's role decides which opinion blocks run. AuditNum.One roles
                    // handle the CBJG and FGLD opinions; roles at Five or above handle DWLD, FZJG
                    // and XZJG.
                    AdminInfo AdminModel = AdminDAL.FindOneByID(AdminID);
                    RoleInfo RoleModel = RoleDAL.FindOneByID(AdminModel.RoleID);
                    // Every save by an AuditNum.One role calls Audit with Four and Next and writes
                    // an audit record with an empty opinion, regardless of the opinions handled
                    // below.
                    if (RoleModel.AuditNum == AuditNum.One)
                    {
                        CaseXzcfgzspbDAL.Audit(ID, AuditNum.Four, "Next");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfgzspb", "");
                    }
                    // For example, a level-One role posting a CBJG opinion without 不 gets Audit
                    // with Four and Next twice, plus two audit records, one empty and one with the
                    // opinion. An opinion containing 不 gets Four and Next first, then Two and
                    // Prev.
                    if (RoleModel.AuditNum == AuditNum.One && CBJGSHYJ_IsAgree != "")
                    {
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                            CaseXzcfgzspbDAL.Audit(ID, AuditNum.Four, "Next");

                        if (CBJGSHYJ_IsAgree.Contains("不"))
                            CaseXzcfgzspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfgzspb", CBJGSHYJ_IsAgree);
                    }
                    // FGLD follows the same rule and runs after CBJG, so when both opinions are
                    // posted, FGLD's Audit call comes last.
                    if (RoleModel.AuditNum == AuditNum.One && FGLDSHYJ_IsAgree != "")
                    {
                        if (!FGLDSHYJ_IsAgree.Contains("不"))
                            CaseXzcfgzspbDAL.Audit(ID, AuditNum.Four, "Next");

                        if (FGLDSHYJ_IsAgree.Contains("不"))
                            CaseXzcfgzspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfgzspb", FGLDSHYJ_IsAgree);
                    }
                    // For roles at Five or above, DWLD approval calls Audit with Five and Next.
                    // The blocks run in the order DWLD, FZJG, XZJG, so a later rejection issues
                    // its Two and Prev call after any earlier approval's call.
                    if (RoleModel.AuditNum >= AuditNum.Five && DWLDSHYJ_IsAgree != "")
                    {
                        if (!DWLDSHYJ_IsAgree.Contains("不"))
                            CaseXzcfgzspbDAL.Audit(ID, AuditNum.Five, "Next");

                        if (DWLDSHYJ_IsAgree.Contains("不"))
                            CaseXzcfgzspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfgzspb", DWLDSHYJ_IsAgree);
                    }
                    if (RoleModel.AuditNum >= AuditNum.Five && FZJGSHYJ_IsAgree != "")
                    {
                        if (!FZJGSHYJ_IsAgree.Contains("不"))
                            CaseXzcfgzspbDAL.Audit(ID, AuditNum.Five, "Next");

                        if (FZJGSHYJ_IsAgree.Contains("不"))
                            CaseXzcfgzspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfgzspb", FZJGSHYJ_IsAgree);
                    }
                    // Only XZJG approval sets the case's note number to CaseNoteNum.Two, calls
                    // Audit with Six and Next, and sets Result to 2. This block also writes a
                    // HasRead record for both approval and rejection.
                    if (RoleModel.AuditNum >= AuditNum.Five && XZJGSHYJ_IsAgree != "")
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseDAL.UpdateNoteNum(CaseID, CaseNoteNum.Two);
                            CaseXzcfgzspbDAL.Audit(ID, AuditNum.Six, "Next");
                            Result = 2;

                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        { CaseXzcfgzspbDAL.Audit(ID, AuditNum.Two, "Prev"); }
                        HasReadBLL.Save(CaseID, AdminID, "Case_Xzcfgzspb", XZJGSHYJ_IsAgree);
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfgzspb", XZJGSHYJ_IsAgree);
                    }
                    // Role ID 8 with a non-empty Back calls Audit with Two and Prev after all
                    // opinion blocks, so in that case its call is the last Audit call of the
                    // request.
                    if (RoleModel.ID == 8 && Back != "")
                    {
                        CaseXzcfgzspbDAL.Audit(ID, AuditNum.Two, "Prev");
                    }
                    #endregion
                    #region 修改案件办理阶段
                    // The stage update and attachment save run after every successful save,
                    // whatever the audit outcome.
                    SheetMenuInfo MenuModel = SheetMenuDAL.FindOneByMethod("Case_Xzcfgzspb");
                    CaseDAL.UpdateStage(CaseID, MenuModel.Stage);
                    #endregion
                    #region 记录系统操作日志
                    AnnexBLL.Save(CaseID, "Case_Xzcfgzspb");
                    #endregion
                    // Returns Result rather than the record id, so the client receives 1 or 2.
                    return Admin.GetSuccess("保存成功", Result);
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }
            #endregion
            #region XzcfsxgzsSave 保存行政处罚事先告知书
            /// <summary>
            /// 保存行政处罚事先告知书
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SaveCaseXzcfsxgzs(int AdminID)
            {

                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string BasicCase = JobRequest.GetRequestString("BasicCase");
                string Action = JobRequest.GetRequestString("Action");
                string Violate = JobRequest.GetRequestString("Violate");
                string Evidence = JobRequest.GetRequestString("Evidence");
                string Base = JobRequest.GetRequestString("Base");
                string IllegalAct = JobRequest.GetRequestString("IllegalAct");
                string Standard = JobRequest.GetRequestString("Standard");
                string Deal = JobRequest.GetRequestString("Deal");
                decimal Lower = JobRequest.GetRequestDecimal("Lower");
                string Type = JobRequest.GetRequestString("Type");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");
                #region 创建Model对象
                // Unlike the approval sheets, nothing is loaded first, so the model carries only
                // request values.
                Model.CaseXzcfsxgzsInfo model = new Model.CaseXzcfsxgzsInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    BasicCase = BasicCase,
                    Action = Action,
                    Violate = Violate,
                    Evidence = Evidence,
                    Base = Base,
                    IllegalAct = IllegalAct,
                    Standard = Standard,
                    Deal = Deal,
                    Lower = Lower,
                    Type = Type,
                    SaveDate = SaveDate
                };
                #endregion
                #region ID==0 执行保存
                // ID 0 inserts and returns the new id; any other ID updates, and Update's return
                // value is checked below.
                if (ID == 0)
                {
                    ID = CaseXzcfsxgzsDAL.Save(model);
                }
                #endregion
                #region ID>0 执行修改
                else
                {
                    ID = CaseXzcfsxgzsDAL.Update(model);
                }
                #endregion
                if (ID > 0)
                {
                    #region 修改案件办理阶段
                    SheetMenuInfo MenuModel = SheetMenuDAL.FindOneByMethod("Case_Xzcfsxgzs");
                    CaseDAL.UpdateStage(CaseID, MenuModel.Stage);
                    // UpdateOffice runs after the stage is set, using the acting admin's id.
                    CaseBLL.UpdateOffice(CaseID, AdminID);
                    #endregion
                    #region 记录系统操作日志
                    AnnexBLL.Save(CaseID, "Case_Xzcfsxgzs");
                    #endregion
                    return Admin.GetSuccess("保存成功", ID);
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }
            #endregion
            #region XqccgzspSave 保存行政强制措施告知审批表
            /// <summary>
            /// 保存行政强制措施告知审批表
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SaveCaseXqccgzspb(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Type = JobRequest.GetRequestString("Type");
                string Fact = JobRequest.GetRequestString("Fact");
                string Opinion = JobRequest.GetRequestString("Opinion");
                string Base = JobRequest.GetRequestString("Base");
                string AJJYQK = JobRequest.GetRequestString("AJJYQK");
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
                string FZJGSHYJ_Reason = JobRequest.GetRequestString("FZJGSHYJ_Reason");
                DateTime FZJGSHYJ_Date = JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = JobRequest.GetRequestDateTime("XZJGSHYJ_Date");

                // As with the penalty notice sheet, the CBJG reason survives only when its opinion
                // contains 不.
                if (!CBJGSHYJ_IsAgree.Contains("不"))
                {
                    CBJGSHYJ_Reason = "";
                }
                int Result = 1;
                #region 创建Model对象
                // The existing record is loaded by CaseID; fields not copied below keep their
                // stored values on Save or Update.
                Model.CaseXqccgzspbInfo model = CaseXqccgzspbDAL.FindOneByCaseID(CaseID);
                if (ID >= 0)
                {
                    model.ID = ID;
                    model.CaseID = CaseID;
                    model.Back = Back;
                    model.Type = Type;
                    model.Fact = Fact;
                    model.Opinion = Opinion;
                    // Base is stored exactly as JobRequest returned it, with no URL decoding and
                    // no space prefix, unlike SaveCaseXzcfgzspb.
                    model.Base = Base;
                    model.AJJYQK = AJJYQK;
                    model.CBRYJ = CBRYJ;
                    model.CBRYJ_Date = CBRYJ_Date;
                    model.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    model.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    model.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    model.FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree;
                    model.FGLDSHYJ_Date = FGLDSHYJ_Date;
                    model.DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree;
                    model.DWLDSHYJ_Date = DWLDSHYJ_Date;
                    model.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    model.FZJGSHYJ_Reason = FZJGSHYJ_Reason;
                    model.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    model.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    model.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }
                #endregion
                #region ID==0 执行保存
                if (ID == 0)
                {
                    ID = CaseXqccgzspbDAL.Save(model);
                }
                #endregion
                #region Id>0 执行修改
                else
                {
                    ID = CaseXqccgzspbDAL.Update(model);
                }
                #endregion
                if (ID > 0)
                {
                    #region 保存审核人员意见
                    AdminInfo AdminModel = AdminDAL.FindOneByID(AdminID);
                    RoleInfo RoleModel = RoleDAL.FindOneByID(AdminModel.RoleID);
                    // A level-One role always issues Four and Next and an empty audit record
                    // before its opinion blocks run.
                    if (RoleModel.AuditNum == AuditNum.One)
                    {
                        CaseXqccgzspbDAL.Audit(ID, AuditNum.Four, "Next");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccgzspb", "");
                    }
                    if (RoleModel.AuditNum == AuditNum.One && CBJGSHYJ_IsAgree != "")
                    {
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                            CaseXqccgzspbDAL.Audit(ID, AuditNum.Four, "Next");

                        if (CBJGSHYJ_IsAgree.Contains("不"))
                            CaseXqccgzspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccgzspb", CBJGSHYJ_IsAgree);
                    }
                    if (RoleModel.AuditNum == AuditNum.One && FGLDSHYJ_IsAgree != "")
                    {
                        if (!FGLDSHYJ_IsAgree.Contains("不"))
                            CaseXqccgzspbDAL.Audit(ID, AuditNum.Four, "Next");

                        if (FGLDSHYJ_IsAgree.Contains("不"))
                            CaseXqccgzspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccgzspb", FGLDSHYJ_IsAgree);
                    }
                    // At level Five and above, DWLD and FZJG approvals call Audit with Five and
                    // Next and rejections with Two and Prev, each followed by an audit record.
                    if (RoleModel.AuditNum >= AuditNum.Five && DWLDSHYJ_IsAgree != "")
                    {
                        if (!DWLDSHYJ_IsAgree.Contains("不"))
                            CaseXqccgzspbDAL.Audit(ID, AuditNum.Five, "Next");

                        if (DWLDSHYJ_IsAgree.Contains("不"))
                            CaseXqccgzspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccgzspb", DWLDSHYJ_IsAgree);
                    }
                    if (RoleModel.AuditNum >= AuditNum.Five && FZJGSHYJ_IsAgree != "")
                    {
                        if (!FZJGSHYJ_IsAgree.Contains("不"))
                            CaseXqccgzspbDAL.Audit(ID, AuditNum.Five, "Next");

                        if (FZJGSHYJ_IsAgree.Contains("不"))
                            CaseXqccgzspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccgzspb", FZJGSHYJ_IsAgree);
                    }
                    if (RoleModel.AuditNum >= AuditNum.Five && XZJGSHYJ_IsAgree != "")
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            // Final XZJG approval sets the case's note number to CaseNoteNum.Two,
                            // the same value the penalty notice sheet uses.
                            CaseDAL.UpdateNoteNum(CaseID, CaseNoteNum.Two);
                            CaseXqccgzspbDAL.Audit(ID, AuditNum.Six, "Next");
                            Result = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        { CaseXqccgzspbDAL.Audit(ID, AuditNum.Two, "Prev"); }
                        HasReadBLL.Save(CaseID, AdminID, "Case_Xqccgzspb", XZJGSHYJ_IsAgree);
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccgzspb", XZJGSHYJ_IsAgree);
                    }
                    // Role ID 8 with a non-empty Back sends the sheet back after every opinion
                    // block has run.
                    if (RoleModel.ID == 8 && Back != "")
                    {
                        CaseXqccgzspbDAL.Audit(ID, AuditNum.Two, "Prev");
                    }
                    #endregion
                    #region 修改案件办理阶段
                    SheetMenuInfo MenuModel = SheetMenuDAL.FindOneByMethod("Case_Xqccgzspb");
                    CaseDAL.UpdateStage(CaseID, MenuModel.Stage);
                    #endregion
                    #region 记录系统操作日志
                    AnnexBLL.Save(CaseID, "Case_Xqccgzspb");
                    #endregion
                    // Returns Result, which is 2 only after XZJG approval and 1 otherwise.
                    return Admin.GetSuccess("保存成功", Result);
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }
            #endregion
            #region TztzsSave 保存听证通知书
            /// <summary>
            /// 保存听证通知书
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SaveCaseTztzs(int AdminID)
            {

                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back= JobRequest.GetRequestString("Back");
                DateTime TakeDate = JobRequest.GetRequestDateTime("TakeDate");
                string CauseAction = JobRequest.GetRequestString("CauseAction");
                DateTime HoldDate = JobRequest.GetRequestDateTime("HoldDate");
                string Address = JobRequest.GetRequestString("Address");
                string Secret = JobRequest.GetRequestString("Secret");
                string Anchor = JobRequest.GetRequestString("Anchor");
                string Listener = JobRequest.GetRequestString("Listener");
                string Recorder = JobRequest.GetRequestString("Recorder");
                string Translater = JobRequest.GetRequestString("Translater");
                string Identifier = JobRequest.GetRequestString("Identifier");
                string Inspecter = JobRequest.GetRequestString("Inspecter");
                DateTime DeferDate = JobRequest.GetRequestDateTime("DeferDate");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");
                #region 创建Model对象
                Model.CaseTztzsInfo model = new Model.CaseTztzsInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    TakeDate = TakeDate,
                    CauseAction = CauseAction,
                    HoldDate = HoldDate,
                    Address = Address,
                    Secret = Secret,
                    Anchor = Anchor,
                    Listener = Listener,
                    Recorder = Recorder,
                    Translater = Translater,
                    Identifier = Identifier,
                    Inspecter = Inspecter,
                    DeferDate = DeferDate,
                    SaveDate = SaveDate
                };
                #endregion
                #region ID==0 执行保存
                // ID 0 inserts; any other ID updates, and Update's return value replaces ID.
                if (ID == 0)
                {
                    ID = CaseTztzsDAL.Save(model);
                }
                #endregion
                #region ID>0 执行修改
                else
                {
                    ID = CaseTztzsDAL.Update(model);
                }
                #endregion
                // A non-positive result skips the stage, office and attachment steps and reports
                // failure.
                if (ID > 0)
                {
                    #region 修改案件办理阶段
                    SheetMenuInfo MenuModel = SheetMenuDAL.FindOneByMethod("Case_Tztzs");
                    CaseDAL.UpdateStage(CaseID, MenuModel.Stage);
                    CaseBLL.UpdateOffice(CaseID, AdminID);
                    #endregion
                    #region 记录系统操作日志
                    AnnexBLL.Save(CaseID, "Case_Tztzs");
                    #endregion
                    return Admin.GetSuccess("保存成功", ID);
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }
            #endregion
            #region CssbtzfhyjsSave 保存查封扣押（或延期、解除查封扣押）审批表（或延期、解除行政强制措施决定书）
            /// <summary>
            /// 保存查封扣押（或延期、解除查封扣押）审批表（或延期、解除行政强制措施决定书）
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SaveCaseCssbtzfhyjs(int AdminID)
            {

                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Type = JobRequest.GetRequestString("Type");
                string OriOpinion = JobRequest.GetRequestString("OriOpinion");
                string Fact = JobRequest.GetRequestString("Fact");
                string NeedChange = JobRequest.GetRequestString("NeedChange");
                string UndoProp = JobRequest.GetRequestString("UndoProp");
                string HandleOpition = JobRequest.GetRequestString("HandleOpition");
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
                string FZJGSHYJ_Reason = JobRequest.GetRequestString("FZJGSHYJ_Reason");
                DateTime FZJGSHYJ_Date = JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = JobRequest.GetRequestDateTime("XZJGSHYJ_Date");

                int Result = 1;
                #region 创建Model对象
                // The record is loaded by CaseID and overwritten as in the other approval sheets,
                // so a negative posted ID leaves the loaded record unchanged.
                Model.CaseCssbtzfhyjsInfo model = CaseCssbtzfhyjsDAL.FindOneByCaseID(CaseID);
                if (ID >= 0)
                {
                    model.ID = ID;
                    model.CaseID = CaseID;
                    model.Back = Back;
                    model.Type = Type;
                    model.OriOpinion = OriOpinion;
                    model.Fact = Fact;
                    model.NeedChange = NeedChange;
                    model.UndoProp = UndoProp;
                    model.HandleOpition = HandleOpition;
                    model.CBRYJ = CBRYJ;
                    model.CBRYJ_Date = CBRYJ_Date;
                    model.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    model.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    model.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    model.FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree;
                    model.FGLDSHYJ_Date = FGLDSHYJ_Date;
                    model.DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree;
                    model.DWLDSHYJ_Date = DWLDSHYJ_Date;
                    model.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    model.FZJGSHYJ_Reason = FZJGSHYJ_Reason;
                    model.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    model.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    model.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }
                #endregion
                #region ID==0 执行保存
                if (ID == 0)
                {
                    ID = CaseCssbtzfhyjsDAL.Save(model);
                }
                #endregion
                #region ID>0 执行修改
                else
                {
                    ID = CaseCssbtzfhyjsDAL.Update(model);
                }
                #endregion
                if (ID > 0)
                {
                    #region 保存审核人员意见
                    AdminInfo AdminModel = AdminDAL.FindOneByID(AdminID);
                    RoleInfo RoleModel = RoleDAL.FindOneByID(AdminModel.RoleID);
                    // A level-One role always calls Audit with Four and Next and writes an empty
                    // audit record first; CBJG and FGLD opinions then add their own calls.
                    if (RoleModel.AuditNum == AuditNum.One)
                    {
                        CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Four, "Next");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Cssbtzfhyjs", "");
                    }
                    if (RoleModel.AuditNum == AuditNum.One && CBJGSHYJ_IsAgree != "")
                    {
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                            CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Four, "Next");

                        if (CBJGSHYJ_IsAgree.Contains("不"))
                            CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Cssbtzfhyjs", CBJGSHYJ_IsAgree);
                    }
                    if (RoleModel.AuditNum == AuditNum.One && FGLDSHYJ_IsAgree != "")
                    {
                        if (!FGLDSHYJ_IsAgree.Contains("不"))
                            CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Four, "Next");

                        if (FGLDSHYJ_IsAgree.Contains("不"))
                            CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Cssbtzfhyjs", FGLDSHYJ_IsAgree);
                    }
                    // At level Five and above, DWLD and FZJG approvals call Audit with Five and
                    // Next, and an opinion containing 不 calls it with Two and Prev.
                    if (RoleModel.AuditNum >= AuditNum.Five && DWLDSHYJ_IsAgree != "")
                    {
                        if (!DWLDSHYJ_IsAgree.Contains("不"))
                            CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Five, "Next");

                        if (DWLDSHYJ_IsAgree.Contains("不"))
                            CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Cssbtzfhyjs", DWLDSHYJ_IsAgree);
                    }
                    if (RoleModel.AuditNum >= AuditNum.Five && FZJGSHYJ_IsAgree != "")
                    {
                        if (!FZJGSHYJ_IsAgree.Contains("不"))
                            CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Five, "Next");

                        if (FZJGSHYJ_IsAgree.Contains("不"))
                            CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Two, "Prev");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Cssbtzfhyjs", FZJGSHYJ_IsAgree);
                    }
                    if (RoleModel.AuditNum >= AuditNum.Five && XZJGSHYJ_IsAgree != "")
                    {
                        // XZJG approval calls Audit with Six and Next and sets Result to 2, with
                        // no change to the case's note number.
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Six, "Next");
                            Result = 2;

                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        { CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Two, "Prev"); }
                        HasReadBLL.Save(CaseID, AdminID, "Case_Cssbtzfhyjs", XZJGSHYJ_IsAgree);
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Cssbtzfhyjs", XZJGSHYJ_IsAgree);
                    }
                    // Role ID 8 with a non-empty Back issues Two and Prev as the last Audit call,
                    // after every opinion block.
                    if (RoleModel.ID == 8 && Back != "")
                    {
                        CaseCssbtzfhyjsDAL.Audit(ID, AuditNum.Two, "Prev");
                    }
                    #endregion
                    #region 修改案件办理阶段
                    SheetMenuInfo MenuModel = SheetMenuDAL.FindOneByMethod("Case_Cssbtzfhyjs");
                    CaseDAL.UpdateStage(CaseID, MenuModel.Stage);
                    #endregion
                    #region 记录系统操作日志
                    AnnexBLL.Save(CaseID, "Case_Cssbtzfhyjs");
                    #endregion
                    // Returns Result, not the record id; the stage and attachments have already
                    // been updated for any successful save.
                    return Admin.GetSuccess("保存成功", Result);
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }
            #endregion
        }
    }
}
