/*
 * Saves the review sheets and decision documents of a case, each read field by field from the
 * current request. The three Audit methods load the case's sheet, save or update it, and then move
 * its review step by calling the sheet's Audit according to the reviewer role's AuditNum. A value
 * containing "不" sends the sheet back to AuditNum.Two with "Prev", and any other non-empty value
 * moves it forward with "Next". The other methods save a document built from the request. After
 * every successful save, each method moves the case to the stage that SheetMenuDAL gives for the
 * sheet's method key and records attachments under that same key.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Model;
using BLL;
using DAL;
using Util;

namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            /// Saves the Xzcfjdspb review sheet for the CaseID in the request and steps its review
            /// according to the AuditNum of the admin's role. It returns GetSuccess with Result: 1
            /// normally, or 2 when the XZJGSHYJ opinion approved the sheet. It returns GetFaild
            /// when the DAL save or update gives an ID of 0 or less.
            /// </summary>
            internal string SaveXzcfjdspbAudit(int AdminID)
            {
                // An ID of 0 means the sheet has not been stored yet and is inserted below. Any
                // other value updates the stored sheet. Each opinion arrives as free text in its
                // IsAgree field, with a date beside it.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Fact = JobRequest.GetRequestString("Fact");
                string Evidence = JobRequest.GetRequestString("Evidence");
                string Inform = JobRequest.GetRequestString("Inform");
                string Base = JobRequest.GetRequestString("Base");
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

                // A reason is kept only next to a rejection. When CBJGSHYJ_IsAgree lacks "不",
                // including when it is empty, the submitted reason is replaced by "", so an
                // approval never stores a stale reason. FZJGSHYJ is handled the same way just
                // below.
                if (!CBJGSHYJ_IsAgree.Contains("不"))
                {
                    CBJGSHYJ_Reason = "";
                }

                if (!FZJGSHYJ_IsAgree.Contains("不"))
                {
                    FZJGSHYJ_Reason = "";
                }

                // Result stays 1 unless the final XZJGSHYJ approval below sets it to 2. It is sent
                // back to the caller instead of the sheet ID.
                int Result = 1;
                // The sheet already stored for the case is the base, so any fields this form does
                // not post keep their stored values. The request fields are then copied onto it.
                CaseXzcfjdspbInfo infoCaseXzcfjdspb = CaseXzcfjdspbDAL.FindOneByCaseID(CaseID);

                // With any non-negative ID, the request values overwrite the loaded sheet,
                // including its ID. So ID 0 turns the loaded object into a new row for Save.
                if (ID >= 0)
                {
                    infoCaseXzcfjdspb.ID = ID;
                    infoCaseXzcfjdspb.CaseID = CaseID;
                    infoCaseXzcfjdspb.Back = Back;
                    infoCaseXzcfjdspb.Fact = Fact;
                    infoCaseXzcfjdspb.Evidence = Evidence;
                    infoCaseXzcfjdspb.Inform = Inform;
                    infoCaseXzcfjdspb.Base = Base;
                    infoCaseXzcfjdspb.CBRYJ = CBRYJ;
                    infoCaseXzcfjdspb.CBRYJ_Date = CBRYJ_Date;
                    infoCaseXzcfjdspb.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    infoCaseXzcfjdspb.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    infoCaseXzcfjdspb.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    infoCaseXzcfjdspb.FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree;
                    infoCaseXzcfjdspb.FGLDSHYJ_Date = FGLDSHYJ_Date;
                    infoCaseXzcfjdspb.DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree;
                    infoCaseXzcfjdspb.DWLDSHYJ_Date = DWLDSHYJ_Date;
                    infoCaseXzcfjdspb.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    infoCaseXzcfjdspb.FZJGSHYJ_Reason = FZJGSHYJ_Reason;
                    infoCaseXzcfjdspb.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    infoCaseXzcfjdspb.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    infoCaseXzcfjdspb.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }

                // Save and Update both return an int that replaces ID. From here on, ID is the
                // stored row that Audit acts on, and a value of 0 or less is treated as failure.
                if (ID == 0)
                {
                    ID = CaseXzcfjdspbDAL.Save(infoCaseXzcfjdspb);
                }
                else
                {
                    ID = CaseXzcfjdspbDAL.Update(infoCaseXzcfjdspb);
                }

                // The audit steps run only after the sheet is stored, because every Audit call
                // uses the ID returned by Save or Update.
                if (ID > 0)
                {
                    // The step is decided by the role of the admin, not by which opinion fields
                    // were posted. A field is ignored when the role's AuditNum does not match its
                    // block.
                    AdminInfo infoAdmin = AdminDAL.FindOneByID(AdminID);
                    RoleInfo infoRole = RoleDAL.FindOneByID(infoAdmin.RoleID);
                    // A role at AuditNum.One always moves the sheet to Four with "Next" and logs a
                    // record with an empty opinion, even when no opinion is filled in. The
                    // CBJGSHYJ and FGLDSHYJ blocks that follow may call Audit again, and a later
                    // call comes after this one.
                    if (infoRole.AuditNum == AuditNum.One)
                    {
                        CaseXzcfjdspbDAL.Audit(ID, AuditNum.Four, "Next");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfjdspb", "");
                    }
                    // Example: with role AuditNum.One and CBJGSHYJ_IsAgree set to a value
                    // containing "不", the sheet gets Audit(Four, "Next") above and then Audit(Two,
                    // "Prev") here. The last Audit call sends it back.
                    if (infoRole.AuditNum == AuditNum.One && CBJGSHYJ_IsAgree != "")
                    {
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXzcfjdspbDAL.Audit(ID, AuditNum.Four, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXzcfjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfjdspb", CBJGSHYJ_IsAgree);
                    }
                    // This handles FGLDSHYJ for the same AuditNum.One role. It is checked after
                    // CBJGSHYJ, so when both are filled in, FGLDSHYJ's Audit call is the later
                    // one.
                    if (infoRole.AuditNum == AuditNum.One && FGLDSHYJ_IsAgree != "")
                    {
                        if (!FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXzcfjdspbDAL.Audit(ID, AuditNum.Four, "Next");
                        }
                        if (FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXzcfjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfjdspb", FGLDSHYJ_IsAgree);
                    }
                    // The >= comparison means every role at Five or above handles DWLDSHYJ. A
                    // forward move goes to AuditNum.Five, and a rejection goes to Two.
                    if (infoRole.AuditNum >= AuditNum.Five && DWLDSHYJ_IsAgree != "")
                    {
                        if (!DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXzcfjdspbDAL.Audit(ID, AuditNum.Five, "Next");
                        }
                        if (DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXzcfjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfjdspb", DWLDSHYJ_IsAgree);
                    }
                    // FZJGSHYJ follows the same rule as DWLDSHYJ and runs after it. So when both
                    // are posted, a rejection in either one issues Audit(Two, "Prev"), and the
                    // later call is FZJGSHYJ's.
                    if (infoRole.AuditNum >= AuditNum.Five && FZJGSHYJ_IsAgree != "")
                    {
                        if (!FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXzcfjdspbDAL.Audit(ID, AuditNum.Five, "Next");
                        }
                        if (FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXzcfjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfjdspb", FZJGSHYJ_IsAgree);
                    }
                    // This is the last opinion, and it also applies to roles at AuditNum.Five and
                    // above. Example: a role at Six posts DWLDSHYJ with no "不", FZJGSHYJ empty,
                    // and XZJGSHYJ with no "不". The calls are Audit(Five, "Next"), a record, then
                    // UpdateNoteNum(CaseID, 3), Audit(Six, "Next"), and Result becomes 2.
                    if (infoRole.AuditNum >= AuditNum.Five && XZJGSHYJ_IsAgree != "")
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            // UpdateNoteNum is called with 3 only on approval in this block. A
                            // rejection leaves the case's note number as it was.
                            CaseDAL.UpdateNoteNum(CaseID, 3);
                            CaseXzcfjdspbDAL.Audit(ID, AuditNum.Six, "Next");
                            Result = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXzcfjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        // Whether approved or rejected, the XZJGSHYJ opinion is saved through
                        // HasReadBLL and then as an audit record.
                        HasReadBLL.Save(CaseID, AdminID, "Case_Xzcfjdspb", XZJGSHYJ_IsAgree);
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xzcfjdspb", XZJGSHYJ_IsAgree);
                    }
                    // This check comes after all the opinion blocks. So for the role with ID 8, a
                    // non-empty Back makes Audit(Two, "Prev") the last Audit call, whatever was
                    // decided above.
                    if (infoRole.ID == 8 && Back != "")
                    {
                        CaseXzcfjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                    }
                    // The stage comes from the SheetMenu row whose method is "Case_Xzcfjdspb". It
                    // is applied on every successful save, whether the sheet moved forward, moved
                    // back or did not move.
                    SheetMenuInfo infoMenu = SheetMenuDAL.FindOneByMethod("Case_Xzcfjdspb");
                    CaseDAL.UpdateStage(CaseID, infoMenu.Stage);
                    // Attachments are saved under the same "Case_Xzcfjdspb" key used for the audit
                    // records and the stage lookup. Changing one key without the others would
                    // break that link.
                    AnnexBLL.Save(CaseID, "Case_Xzcfjdspb");
                    // The client gets Result (1 or 2), not the sheet ID, so it can tell when the
                    // final approval went through.
                    return GetSuccess("保存成功", Result);
                }
                else
                {
                    // When the save fails, no role lookup, audit, stage or attachment step has
                    // run.
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// Saves the Xzcfjds decision document for a case. An ID of 0 inserts it, and any other
            /// ID updates it. On success it returns the stored ID. There is no role check and no
            /// audit step.
            /// </summary>
            internal string SaveXzcfjds(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string BasicCase = JobRequest.GetRequestString("BasicCase");
                string LegalBasis = JobRequest.GetRequestString("LegalBasis");
                string Regular = JobRequest.GetRequestString("Regular");
                string Action = JobRequest.GetRequestString("Action");
                string Evidence = JobRequest.GetRequestString("Evidence");
                string Violate = JobRequest.GetRequestString("Violate");
                string Base = JobRequest.GetRequestString("Base");
                string IllegalAct = JobRequest.GetRequestString("IllegalAct");
                string Standard = JobRequest.GetRequestString("Standard");
                string Penalty = JobRequest.GetRequestString("Penalty");
                string Deal = JobRequest.GetRequestString("Deal");
                string CauseAction = JobRequest.GetRequestString("CauseAction");
                decimal Lower = JobRequest.GetRequestDecimal("Lower");
                string Type = JobRequest.GetRequestString("Type");
                string Whereas = JobRequest.GetRequestString("Whereas");
                DateTime TakeDate = JobRequest.GetRequestDateTime("TakeDate");
                string Argue = JobRequest.GetRequestString("Argue");
                string Consider = JobRequest.GetRequestString("Consider");
                string Opinion = JobRequest.GetRequestString("Opinion");
                string Believe = JobRequest.GetRequestString("Believe");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                // Unlike the review sheets, the document is built fresh from the request, not
                // loaded first. Any field missing from the request is saved with whatever
                // JobRequest returns for a missing value.
                CaseXzcfjdsInfo infoCaseXzcfjds = new CaseXzcfjdsInfo
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    BasicCase = BasicCase,
                    LegalBasis = LegalBasis,
                    Regular = Regular,
                    Action = Action,
                    Evidence = Evidence,
                    Violate = Violate,
                    Base = Base,
                    IllegalAct = IllegalAct,
                    Standard = Standard,
                    Penalty = Penalty,
                    Deal = Deal,
                    CauseAction = CauseAction,
                    Lower = Lower,
                    Type = Type,
                    Whereas = Whereas,
                    TakeDate = TakeDate,
                    Argue = Argue,
                    Consider = Consider,
                    Opinion = Opinion,
                    Believe = Believe,
                    SaveDate = SaveDate,
                };
                // The int returned by Save or Update is taken as the new ID. A value of 0 or less
                // skips every follow-up step below.
                if (ID == 0)
                {
                    ID = CaseXzcfjdsDAL.Save(infoCaseXzcfjds);
                }
                else
                {
                    ID = CaseXzcfjdsDAL.Update(infoCaseXzcfjds);
                }

                if (ID > 0)
                {
                    // This runs before the stage update, so the case gets both the wait-settle
                    // change and the stage from the "Case_Xzcfjds" menu row.
                    CaseBLL.UpdateWaitSettle(CaseID);//修改案件为待结案

                    SheetMenuInfo infoMenu = SheetMenuDAL.FindOneByMethod("Case_Xzcfjds");
                    CaseDAL.UpdateStage(CaseID, infoMenu.Stage);
                    // This method also passes the saving admin to CaseBLL.UpdateOffice for the
                    // case.
                    CaseBLL.UpdateOffice(CaseID, AdminID);
                    AnnexBLL.Save(CaseID, "Case_Xzcfjds");
                    // This returns the stored ID rather than a 1/2 Result, so the client can keep
                    // editing the same row.
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// Saves the Xqccjdspb review sheet and steps its review. The request fields, role
            /// rules, Audit targets and Result of 1 or 2 are the same as in SaveXzcfjdspbAudit, but
            /// it uses CaseXqccjdspbDAL and the "Case_Xqccjdspb" key.
            /// </summary>
            internal string SaveXqccjdspbAudit(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Fact = JobRequest.GetRequestString("Fact");
                string Evidence = JobRequest.GetRequestString("Evidence");
                string Inform = JobRequest.GetRequestString("Inform");
                string Base = JobRequest.GetRequestString("Base");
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

                // As in the Xzcfjdspb sheet, reasons are kept only for opinions containing "不". An
                // empty or approving CBJGSHYJ or FZJGSHYJ opinion clears its reason.
                if (!CBJGSHYJ_IsAgree.Contains("不"))
                {
                    CBJGSHYJ_Reason = "";
                }

                if (!FZJGSHYJ_IsAgree.Contains("不"))
                {
                    FZJGSHYJ_Reason = "";
                }

                int Result = 1;
                // The sheet stored for the case is loaded and then overwritten with the request
                // fields when ID is not negative. ID 0 causes an insert, and any other ID an
                // update.
                CaseXqccjdspbInfo infoCaseXqccjdspb = CaseXqccjdspbDAL.FindOneByCaseID(CaseID);

                if (ID >= 0)
                {
                    infoCaseXqccjdspb.ID = ID;
                    infoCaseXqccjdspb.CaseID = CaseID;
                    infoCaseXqccjdspb.Back = Back;
                    infoCaseXqccjdspb.Fact = Fact;
                    infoCaseXqccjdspb.Evidence = Evidence;
                    infoCaseXqccjdspb.Inform = Inform;
                    infoCaseXqccjdspb.Base = Base;
                    infoCaseXqccjdspb.CBRYJ = CBRYJ;
                    infoCaseXqccjdspb.CBRYJ_Date = CBRYJ_Date;
                    infoCaseXqccjdspb.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    infoCaseXqccjdspb.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    infoCaseXqccjdspb.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    infoCaseXqccjdspb.FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree;
                    infoCaseXqccjdspb.FGLDSHYJ_Date = FGLDSHYJ_Date;
                    infoCaseXqccjdspb.DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree;
                    infoCaseXqccjdspb.DWLDSHYJ_Date = DWLDSHYJ_Date;
                    infoCaseXqccjdspb.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    infoCaseXqccjdspb.FZJGSHYJ_Reason = FZJGSHYJ_Reason;
                    infoCaseXqccjdspb.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    infoCaseXqccjdspb.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    infoCaseXqccjdspb.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }

                if (ID == 0)
                {
                    ID = CaseXqccjdspbDAL.Save(infoCaseXqccjdspb);
                }
                else
                {
                    ID = CaseXqccjdspbDAL.Update(infoCaseXqccjdspb);
                }

                if (ID > 0)
                {
                    AdminInfo infoAdmin = AdminDAL.FindOneByID(AdminID);
                    RoleInfo infoRole = RoleDAL.FindOneByID(infoAdmin.RoleID);
                    // For a role at AuditNum.One, the sheet always moves to Four and an
                    // empty-opinion record is logged before CBJGSHYJ and FGLDSHYJ are read. A
                    // rejection in either of those later sends it back to Two.
                    if (infoRole.AuditNum == AuditNum.One)
                    {
                        CaseXqccjdspbDAL.Audit(ID, AuditNum.Four, "Next");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccjdspb", "");
                    }
                    if (infoRole.AuditNum == AuditNum.One && CBJGSHYJ_IsAgree != "")
                    {
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXqccjdspbDAL.Audit(ID, AuditNum.Four, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXqccjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccjdspb", CBJGSHYJ_IsAgree);
                    }
                    if (infoRole.AuditNum == AuditNum.One && FGLDSHYJ_IsAgree != "")
                    {
                        if (!FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXqccjdspbDAL.Audit(ID, AuditNum.Four, "Next");
                        }
                        if (FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXqccjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccjdspb", FGLDSHYJ_IsAgree);
                    }
                    // Roles at Five or above handle DWLDSHYJ and then FZJGSHYJ, in that order.
                    // Each approval moves the sheet to Five, and each rejection moves it to Two.
                    if (infoRole.AuditNum >= AuditNum.Five && DWLDSHYJ_IsAgree != "")
                    {
                        if (!DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXqccjdspbDAL.Audit(ID, AuditNum.Five, "Next");
                        }
                        if (DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXqccjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccjdspb", DWLDSHYJ_IsAgree);
                    }
                    if (infoRole.AuditNum >= AuditNum.Five && FZJGSHYJ_IsAgree != "")
                    {
                        if (!FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXqccjdspbDAL.Audit(ID, AuditNum.Five, "Next");
                        }
                        if (FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXqccjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccjdspb", FZJGSHYJ_IsAgree);
                    }
                    // An XZJGSHYJ approval calls UpdateNoteNum(CaseID, 3), moves the sheet to Six
                    // and sets Result to 2. In both cases the opinion is saved to HasRead and to
                    // the audit records.
                    if (infoRole.AuditNum >= AuditNum.Five && XZJGSHYJ_IsAgree != "")
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseDAL.UpdateNoteNum(CaseID, 3);
                            CaseXqccjdspbDAL.Audit(ID, AuditNum.Six, "Next");
                            Result = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXqccjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        HasReadBLL.Save(CaseID, AdminID, "Case_Xqccjdspb", XZJGSHYJ_IsAgree);
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xqccjdspb", XZJGSHYJ_IsAgree);
                    }
                    // For the role with ID 8, a non-empty Back sends the sheet back to Two after
                    // all the opinion steps, so this is the last Audit call.
                    if (infoRole.ID == 8 && Back != "")
                    {
                        CaseXqccjdspbDAL.Audit(ID, AuditNum.Two, "Prev");
                    }
                    // The case stage and attachments are updated with the "Case_Xqccjdspb" key on
                    // every successful save.
                    SheetMenuInfo infoMenu = SheetMenuDAL.FindOneByMethod("Case_Xqccjdspb");
                    CaseDAL.UpdateStage(CaseID, infoMenu.Stage);
                    AnnexBLL.Save(CaseID, "Case_Xqccjdspb");
                    return GetSuccess("保存成功", Result);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// Saves the Xqccjds decision document for a case, the same way as SaveXzcfjds. It has
            /// one extra field, Effect, and returns the stored ID on success.
            /// </summary>
            internal string SaveXqccjds(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string BasicCase = JobRequest.GetRequestString("BasicCase");
                string LegalBasis = JobRequest.GetRequestString("LegalBasis");
                string Effect = JobRequest.GetRequestString("Effect");
                string Regular = JobRequest.GetRequestString("Regular");
                string Action = JobRequest.GetRequestString("Action");
                string Evidence = JobRequest.GetRequestString("Evidence");
                string Violate = JobRequest.GetRequestString("Violate");
                string Base = JobRequest.GetRequestString("Base");
                string IllegalAct = JobRequest.GetRequestString("IllegalAct");
                string Standard = JobRequest.GetRequestString("Standard");
                string Penalty = JobRequest.GetRequestString("Penalty");
                string Deal = JobRequest.GetRequestString("Deal");
                string CauseAction = JobRequest.GetRequestString("CauseAction");
                decimal Lower = JobRequest.GetRequestDecimal("Lower");
                string Type = JobRequest.GetRequestString("Type");
                string Whereas = JobRequest.GetRequestString("Whereas");
                DateTime TakeDate = JobRequest.GetRequestDateTime("TakeDate");
                string Argue = JobRequest.GetRequestString("Argue");
                string Consider = JobRequest.GetRequestString("Consider");
                string Opinion = JobRequest.GetRequestString("Opinion");
                string Believe = JobRequest.GetRequestString("Believe");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                // The document is built fresh from the request each time. Effect is the only field
                // not in the Xzcfjds document.
                CaseXqccjdsInfo infoCaseXqccjds = new CaseXqccjdsInfo
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    BasicCase = BasicCase,
                    LegalBasis = LegalBasis,
                    Effect = Effect,
                    Regular = Regular,
                    Action = Action,
                    Evidence = Evidence,
                    Violate = Violate,
                    Base = Base,
                    IllegalAct = IllegalAct,
                    Standard = Standard,
                    Penalty = Penalty,
                    Deal = Deal,
                    CauseAction = CauseAction,
                    Lower = Lower,
                    Type = Type,
                    Whereas = Whereas,
                    TakeDate = TakeDate,
                    Argue = Argue,
                    Consider = Consider,
                    Opinion = Opinion,
                    Believe = Believe,
                    SaveDate = SaveDate,
                };
                // ID 0 inserts the document, and any other ID updates it. The returned int decides
                // whether the follow-up steps run.
                if (ID == 0)
                {
                    ID = CaseXqccjdsDAL.Save(infoCaseXqccjds);
                }
                else
                {
                    ID = CaseXqccjdsDAL.Update(infoCaseXqccjds);
                }

                if (ID > 0)
                {
                    // After a successful save, the case goes through CaseBLL.UpdateWaitSettle and
                    // then takes the stage of the "Case_Xqccjds" menu row. Unlike SaveXzcfjds,
                    // this path makes no CaseBLL.UpdateOffice call.
                    CaseBLL.UpdateWaitSettle(CaseID);//修改案件为待结案

                    SheetMenuInfo infoMenu = SheetMenuDAL.FindOneByMethod("Case_Xqccjds");
                    CaseDAL.UpdateStage(CaseID, infoMenu.Stage);
                    AnnexBLL.Save(CaseID, "Case_Xqccjds");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// Saves the Zybyfqspb review sheet with the same role-driven Audit steps as the other
            /// review sheets. It differs in three ways: it has only Brief and Reason as content
            /// fields, it does not clear reasons, and the final XZJGSHYJ opinion needs AuditNum.Six
            /// or above.
            /// </summary>
            internal string SaveZybyfqspbAudit(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Brief = JobRequest.GetRequestString("Brief");
                string Reason = JobRequest.GetRequestString("Reason");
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

                // There is no reason-clearing step here, so CBJGSHYJ_Reason is stored as posted
                // whatever the opinion. The FZJGSHYJ opinion has no reason field.
                int Result = 1;
                // The stored sheet for the case is loaded, and the request values are copied onto
                // it when ID is not negative.
                CaseZybyfqspbInfo infoCaseZybyfqspb = CaseZybyfqspbDAL.FindOneByCaseID(CaseID);

                if (ID >= 0)
                {
                    infoCaseZybyfqspb.ID = ID;
                    infoCaseZybyfqspb.CaseID = CaseID;
                    infoCaseZybyfqspb.Back = Back;
                    infoCaseZybyfqspb.Brief = Brief;
                    infoCaseZybyfqspb.Reason = Reason;
                    infoCaseZybyfqspb.CBRYJ = CBRYJ;
                    infoCaseZybyfqspb.CBRYJ_Date = CBRYJ_Date;
                    infoCaseZybyfqspb.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    infoCaseZybyfqspb.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    infoCaseZybyfqspb.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    infoCaseZybyfqspb.FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree;
                    infoCaseZybyfqspb.FGLDSHYJ_Date = FGLDSHYJ_Date;
                    infoCaseZybyfqspb.DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree;
                    infoCaseZybyfqspb.DWLDSHYJ_Date = DWLDSHYJ_Date;
                    infoCaseZybyfqspb.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    infoCaseZybyfqspb.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    infoCaseZybyfqspb.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    infoCaseZybyfqspb.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }

                // ID 0 inserts and any other ID updates. The int returned becomes the ID used by
                // the Audit calls.
                if (ID == 0)
                {
                    ID = CaseZybyfqspbDAL.Save(infoCaseZybyfqspb);
                }
                else
                {
                    ID = CaseZybyfqspbDAL.Update(infoCaseZybyfqspb);
                }

                if (ID > 0)
                {
                    AdminInfo infoAdmin = AdminDAL.FindOneByID(AdminID);
                    RoleInfo infoRole = RoleDAL.FindOneByID(infoAdmin.RoleID);
                    // For a role at AuditNum.One, the sheet always moves to Four with an
                    // empty-opinion record. CBJGSHYJ and FGLDSHYJ can then move it forward again
                    // or back to Two.
                    if (infoRole.AuditNum == AuditNum.One)
                    {
                        CaseZybyfqspbDAL.Audit(ID, AuditNum.Four, "Next");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Zybyfqspb", "");
                    }
                    if (infoRole.AuditNum == AuditNum.One && CBJGSHYJ_IsAgree != "")
                    {
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseZybyfqspbDAL.Audit(ID, AuditNum.Four, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseZybyfqspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Zybyfqspb", CBJGSHYJ_IsAgree);
                    }
                    if (infoRole.AuditNum == AuditNum.One && FGLDSHYJ_IsAgree != "")
                    {
                        if (!FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseZybyfqspbDAL.Audit(ID, AuditNum.Four, "Next");
                        }
                        if (FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseZybyfqspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Zybyfqspb", FGLDSHYJ_IsAgree);
                    }
                    // Roles at Five or above handle DWLDSHYJ and FZJGSHYJ. Approval moves the
                    // sheet to Five, and rejection moves it to Two.
                    if (infoRole.AuditNum >= AuditNum.Five && DWLDSHYJ_IsAgree != "")
                    {
                        if (!DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseZybyfqspbDAL.Audit(ID, AuditNum.Five, "Next");
                        }
                        if (DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseZybyfqspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Zybyfqspb", DWLDSHYJ_IsAgree);
                    }
                    if (infoRole.AuditNum >= AuditNum.Five && FZJGSHYJ_IsAgree != "")
                    {
                        if (!FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseZybyfqspbDAL.Audit(ID, AuditNum.Five, "Next");
                        }
                        if (FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseZybyfqspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Zybyfqspb", FZJGSHYJ_IsAgree);
                    }
                    // The threshold here is Six, not Five. A role at Five can set DWLDSHYJ and
                    // FZJGSHYJ, but its XZJGSHYJ value is stored on the sheet without any Audit,
                    // HasRead or record call.
                    if (infoRole.AuditNum >= AuditNum.Six && XZJGSHYJ_IsAgree != "")
                    {
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            // An approval here moves the sheet to Six and returns Result 2. No
                            // UpdateNoteNum call is made on this sheet.
                            CaseZybyfqspbDAL.Audit(ID, AuditNum.Six, "Next");
                            Result = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseZybyfqspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        HasReadBLL.Save(CaseID, AdminID, "Case_Zybyfqspb", XZJGSHYJ_IsAgree);
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Zybyfqspb", XZJGSHYJ_IsAgree);
                    }
                    // For the role with ID 8, a non-empty Back sends the sheet back to Two last,
                    // after any approval above.
                    if (infoRole.ID == 8 && Back != "")
                    {
                        CaseZybyfqspbDAL.Audit(ID, AuditNum.Two, "Prev");
                    }
                    // The case stage and attachments follow the "Case_Zybyfqspb" menu row on every
                    // successful save.
                    SheetMenuInfo infoMenu = SheetMenuDAL.FindOneByMethod("Case_Zybyfqspb");
                    CaseDAL.UpdateStage(CaseID, infoMenu.Stage);
                    AnnexBLL.Save(CaseID, "Case_Zybyfqspb");
                    return GetSuccess("保存成功", Result);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// Saves the Zyfqjntzs notice for a case, including the penalty amount, payment type,
            /// extension date and two payment periods. On success it moves the case stage, passes
            /// the admin to CaseBLL.UpdateOffice, saves attachments and returns the stored ID.
            /// </summary>
            internal string SaveZyfqjntzs(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                DateTime SendDate = JobRequest.GetRequestDateTime("SendDate");
                string PunishMoney = JobRequest.GetRequestString("PunishMoney");
                int PayType = JobRequest.GetRequestInt("PayType");
                DateTime ExtendDate = JobRequest.GetRequestDateTime("ExtendDate");

                // Each period is saved as a number, a date and an amount. The amounts are kept as
                // strings exactly as posted, with no parsing or checking against PunishMoney.
                int Period1 = JobRequest.GetRequestInt("Period1");
                DateTime Period1Date = JobRequest.GetRequestDateTime("Period1Date");
                string Period1Money = JobRequest.GetRequestString("Period1Money");

                int Period2 = JobRequest.GetRequestInt("Period2");
                DateTime Period2Date = JobRequest.GetRequestDateTime("Period2Date");
                string Period2Money = JobRequest.GetRequestString("Period2Money");

                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                // The notice is built only from the request, so every field in the table is
                // overwritten on update.
                CaseZyfqjntzsInfo infoCaseZyfqjntzs = new CaseZyfqjntzsInfo
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    SendDate = SendDate,
                    PunishMoney = PunishMoney,
                    PayType = PayType,
                    ExtendDate = ExtendDate,
                    Period1 = Period1,
                    Period1Date = Period1Date,
                    Period1Money = Period1Money,
                    Period2 = Period2,
                    Period2Date = Period2Date,
                    Period2Money = Period2Money,
                    SaveDate = SaveDate,
                };
                // ID 0 inserts the notice, and any other ID updates it. A result of 0 or less
                // returns the failure message without touching the case.
                if (ID == 0)
                {
                    ID = CaseZyfqjntzsDAL.Save(infoCaseZyfqjntzs);
                }
                else
                {
                    ID = CaseZyfqjntzsDAL.Update(infoCaseZyfqjntzs);
                }

                if (ID > 0)
                {
                    // After the notice is saved, the stage comes from the "Case_Zyfqjntzs" menu
                    // row and the saving admin is passed to UpdateOffice.
                    SheetMenuInfo infoMenu = SheetMenuDAL.FindOneByMethod("Case_Zyfqjntzs");
                    CaseDAL.UpdateStage(CaseID, infoMenu.Stage);
                    CaseBLL.UpdateOffice(CaseID, AdminID);
                    AnnexBLL.Save(CaseID, "Case_Zyfqjntzs");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// Saves the Byfqjntzs notice, which has the penalty amount, a DivideDate and a Reason.
            /// On success it updates the case stage, passes the admin to CaseBLL.UpdateOffice,
            /// saves attachments and returns the stored ID.
            /// </summary>
            internal string SaveByfqjntzs(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                DateTime SendDate = JobRequest.GetRequestDateTime("SendDate");
                string PunishMoney = JobRequest.GetRequestString("PunishMoney");
                DateTime DivideDate = JobRequest.GetRequestDateTime("DivideDate");
                string Reason = JobRequest.GetRequestString("Reason");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                // This is built fresh from the request, like the other notices. PunishMoney stays
                // a string as posted.
                CaseByfqjntzsInfo infoCaseByfqjntzs = new CaseByfqjntzsInfo
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    SendDate = SendDate,
                    PunishMoney = PunishMoney,
                    DivideDate = DivideDate,
                    Reason = Reason,
                    SaveDate = SaveDate,
                };
                // ID 0 inserts the notice, and any other ID updates it. The returned int decides
                // between the success and failure replies.
                if (ID == 0)
                {
                    ID = CaseByfqjntzsDAL.Save(infoCaseByfqjntzs);
                }
                else
                {
                    ID = CaseByfqjntzsDAL.Update(infoCaseByfqjntzs);
                }

                if (ID > 0)
                {
                    // The stage, the UpdateOffice call and the attachments use the
                    // "Case_Byfqjntzs" key. This is the same order as the Zyfqjntzs notice.
                    SheetMenuInfo infoMenu = SheetMenuDAL.FindOneByMethod("Case_Byfqjntzs");
                    CaseDAL.UpdateStage(CaseID, infoMenu.Stage);
                    CaseBLL.UpdateOffice(CaseID, AdminID);
                    AnnexBLL.Save(CaseID, "Case_Byfqjntzs");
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
