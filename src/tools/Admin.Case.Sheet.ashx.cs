/*
 * Reads one case form from the current request, stores it as a new row or an update, and then
 * moves the case to the form's stage and refreshes its attachments. Each method pulls its fields
 * through JobRequest and fills a model object: the two approval sheets load an existing row first,
 * and the others build a new one. Every method calls Save when ID is 0 and Update otherwise, and
 * the returned value replaces ID; only a value above zero counts as success. On success each looks
 * up the SheetMenu entry for its sheet key, passes that entry's Stage to CaseDAL.UpdateStage and
 * calls AnnexBLL.Save with the same key before returning GetSuccess; on failure it returns
 * GetFaild. The two approval-sheet methods also read the caller's role and, for each filled
 * opinion field that role may act on, call the sheet's Audit with a forward or backward step and
 * write an audit record.
 */
using BLL;
using DAL;
using Model;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Web;
using Util;

namespace UI.Tools
{
    public partial class Admin
    {
        private sealed partial class AdminActions
        {

            /// <summary>
            /// 保存加处罚款审批表
            /// </summary>
            internal string SaveCaseJcfkspb(int AdminID)
            {
                // Every value comes from the current request through JobRequest, keyed by the same
                // names the model uses. The ID read here picks insert or update below, and CaseID
                // ties the sheet, its audit records and the stage change to one case.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Fact = JobRequest.GetRequestString("Fact");

                string DocNumSend = JobRequest.GetRequestString("DocNumSend");

                // These opinion strings drive the audit branches after the save: an empty value
                // skips its branch, and a non-empty one causes exactly one Audit call plus an
                // audit record.
                string CBRYJ = JobRequest.GetRequestString("CBRYJ");
                DateTime CBRYJ_Date = JobRequest.GetRequestDateTime("CBRYJ_Date");
                string CBJGSHYJ_IsAgree = JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                DateTime CBJGSHYJ_Date = JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string FGLDSHYJ_IsAgree = JobRequest.GetRequestString("FGLDSHYJ_IsAgree");
                DateTime FGLDSHYJ_Date = JobRequest.GetRequestDateTime("FGLDSHYJ_Date");
                string DWLDSHYJ_IsAgree = JobRequest.GetRequestString("DWLDSHYJ_IsAgree");
                DateTime DWLDSHYJ_Date = JobRequest.GetRequestDateTime("DWLDSHYJ_Date");
                string FZJGSHYJ_IsAgree = JobRequest.GetRequestString("FZJGSHYJ_IsAgree");
                DateTime FZJGSHYJ_Date = JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = JobRequest.GetRequestDateTime("XZJGSHYJ_Date");

                // The row is loaded by the posted sheet ID and then overwritten field by field.
                // Model fields not assigned in the block below keep whatever FindOneByID returned
                // for them.
                Model.CaseJcfkspbInfo info = CaseJcfkspbDAL.FindOneByID(ID);
                // The block runs for any ID of zero or above. With a negative ID it is skipped,
                // and because that ID is not 0 the loaded object goes to Update as it was
                // returned.
                if (ID >= 0)
                {
                    info.ID = ID;
                    info.CaseID = CaseID;
                    info.Back = Back;
                    info.Fact = Fact;
                    info.DocNumSend = DocNumSend;
                    info.CBRYJ = CBRYJ;
                    info.CBRYJ_Date = CBRYJ_Date;
                    info.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    info.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    info.FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree;
                    info.FGLDSHYJ_Date = FGLDSHYJ_Date;
                    info.DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree;
                    info.DWLDSHYJ_Date = DWLDSHYJ_Date;
                    info.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    info.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    info.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    info.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }
                // ID 0 marks a new sheet. For example, ID=0 goes to Save and ID=15 goes to Update,
                // and either call's return value replaces ID from here on.
                if (ID == 0)
                {
                    ID = CaseJcfkspbDAL.Save(info);
                }
                else
                {
                    ID = CaseJcfkspbDAL.Update(info);
                }
                // Only a positive result reaches the audit and stage steps. If Update returns 0,
                // the method returns the 保存失败 message and writes no audit, stage or annex data.
                if (ID > 0)
                {
                    //承办人
                    AdminInfo aInfo = AdminDAL.FindOneByID(AdminID);
                    // The role's AuditNum sets which opinion fields this caller can act on.
                    // AuditNum.One covers the first three fields and AuditNum.Five or higher
                    // covers the last three. A role matching neither condition triggers no Audit
                    // call, but the sheet is still saved and the stage still updated.
                    RoleInfo roleInfo = RoleDAL.FindOneByID(aInfo.RoleID);
                    // A filled CBRYJ always forwards the sheet with AuditNum.Four and "Next". Its
                    // audit record is written with an empty opinion, because this field has no
                    // agree/disagree value.
                    if (roleInfo.AuditNum == AuditNum.One && CBRYJ != "")
                    {
                        CaseJcfkspbDAL.Audit(ID, AuditNum.Four, "Next");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Jcfkspb", "");
                    }
                    //负责人
                    if (roleInfo.AuditNum == AuditNum.One && CBJGSHYJ_IsAgree != "")
                    {
                        // The direction is chosen by searching for the character 不 anywhere in the
                        // opinion text. "同意" forwards with AuditNum.Four and "Next", while "不同意"
                        // sends the sheet back with AuditNum.Two and "Prev". The two ifs are exact
                        // opposites, so exactly one Audit call runs per branch.
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseJcfkspbDAL.Audit(ID, AuditNum.Four, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseJcfkspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }

                        // The audit record stores the raw opinion text whichever direction was
                        // taken, so the agree or disagree wording is kept alongside the step.
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Jcfkspb", CBJGSHYJ_IsAgree);
                    }
                    //分管领导
                    if (roleInfo.AuditNum == AuditNum.One && FGLDSHYJ_IsAgree != "")
                    {
                        // This follows the same rule as the branch above. The branches are
                        // independent ifs: a role-One caller who fills CBRYJ, CBJGSHYJ_IsAgree and
                        // FGLDSHYJ_IsAgree in one request causes three Audit calls and three audit
                        // records, in source order.
                        if (!FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseJcfkspbDAL.Audit(ID, AuditNum.Four, "Next");
                        }
                        if (FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseJcfkspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Jcfkspb", FGLDSHYJ_IsAgree);
                    }
                    //单位领导
                    if (roleInfo.AuditNum >= AuditNum.Five && DWLDSHYJ_IsAgree != "")
                    {
                        // Callers at AuditNum.Five or above forward with AuditNum.Five instead of
                        // Four. A 不 in the text still sends the sheet back to AuditNum.Two with
                        // "Prev".
                        if (!DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseJcfkspbDAL.Audit(ID, AuditNum.Five, "Next");
                        }
                        if (DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseJcfkspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Jcfkspb", DWLDSHYJ_IsAgree);
                    }
                    //分中心领导
                    if (roleInfo.AuditNum >= AuditNum.Five && FZJGSHYJ_IsAgree != "")
                    {
                        // This has the same shape and levels as the branch above: acceptance
                        // forwards at AuditNum.Five and any text containing 不 returns the sheet to
                        // AuditNum.Two.
                        if (!FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseJcfkspbDAL.Audit(ID, AuditNum.Five, "Next");
                        }
                        if (FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseJcfkspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Jcfkspb", FZJGSHYJ_IsAgree);
                    }

                    //业务办公室
                    if (roleInfo.AuditNum >= AuditNum.Five && XZJGSHYJ_IsAgree != "")
                    {
                        // Acceptance in this last opinion field forwards with AuditNum.Six, the
                        // highest level this method passes to Audit.
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseJcfkspbDAL.Audit(ID, AuditNum.Six, "Next");
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseJcfkspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        // Only this branch writes a HasRead entry, with the same sheet key and
                        // opinion text, immediately before the audit record.
                        HasReadBLL.Save(CaseID, AdminID, "Case_Jcfkspb", XZJGSHYJ_IsAgree);
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Jcfkspb", XZJGSHYJ_IsAgree);
                    }


                    // The stage comes from the SheetMenu entry whose method key is "Case_Jcfkspb".
                    // It runs after all audit branches and whatever their outcome, so any
                    // successful save moves the case to that Stage.
                    SheetMenuInfo menuInfo = SheetMenuDAL.FindOneByMethod("Case_Jcfkspb");
                    CaseDAL.UpdateStage(CaseID, menuInfo.Stage);
                    AnnexBLL.Save(CaseID, "Case_Jcfkspb");
                    // The ID sent back is the value Save or Update produced, which for an update
                    // may differ from the ID that was posted.
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// 保存加处罚款决定书
            /// </summary>
            internal string SaveCaseJcfkjds(int AdminID)
            {
                // This decision sheet carries no opinion fields, so after saving it goes straight
                // to the stage and annex steps with no role lookup.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string JueDingSendType = JobRequest.GetRequestString("JueDingSendType");

                DateTime CuiGaoDate = JobRequest.GetRequestDateTime("CuiGaoDate");
                string CuiGaoDocNum = JobRequest.GetRequestString("CuiGaoDocNum");
                DateTime CuiGaoSendDate = JobRequest.GetRequestDateTime("CuiGaoSendDate");
                string CuiGaoSendType = JobRequest.GetRequestString("CuiGaoSendType");

                // The penalty amount is read as a decimal and stored as posted; this method
                // applies no range or sign check.
                decimal PenaltyMoney = JobRequest.GetRequestDecimal("PenaltyMoney");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");
                // The model is built fresh from request values only; nothing is loaded first. A
                // model field not listed here keeps its type's default when Update runs.
                Model.CaseJcfkjdsInfo info = new Model.CaseJcfkjdsInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    JueDingSendType = JueDingSendType,
                    CuiGaoDate = CuiGaoDate,
                    CuiGaoDocNum = CuiGaoDocNum,
                    CuiGaoSendDate = CuiGaoSendDate,
                    CuiGaoSendType = CuiGaoSendType,
                    PenaltyMoney = PenaltyMoney,
                    SaveDate = SaveDate
                };
                // The insert/update choice rests only on ID: 0 inserts, and any other value,
                // negative ones included, goes to Update.
                if (ID == 0)
                {
                    ID = CaseJcfkjdsDAL.Save(info);
                }
                else
                {
                    ID = CaseJcfkjdsDAL.Update(info);
                }
                // Success depends on the value from Save or Update. The stage lookup uses the key
                // "Case_Jcfkjds", the same key passed to AnnexBLL.Save.
                if (ID > 0)
                {
                    SheetMenuInfo menuInfo = SheetMenuDAL.FindOneByMethod("Case_Jcfkjds");
                    CaseDAL.UpdateStage(CaseID, menuInfo.Stage);
                    AnnexBLL.Save(CaseID, "Case_Jcfkjds");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// 保存先行登记保存证据审批表
            /// </summary>
            internal string SaveCaseXxdjbczjspb(int AdminID)
            {
                // This approval sheet posts two extra reason fields, CBJGSHYJ_Reason and
                // FZJGSHYJ_Reason, alongside the opinion and date pairs.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string SaveAddress = JobRequest.GetRequestString("SaveAddress");
                DateTime BeginDate = JobRequest.GetRequestDateTime("BeginDate");
                DateTime EndDate = JobRequest.GetRequestDateTime("EndDate");
                string SaveReason = JobRequest.GetRequestString("SaveReason");
                string LegalBasis = JobRequest.GetRequestString("LegalBasis");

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

                // CBJGSHYJ_Reason is kept only when the agreement text contains 不. For example,
                // "同意" with a typed reason stores an empty reason, while "不同意" keeps it.
                // FZJGSHYJ_Reason has no such step and is stored as posted.
                if (!CBJGSHYJ_IsAgree.Contains("不"))
                {
                    CBJGSHYJ_Reason = "";
                }
                // The row is loaded by CaseID, not by the sheet ID, and its ID is then overwritten
                // with the posted one. The case's existing sheet is therefore the object that gets
                // filled and passed to Save or Update.
                Model.CaseXxdjbczjspbInfo info = CaseXxdjbczjspbDAL.FindOneByCaseID(CaseID);
                // For any non-negative ID, the block writes every posted field over the loaded
                // values, the adjusted CBJGSHYJ_Reason included.
                if (ID >= 0)
                {
                    info.ID = ID;
                    info.CaseID = CaseID;
                    info.Back = Back;
                    info.SaveAddress = SaveAddress;
                    info.BeginDate = BeginDate;
                    info.EndDate = EndDate;
                    info.SaveReason = SaveReason;
                    info.LegalBasis = LegalBasis;
                    info.CBRYJ = CBRYJ;
                    info.CBRYJ_Date = CBRYJ_Date;
                    info.CBJGSHYJ_IsAgree = CBJGSHYJ_IsAgree;
                    info.CBJGSHYJ_Reason = CBJGSHYJ_Reason;
                    info.CBJGSHYJ_Date = CBJGSHYJ_Date;
                    info.FGLDSHYJ_IsAgree = FGLDSHYJ_IsAgree;
                    info.FGLDSHYJ_Date = FGLDSHYJ_Date;
                    info.DWLDSHYJ_IsAgree = DWLDSHYJ_IsAgree;
                    info.DWLDSHYJ_Date = DWLDSHYJ_Date;
                    info.FZJGSHYJ_IsAgree = FZJGSHYJ_IsAgree;
                    info.FZJGSHYJ_Reason = FZJGSHYJ_Reason;
                    info.FZJGSHYJ_Date = FZJGSHYJ_Date;
                    info.XZJGSHYJ_IsAgree = XZJGSHYJ_IsAgree;
                    info.XZJGSHYJ_Date = XZJGSHYJ_Date;
                }
                // As in the other handlers, 0 selects Save and every other ID selects Update. The
                // return value becomes the ID used for Audit and for the response.
                if (ID == 0)
                {
                    ID = CaseXxdjbczjspbDAL.Save(info);
                }
                else
                {
                    ID = CaseXxdjbczjspbDAL.Update(info);
                }
                // Audit steps run only after a positive save result, so a failed save leaves the
                // audit trail untouched.
                if (ID > 0)
                {
                    //负责人
                    AdminInfo aInfo = AdminDAL.FindOneByID(AdminID);
                    // The caller's role level is checked the same way as for the other approval
                    // sheet. One-level roles act on the first three opinions, and Five-or-higher
                    // roles act on the last three.
                    RoleInfo roleInfo = RoleDAL.FindOneByID(aInfo.RoleID);
                    // A filled CBRYJ always forwards to AuditNum.Four and records an empty opinion
                    // under the key "Case_Xxdjbczjspb".
                    if (roleInfo.AuditNum == AuditNum.One && CBRYJ != "")
                    {
                        CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Four, "Next");
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xxdjbczjspb", "");
                    }
                    if (roleInfo.AuditNum == AuditNum.One && CBJGSHYJ_IsAgree != "")
                    {
                        // A 不 anywhere in the text means rejection, with AuditNum.Two and "Prev";
                        // any other non-empty text forwards with AuditNum.Four and "Next".
                        if (!CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Four, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }

                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xxdjbczjspb", CBJGSHYJ_IsAgree);
                    }
                    //分管领导
                    if (roleInfo.AuditNum == AuditNum.One && FGLDSHYJ_IsAgree != "")
                    {
                        // This branch is independent of the one above, so both can fire in one
                        // request and each adds its own Audit call and audit record.
                        if (!FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Four, "Next");
                        }
                        if (FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xxdjbczjspb", FGLDSHYJ_IsAgree);
                    }
                    //单位领导
                    if (roleInfo.AuditNum >= AuditNum.Five && DWLDSHYJ_IsAgree != "")
                    {
                        // The higher-level roles forward with AuditNum.Five. Rejection returns the
                        // sheet to AuditNum.Two just as in the lower branches.
                        if (!DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Five, "Next");
                        }
                        if (DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xxdjbczjspb", DWLDSHYJ_IsAgree);
                    }
                    //分中心领导
                    if (roleInfo.AuditNum >= AuditNum.Five && FZJGSHYJ_IsAgree != "")
                    {
                        // Only FZJGSHYJ_IsAgree decides the step here; the posted FZJGSHYJ_Reason
                        // plays no part in the audit.
                        if (!FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Five, "Next");
                        }
                        if (FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xxdjbczjspb", FZJGSHYJ_IsAgree);
                    }
                    //办公室
                    if (roleInfo.AuditNum >= AuditNum.Five && XZJGSHYJ_IsAgree != "")
                    {
                        // Acceptance in the final opinion forwards with AuditNum.Six. As in the
                        // other approval sheet, this is the only branch that also writes a HasRead
                        // entry.
                        if (!XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Six, "Next");
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            CaseXxdjbczjspbDAL.Audit(ID, AuditNum.Two, "Prev");
                        }
                        HasReadBLL.Save(CaseID, AdminID, "Case_Xxdjbczjspb", XZJGSHYJ_IsAgree);
                        AuditRecordBLL.Save(CaseID, AdminID, "Case_Xxdjbczjspb", XZJGSHYJ_IsAgree);
                    }
                    // The stage update and annex save use the same "Case_Xxdjbczjspb" key as the
                    // audit calls, and they run whether or not any audit branch fired.
                    SheetMenuInfo menuInfo = SheetMenuDAL.FindOneByMethod("Case_Xxdjbczjspb");
                    CaseDAL.UpdateStage(CaseID, menuInfo.Stage);
                    AnnexBLL.Save(CaseID, "Case_Xxdjbczjspb");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// 保存现场检查（勘验）笔录
            /// </summary>
            internal string SaveCaseXcjckybl(int AdminID)
            {
                // This inspection record has no opinion fields, so saving it only stores the
                // record, moves the stage and refreshes annexes.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");

                DateTime BeginDate = JobRequest.GetRequestDateTime("BeginDate");
                DateTime EndDate = JobRequest.GetRequestDateTime("EndDate");
                string Address = JobRequest.GetRequestString("Address");
                string RecordName = JobRequest.GetRequestString("RecordName");
                string HeaderName = JobRequest.GetRequestString("HeaderName");
                string EvidenceName = JobRequest.GetRequestString("EvidenceName");
                string EvidenceWorkUnit = JobRequest.GetRequestString("EvidenceWorkUnit");
                string EvidenceCardType = JobRequest.GetRequestString("EvidenceCardType");
                string EvidenceIDCard = JobRequest.GetRequestString("EvidenceIDCard");
                string EvidenceAddress = JobRequest.GetRequestString("EvidenceAddress");
                string EvidenceMobile = JobRequest.GetRequestString("EvidenceMobile");

                // ApplyType is read as an integer, unlike the surrounding text fields, and is
                // stored without range checking.
                int ApplyType = JobRequest.GetRequestInt("ApplyType");
                string ApplyReason = JobRequest.GetRequestString("ApplyReason");
                string CheckContext = JobRequest.GetRequestString("CheckContext");

                // The four signature slots are read as name and date pairs and stored as posted;
                // an empty name is not treated specially here.
                string SignName1 = JobRequest.GetRequestString("SignName1");
                DateTime SignDate1 = JobRequest.GetRequestDateTime("SignDate1");

                string SignName2 = JobRequest.GetRequestString("SignName2");
                DateTime SignDate2 = JobRequest.GetRequestDateTime("SignDate2");
                string SignName3 = JobRequest.GetRequestString("SignName3");
                DateTime SignDate3 = JobRequest.GetRequestDateTime("SignDate3");
                string SignName4 = JobRequest.GetRequestString("SignName4");
                DateTime SignDate4 = JobRequest.GetRequestDateTime("SignDate4");

                // All values go into a newly built model, so an Update writes exactly these posted
                // values for this record.
                Model.CaseXcjckyblInfo info = new Model.CaseXcjckyblInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    BeginDate = BeginDate,
                    EndDate = EndDate,
                    Address = Address,
                    RecordName = RecordName,
                    HeaderName = HeaderName,
                    EvidenceName = EvidenceName,
                    EvidenceWorkUnit = EvidenceWorkUnit,
                    EvidenceCardType = EvidenceCardType,
                    EvidenceIDCard = EvidenceIDCard,
                    EvidenceAddress = EvidenceAddress,
                    EvidenceMobile = EvidenceMobile,
                    ApplyType = ApplyType,
                    ApplyReason = ApplyReason,
                    CheckContext = CheckContext,
                    SignName1 = SignName1,
                    SignDate1 = SignDate1,
                    SignName2 = SignName2,
                    SignDate2 = SignDate2,
                    SignName3 = SignName3,
                    SignDate3 = SignDate3,
                    SignName4 = SignName4,
                    SignDate4 = SignDate4
                };
                // A sheet with ID 0 is inserted. For example, posting ID=0 and getting 42 back
                // from Save makes the response carry 42.
                if (ID == 0)
                {
                    ID = CaseXcjckyblDAL.Save(info);
                }
                else
                {
                    ID = CaseXcjckyblDAL.Update(info);
                }
                if (ID > 0)
                {
                    // The record's stage comes from the SheetMenu entry keyed "Case_Xcjckybl".
                    SheetMenuInfo menuInfo = SheetMenuDAL.FindOneByMethod("Case_Xcjckybl");
                    CaseDAL.UpdateStage(CaseID, menuInfo.Stage);
                    AnnexBLL.Save(CaseID, "Case_Xcjckybl");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// 保存不予受理听证通知书
            /// </summary>
            internal string SaveCaseBysltztzs(int AdminID)
            {
                // Only the identifiers, Back and SaveDate are read; this notice carries no further
                // content fields.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                Model.CaseBysltztzsInfo info = new Model.CaseBysltztzsInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    SaveDate = SaveDate
                };
                if (ID == 0)
                {
                    // Persistence goes through NonAcceptanceNoticeDAL, while the stage and annex
                    // steps below still use the key "Case_Bysltztzs".
                    ID = NonAcceptanceNoticeDAL.Save(info);
                }
                else
                {
                    ID = NonAcceptanceNoticeDAL.Update(info);
                }
                if (ID > 0)
                {
                    SheetMenuInfo menuInfo = SheetMenuDAL.FindOneByMethod("Case_Bysltztzs");
                    CaseDAL.UpdateStage(CaseID, menuInfo.Stage);
                    // This handler also passes the case and the caller's AdminID to
                    // CaseBLL.UpdateOffice, after the stage change and before the annex save.
                    CaseBLL.UpdateOffice(CaseID, AdminID);
                    AnnexBLL.Save(CaseID, "Case_Bysltztzs");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// 保存强制执行申请书
            /// </summary>
            internal string SaveCaseQzzxsqs(int AdminID)
            {
                // This application form carries applicant, two agent slots, legal representative
                // and delivery details, all read as plain strings or dates.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string T63 = JobRequest.GetRequestString("T63");
                string Back = JobRequest.GetRequestString("Back");
                string ApplyName = JobRequest.GetRequestString("ApplyName");
                string ApplyAddress = JobRequest.GetRequestString("ApplyAddress");
                string ApplyLegalName = JobRequest.GetRequestString("ApplyLegalName");
                string ApplyDuty = JobRequest.GetRequestString("ApplyDuty");
                string ApplyPhone = JobRequest.GetRequestString("ApplyPhone");
                // The two agent slots are independent fields, so the form holds at most two
                // agents.
                string AgentName1 = JobRequest.GetRequestString("AgentName1");
                string AgentUnit1 = JobRequest.GetRequestString("AgentUnit1");
                string AgentDuty1 = JobRequest.GetRequestString("AgentDuty1");
                string AgentName2 = JobRequest.GetRequestString("AgentName2");
                string AgentUnit2 = JobRequest.GetRequestString("AgentUnit2");
                string AgentDuty2 = JobRequest.GetRequestString("AgentDuty2");
                string Nation = JobRequest.GetRequestString("Nation");
                string WorkType = JobRequest.GetRequestString("WorkType");
                string LegalName = JobRequest.GetRequestString("LegalName");
                string LegalDuty = JobRequest.GetRequestString("LegalDuty");
                string SendBookNum = JobRequest.GetRequestString("SendBookNum");
                DateTime SendDate = JobRequest.GetRequestDateTime("SendDate");
                DateTime TakeDate = JobRequest.GetRequestDateTime("TakeDate");
                DateTime MakeDate = JobRequest.GetRequestDateTime("MakeDate");
                string Type = JobRequest.GetRequestString("Type");
                string Project1 = JobRequest.GetRequestString("Project1");
                string Project2 = JobRequest.GetRequestString("Project2");
                string CourtName = JobRequest.GetRequestString("CourtName");
                string SignName = JobRequest.GetRequestString("SignName");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");
                // The model is filled one to one from the request values, T63 included, without
                // validation or defaults.
                Model.CaseQzzxsqsInfo info = new Model.CaseQzzxsqsInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    T63 = T63,
                    Back = Back,
                    ApplyName = ApplyName,
                    ApplyAddress = ApplyAddress,
                    ApplyLegalName = ApplyLegalName,
                    ApplyDuty = ApplyDuty,
                    ApplyPhone = ApplyPhone,
                    AgentName1 = AgentName1,
                    AgentUnit1 = AgentUnit1,
                    AgentDuty1 = AgentDuty1,
                    AgentName2 = AgentName2,
                    AgentUnit2 = AgentUnit2,
                    AgentDuty2 = AgentDuty2,
                    Nation = Nation,
                    WorkType = WorkType,
                    LegalName = LegalName,
                    LegalDuty = LegalDuty,
                    SendBookNum = SendBookNum,
                    SendDate = SendDate,
                    TakeDate = TakeDate,
                    MakeDate = MakeDate,
                    Type = Type,
                    Project1 = Project1,
                    Project2 = Project2,
                    CourtName = CourtName,
                    SignName = SignName,
                    SaveDate = SaveDate
                };
                // The same insert/update rule applies: 0 inserts and any other ID updates.
                if (ID == 0)
                {
                    ID = CaseQzzxsqsDAL.Save(info);
                }
                else
                {
                    ID = CaseQzzxsqsDAL.Update(info);
                }
                if (ID > 0)
                {
                    // The stage lookup uses the key "Case_Qzzxsqs", the same key passed to
                    // AnnexBLL.Save.
                    SheetMenuInfo menuInfo = SheetMenuDAL.FindOneByMethod("Case_Qzzxsqs");
                    CaseDAL.UpdateStage(CaseID, menuInfo.Stage);
                    AnnexBLL.Save(CaseID, "Case_Qzzxsqs");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// 保存先行登记保存处理决定书
            /// </summary>
            internal string SaveCaseXxdjbccljds(int AdminID)
            {
                // The decision document reads a start and end date pair plus three dated fields,
                // all parsed by JobRequest as DateTime.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string WeiFan = JobRequest.GetRequestString("WeiFan");
                DateTime BeginDate = JobRequest.GetRequestDateTime("BeginDate");
                DateTime EndDate = JobRequest.GetRequestDateTime("EndDate");
                string SaveType = JobRequest.GetRequestString("SaveType");
                string Punish = JobRequest.GetRequestString("Punish");
                DateTime ZBRDate = JobRequest.GetRequestDateTime("ZBRDate");
                DateTime XBRDate = JobRequest.GetRequestDateTime("XBRDate");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");
                
                // A fresh model holds only the posted values; nothing from an existing row is
                // merged in.
                Model.CaseXxdjbccljdsInfo info = new Model.CaseXxdjbccljdsInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    WeiFan = WeiFan,
                    BeginDate = BeginDate,
                    EndDate = EndDate,
                    SaveType = SaveType,
                    Punish = Punish,
                    ZBRDate = ZBRDate,
                    XBRDate = XBRDate,
                    SaveDate = SaveDate
                };
                // ID 0 inserts through CaseXxdjbccljdsDAL.Save; any other ID updates the existing
                // decision.
                if (ID == 0)
                {
                    ID = CaseXxdjbccljdsDAL.Save(info);
                }
                else
                {
                    ID = CaseXxdjbccljdsDAL.Update(info);
                }
                if (ID > 0)
                {
                    SheetMenuInfo menuInfo = SheetMenuDAL.FindOneByMethod("Case_Xxdjbccljds");
                    CaseDAL.UpdateStage(CaseID, menuInfo.Stage);
                    // Like the non-acceptance notice, this decision calls CaseBLL.UpdateOffice
                    // with the caller after moving the case stage.
                    CaseBLL.UpdateOffice(CaseID, AdminID);
                    AnnexBLL.Save(CaseID, "Case_Xxdjbccljds");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// 保存重大复杂案件集体讨论记录
            /// </summary>
            internal string SaveCaseZdfzajjttljl(int AdminID)
            {
                // The discussion record reads meeting times, place, host, recorder, participants
                // and conclusions as separate request fields.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                DateTime BeginDate = JobRequest.GetRequestDateTime("BeginDate");
                DateTime EndDate = JobRequest.GetRequestDateTime("EndDate");
                string Address = JobRequest.GetRequestString("Address");
                string DiscussReason = JobRequest.GetRequestString("DiscussReason");
                string Anchor = JobRequest.GetRequestString("Anchor");
                string AnchorDuty = JobRequest.GetRequestString("AnchorDuty");
                string Recorder = JobRequest.GetRequestString("Recorder");
                string RecorderDuty = JobRequest.GetRequestString("RecorderDuty");
                // Participants and attendees arrive as single strings with names and duties
                // together, so the record stores no per-person structure.
                string JoinAndDuty = JobRequest.GetRequestString("JoinAndDuty");
                string AttendAndDuty = JobRequest.GetRequestString("AttendAndDuty");
                string BasicCase = JobRequest.GetRequestString("BasicCase");
                string OpinionAndReason = JobRequest.GetRequestString("OpinionAndReason");
                string Conclusion = JobRequest.GetRequestString("Conclusion");
                string Signatory = JobRequest.GetRequestString("Signatory");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");
                
                // The model is built only from the request values, so an Update replaces the
                // stored record with what was posted.
                Model.CaseZdfzajjttljlInfo info = new Model.CaseZdfzajjttljlInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    BeginDate = BeginDate,
                    EndDate = EndDate,
                    Address = Address,
                    DiscussReason = DiscussReason,
                    Anchor = Anchor,
                    AnchorDuty = AnchorDuty,
                    Recorder = Recorder,
                    RecorderDuty = RecorderDuty,
                    JoinAndDuty = JoinAndDuty,
                    AttendAndDuty = AttendAndDuty,
                    BasicCase = BasicCase,
                    OpinionAndReason = OpinionAndReason,
                    Conclusion = Conclusion,
                    Signatory = Signatory,
                    SaveDate = SaveDate
                };
                // 0 inserts and any other ID updates; a result of zero or below ends in the
                // failure message.
                if (ID == 0)
                {
                    ID = CaseZdfzajjttljlDAL.Save(info);
                }
                else
                {
                    ID = CaseZdfzajjttljlDAL.Update(info);
                }
                if (ID > 0)
                {
                    // On success the case moves to the Stage of the "Case_Zdfzajjttljl" menu
                    // entry, and that key's annexes are saved.
                    SheetMenuInfo menuInfo = SheetMenuDAL.FindOneByMethod("Case_Zdfzajjttljl");
                    CaseDAL.UpdateStage(CaseID, menuInfo.Stage);
                    AnnexBLL.Save(CaseID, "Case_Zdfzajjttljl");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// 保存调查询问笔录
            /// </summary>
            internal string SaveCaseDcxwbl(int AdminID)
            {
                // The inquiry record reads the interviewed person's identity and contact details
                // plus the questioning text; unlike most other forms, it reads no SaveDate.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                DateTime BeginDate = JobRequest.GetRequestDateTime("BeginDate");
                DateTime EndDate = JobRequest.GetRequestDateTime("EndDate");
                string AskAddress = JobRequest.GetRequestString("AskAddress");
                string Reason = JobRequest.GetRequestString("Reason");
                string RealName = JobRequest.GetRequestString("RealName");
                string WorkUnit = JobRequest.GetRequestString("WorkUnit");
                string CardType = JobRequest.GetRequestString("CardType");
                string IDCard = JobRequest.GetRequestString("IDCard");
                string Address = JobRequest.GetRequestString("Address");
                string Mobile = JobRequest.GetRequestString("Mobile");
                string RelationShip = JobRequest.GetRequestString("RelationShip");
                // ApplyAvoid and RelationShip are kept as free text, not as flags or codes.
                string ApplyAvoid = JobRequest.GetRequestString("ApplyAvoid");
                string AskContext = JobRequest.GetRequestString("AskContext");
                
                // A fresh model from posted values is what Save or Update receives.
                Model.CaseDcxwblInfo info = new Model.CaseDcxwblInfo()
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    BeginDate = BeginDate,
                    EndDate = EndDate,
                    AskAddress = AskAddress,
                    Reason = Reason,
                    RealName = RealName,
                    WorkUnit = WorkUnit,
                    CardType = CardType,
                    IDCard = IDCard,
                    Address = Address,
                    Mobile = Mobile,
                    RelationShip = RelationShip,
                    ApplyAvoid = ApplyAvoid,
                    AskContext = AskContext
                };
                // Insert when ID is 0, otherwise update, with the return value taking over ID for
                // the success check.
                if (ID == 0)
                {
                    ID = CaseDcxwblDAL.Save(info);
                }
                else
                {
                    ID = CaseDcxwblDAL.Update(info);
                }
                if (ID > 0)
                {
                    // The final stage and annex steps use the key "Case_Dcxwbl", as every other
                    // handler here uses its own sheet key.
                    SheetMenuInfo menuInfo = SheetMenuDAL.FindOneByMethod("Case_Dcxwbl");
                    CaseDAL.UpdateStage(CaseID, menuInfo.Stage);
                    AnnexBLL.Save(CaseID, "Case_Dcxwbl");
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
