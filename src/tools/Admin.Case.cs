/*
 * Case-handling actions for the admin handler. Each method reads its inputs from the current
 * request through Util.JobRequest and fills a record model. It inserts the record when the posted
 * ID is 0 and updates it otherwise, and only when the data layer returns a positive value does it
 * apply follow-up writes to the case. Those follow-ups usually move the case to the stage
 * registered for the form in the sheet menu and save an annex entry under the same form key. The
 * two approval forms also move their audit step according to the acting administrator's role and
 * write audit records. Every method answers with the string built by GetSuccess or GetFaild.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;

namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            #region 归档提交

            /// <summary>
            /// Stores an archive attachment for a case. When the save succeeds, the posted Method
            /// key decides which case field is stamped as well. An unrecognised Method still saves
            /// the attachment and still reports success, with no case update at all.
            /// </summary>
            internal string SaveAnnex(int AdminID)
            {
                // ID chooses insert or update below, and CaseID is both stored on the attachment
                // and used to key every case update after the save.
                int ID = Util.JobRequest.GetRequestInt("ID");
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string Method = Util.JobRequest.GetRequestString("Method");
                string Back = Util.JobRequest.GetRequestString("Back");
                string Imgs = Util.JobRequest.GetRequestString("Imgs");
                int Type = Util.JobRequest.GetRequestInt("Type");
                string BillNum = Util.JobRequest.GetRequestString("BillNum");
                // PayDate and BillNum are never stored on the attachment model; they are only
                // forwarded to the case, and only when Method is File_Fkpj.
                DateTime PayDate = Util.JobRequest.GetRequestDateTime("PayDate");
                DateTime SendDate = Util.JobRequest.GetRequestDateTime("SendDate");
                // Imgs goes through ClearDomain before it becomes the stored Path, so the
                // attachment keeps that helper's output rather than the raw posted text.
                Imgs = Util.Common.ClearDomain(Imgs);

                int result = 0;
                Model.AnnexInfo model = new Model.AnnexInfo()
                {
                    ID      =   ID,
                    CaseID  =   CaseID,
                    Method  =   Method,
                    Path    =   Imgs,
                    Back    =   Back,
                    Type    =   Type,
                    SendDate = SendDate
                };
                // ID 0 means a new attachment; any other value, including a negative one, is
                // passed to Update with that ID set on the model.
                if (ID == 0)
                {
                    result = DAL.AnnexDAL.Save(model);
                }
                else
                {
                    result = DAL.AnnexDAL.Update(model);
                }
                // Only the value returned by Save or Update is tested. A result of 0 or less skips
                // every case update below, so the case is never touched for an attachment that was
                // not stored.
                if (result > 0)
                {
                    //罚款缴纳（已缴纳）
                    if (Method == "File_Fkpj")
                    {
                        // The case receives BillNum and PayDate exactly as read from the request;
                        // nothing here checks that they were filled in.
                        DAL.CaseDAL.UpdateFkpj(CaseID, BillNum, PayDate);
                    }
                    //行政处罚告知书（已送达）
                    if (Method == "File_Xzcfsxgzs_Send")
                    {
                        // SendDate reaches the case as the same value already stored on the
                        // attachment, so after one submission both records carry the same date.
                        DAL.CaseDAL.UpdateInformDate(CaseID, SendDate);
                    }
                    //行政处罚决定书（已送达）
                    if (Method == "File_Xzcfjds_Send")
                    {
                        // UpdateWaitSettle runs before the punish date is written. Neither call's
                        // result is checked, so a failure in either one still ends in the success
                        // response below.
                        BLL.CaseBLL.UpdateWaitSettle(CaseID);
                        DAL.CaseDAL.UpdatePunishDate(CaseID, SendDate);
                    }

                    // The data value "1" is returned no matter which Method branch ran, including
                    // none.
                    return GetSuccess("提交成功", "1");
                }
                else
                {
                    return GetFaild("提交失败");
                }
            }

            #endregion

            #region 取消结案

            /// <summary>
            /// Cancels settlement for the case whose ID is posted. The outcome rests solely on the
            /// boolean from CaseDAL.CancelSettle, and unlike CancelAudit no audit record is
            /// written.
            /// </summary>
            internal string CancelSettle(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                // ID here is the case ID itself, not the ID of a form record as in the save
                // methods.
                bool result = DAL.CaseDAL.CancelSettle(ID);

                if (result)
                {
                    return GetSuccess("操作成功", "");
                }
                else
                {
                    return GetFaild("操作失败");
                }
            }

            #endregion

            #region 取消审核

            /// <summary>
            /// Undoes the audit of a case. It picks one of two data-layer operations by the case's
            /// NoteNum, then logs the action against the acting admin.
            /// </summary>
            internal string CancelAudit(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                // Stays false unless the chosen branch reports success, so the log is skipped on
                // failure.
                bool result = false;

                // The case is read before any change so that its NoteNum can both drive the branch
                // and appear in the log text.
                Model.CaseInfo model = BLL.CaseBLL.FindOneByID(ID);

                // A NoteNum above zero goes through CaseDAL.CancelAudit; otherwise
                // CaseDAL.UpdateIsAudit is used instead. SaveFilingApproval is the method in this
                // file that writes NoteNum, on final approval.
                if (model.NoteNum > 0)
                {
                    result = DAL.CaseDAL.CancelAudit(ID);
                }
                else
                {
                    result = DAL.CaseDAL.UpdateIsAudit(ID);
                }

                if (result)
                {
                    // The log text appends the NoteNum read before the change. For a case whose
                    // NoteNum is 3, the note ends in "NoteNum=3". It is written only after a
                    // successful cancel, under the "Case" key.
                    BLL.AuditRecordBLL.Save(ID, AdminID, "Case", "取消审核，NoteNum=" + model.NoteNum);
                    return GetSuccess("取消审核成功", "");
                }
                else
                {
                    return GetFaild("取消审核失败");
                }
            }

            #endregion

            #region 现场照片 保存

            /// <summary>
            /// Saves the photo record posted for a case. After success it moves the case stage and
            /// refreshes the Back value and the annex entry for the Case_Xczpjsm form.
            /// </summary>
            internal string SavePhotoRecord(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string Back = Util.JobRequest.GetRequestString("Back");
                int Arrange = Util.JobRequest.GetRequestInt("Arrange");
                string PhotoContext = Util.JobRequest.GetRequestString("PhotoContext");
                DateTime PhotoDate = Util.JobRequest.GetRequestDateTime("PhotoDate");
                string ZBRRealName = Util.JobRequest.GetRequestString("ZBRRealName");
                string XBRRealName = Util.JobRequest.GetRequestString("XBRRealName");
                string Witness = Util.JobRequest.GetRequestString("Witness");
                string Address = Util.JobRequest.GetRequestString("Address");
                string Photo = Util.JobRequest.GetRequestString("Photo");
                string Bak = Util.JobRequest.GetRequestString("Bak");

                // Only Photo is passed through ClearDomain; every other text field is stored as
                // posted.
                Photo = Util.Common.ClearDomain(Photo);
                Model.CaseXczpjsmInfo model = new Model.CaseXczpjsmInfo()
                {
                    ID                  =   ID,
                    CaseID              =   CaseID,
                    Back                =   Back,
                    Arrange             =   Arrange,
                    PhotoContext        =   PhotoContext,
                    PhotoDate           =   PhotoDate,
                    ZBRRealName         =   ZBRRealName,
                    XBRRealName         =   XBRRealName,
                    Witness             =   Witness,
                    Address             =   Address,
                    Photo               =   Photo,
                    Bak                 =   Bak
                };
                // On insert, ID becomes the value returned by Save; on update, it becomes whatever
                // Update returns. That value both gates the follow-ups and is sent back in the
                // success response.
                if (ID == 0)
                {
                    ID = DAL.CaseXczpjsmDAL.Save(model);
                }
                else
                {
                    ID = DAL.CaseXczpjsmDAL.Update(model);
                }
                if (ID > 0)
                {
                    // The stage is not hard-coded. It is looked up on every save from the sheet
                    // menu entry whose Method is Case_Xczpjsm, so editing that entry changes where
                    // this form moves the case.
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Xczpjsm");
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);
                    // Back is written a second time through UpdateBack keyed by CaseID rather than
                    // by the record ID, after the record itself was saved with the same Back.
                    DAL.CaseXczpjsmDAL.UpdateBack(CaseID, Back);
                    // AnnexBLL.Save gets the same form key as the menu lookup above; keeping the
                    // two strings identical ties the stage and the annex entry to one form.
                    BLL.AnnexBLL.Save(CaseID, "Case_Xczpjsm");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            #endregion

            #region 证据照片读取笔录 保存

            /// <summary>
            /// Saves the evidence photo record. It follows the same insert-or-update and follow-up
            /// pattern as SavePhotoRecord, keyed to Case_Zjzpdjb and without the extra Back update.
            /// </summary>
            internal string SaveCollectRecord(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string Back = Util.JobRequest.GetRequestString("Back");
                DateTime CollectDate = Util.JobRequest.GetRequestDateTime("CollectDate");
                string CollectAddress = Util.JobRequest.GetRequestString("CollectAddress");
                int CollectType = Util.JobRequest.GetRequestInt("CollectType");
                string CollectTypeOther = Util.JobRequest.GetRequestString("CollectTypeOther");
                string CollectRealName = Util.JobRequest.GetRequestString("CollectRealName");
                int CollectIdentity = Util.JobRequest.GetRequestInt("CollectIdentity");
                string CollectIdentityOther = Util.JobRequest.GetRequestString("CollectIdentityOther");
                // CollectType and CollectIdentity arrive as integers, while the matching Other
                // fields carry free text. Both halves are stored, and no consistency check between
                // them is made here.
                int Arrange = Util.JobRequest.GetRequestInt("Arrange");
                string Photo = Util.JobRequest.GetRequestString("Photo");
                string Context = Util.JobRequest.GetRequestString("Context");
                string Bak = Util.JobRequest.GetRequestString("Bak");

                Model.CaseZjzpdjbInfo model = new Model.CaseZjzpdjbInfo()
                {
                    ID                      =   ID,
                    CaseID                  =   CaseID,
                    Back                    =   Back,
                    CollectDate             =   CollectDate,
                    CollectAddress          =   CollectAddress,
                    CollectType             =   CollectType,
                    CollectTypeOther        =   CollectTypeOther,
                    CollectRealName         =   CollectRealName,
                    CollectIdentity         =   CollectIdentity,
                    CollectIdentityOther    =   CollectIdentityOther,
                    Arrange                 =   Arrange,
                    Photo                   =   Photo,
                    Context                 =   Context,
                    Bak                     =   Bak
                };
                // ID 0 inserts; anything else updates. The returned value replaces ID and becomes
                // the response data on success.
                if (ID == 0)
                {
                    ID = DAL.CaseZjzpdjbDAL.Save(model);
                }
                else
                {
                    ID = DAL.CaseZjzpdjbDAL.Update(model);
                }
                if (ID > 0)
                {
                    // As in the other save methods, the stage comes from the sheet menu entry for
                    // this form key. The stage update, annex save and response all happen only
                    // after a positive ID.
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Zjzpdjb");
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);
                    BLL.AnnexBLL.Save(CaseID, "Case_Zjzpdjb");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            #endregion

            #region 查办案件审批表 保存

            /// <summary>
            /// Saves the case approval sheet and moves its audit state. It loads the existing sheet
            /// for the case first and overwrites its fields from the request. After saving, it runs
            /// one block per reviewer opinion, each gated by the acting administrator's role level
            /// and by whether that opinion was filled in. The response data is 1, or 2 when the
            /// final XZJGSHYJ opinion approves.
            /// </summary>
            internal string SaveReviewApproval(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string Back = Util.JobRequest.GetRequestString("Back");
                string Type = Util.JobRequest.GetRequestString("Type");
                string Mechanism = Util.JobRequest.GetRequestString("Mechanism");
                string Brief = Util.JobRequest.GetRequestString("Brief");
                string Base = Util.JobRequest.GetRequestString("Base");
                string CBRYJ = Util.JobRequest.GetRequestString("CBRYJ");
                DateTime CBRYJ_Date = Util.JobRequest.GetRequestDateTime("CBRYJ_Date");
                string CBJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                string CBJGSHYJ_Reason = Util.JobRequest.GetRequestString("CBJGSHYJ_Reason");
                DateTime CBJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string FGLDSHYJ_IsAgree = Util.JobRequest.GetRequestString("FGLDSHYJ_IsAgree");
                DateTime FGLDSHYJ_Date = Util.JobRequest.GetRequestDateTime("FGLDSHYJ_Date");
                string DWLDSHYJ_IsAgree = Util.JobRequest.GetRequestString("DWLDSHYJ_IsAgree");
                DateTime DWLDSHYJ_Date = Util.JobRequest.GetRequestDateTime("DWLDSHYJ_Date");
                string FZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("FZJGSHYJ_IsAgree");
                string FZJGSHYJ_Reason = Util.JobRequest.GetRequestString("FZJGSHYJ_Reason");
                DateTime FZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("XZJGSHYJ_Date");

                // An opinion counts as a refusal when it contains "不". For any other text,
                // including an empty string, the matching reason is blanked, so the saved sheet
                // keeps a reason only alongside a refusal. For example, a CBJGSHYJ_IsAgree without
                // that character clears CBJGSHYJ_Reason, while one containing it keeps the posted
                // reason.
                if (CBJGSHYJ_IsAgree.Contains("不") == false)
                {
                    CBJGSHYJ_Reason = "";
                }
                if (FZJGSHYJ_IsAgree.Contains("不") == false)
                {
                    FZJGSHYJ_Reason = "";
                }
                // Result stays 1 unless the XZJGSHYJ block below sees an approving opinion, in
                // which case the client receives 2.
                int Result = 1;

                // The stored sheet for the case is loaded and updated in place, so fields not set
                // below keep their stored values. When the posted ID is negative, the loaded sheet
                // is passed to Update without these assignments.
                Model.CaseAjysspbInfo model = DAL.CaseAjysspbDAL.FindOneByCaseID(CaseID);
                if (ID >= 0)
                {
                    model.ID                        =   ID;
                    model.CaseID                    =   CaseID;
                    model.Back                      =   Back;
                    model.Type                      =   Type;
                    model.Mechanism                 =   Mechanism;
                    model.Brief                     =   Brief;
                    model.Base                      =   Base;
                    model.CBRYJ                     =   CBRYJ;
                    model.CBRYJ_Date                =   CBRYJ_Date;
                    model.CBJGSHYJ_IsAgree          =   CBJGSHYJ_IsAgree;
                    model.CBJGSHYJ_Reason           =   CBJGSHYJ_Reason;
                    model.CBJGSHYJ_Date             =   CBJGSHYJ_Date;
                    model.FGLDSHYJ_IsAgree          =   FGLDSHYJ_IsAgree;
                    model.FGLDSHYJ_Date             =   FGLDSHYJ_Date;
                    model.DWLDSHYJ_IsAgree          =   DWLDSHYJ_IsAgree;
                    model.DWLDSHYJ_Date             =   DWLDSHYJ_Date;
                    model.FZJGSHYJ_IsAgree          =   FZJGSHYJ_IsAgree;
                    model.FZJGSHYJ_Reason           =   FZJGSHYJ_Reason;
                    model.FZJGSHYJ_Date             =   FZJGSHYJ_Date;
                    model.XZJGSHYJ_IsAgree          =   XZJGSHYJ_IsAgree;
                    model.XZJGSHYJ_Date             =   XZJGSHYJ_Date;
                }
                // ID 0 inserts the loaded model, and any other ID updates it. The returned value
                // replaces ID and is the key passed to every Audit call below.
                if (ID == 0)
                {
                    ID = DAL.CaseAjysspbDAL.Save(model);
                }
                else
                {
                    ID = DAL.CaseAjysspbDAL.Update(model);
                }
                if (ID > 0)
                {
                    // The acting admin and role are looked up only after a successful save.
                    // role.AuditNum decides which opinion blocks may run, and role.ID is checked
                    // separately further down.
                    Model.AdminInfo admin = DAL.AdminDAL.FindOneByID(AdminID);
                    Model.RoleInfo role = DAL.RoleDAL.FindOneByID(admin.RoleID);
                    //承办人意见
                    if (role.AuditNum == Util.AuditNum.One)
                    {
                        DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Four, "Next");
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajysspb", "");
                    }
                    //承办机构审查意见（一次退回修改）
                    if (role.AuditNum == Util.AuditNum.One && CBJGSHYJ_IsAgree != "")
                    {
                        if (CBJGSHYJ_IsAgree.Contains("不") == false)
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Four, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                        }
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajysspb", CBJGSHYJ_IsAgree);
                    }
                    //分管领导审查意见（一次退回修改）
                    if (role.AuditNum == Util.AuditNum.One && FGLDSHYJ_IsAgree != "")
                    {
                        if (FGLDSHYJ_IsAgree.Contains("不") == false)
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Four, "Next");
                        }
                        if (FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                        }
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajysspb", FGLDSHYJ_IsAgree);
                    }
                    //单位领导审查意见（一次退回修改）
                    if (role.AuditNum >= Util.AuditNum.Five && DWLDSHYJ_IsAgree != "")
                    {
                        if (DWLDSHYJ_IsAgree.Contains("不") == false)
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Five, "Next");
                        }
                        if (DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                        }
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajysspb", DWLDSHYJ_IsAgree);
                    }
                    //法制机构（一次退回修改）
                    if (role.AuditNum >= Util.AuditNum.Five && FZJGSHYJ_IsAgree != "")
                    {
                        if (FZJGSHYJ_IsAgree.Contains("不") == false)
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Five, "Next");
                        }
                        if (FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                        }
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajysspb", FZJGSHYJ_IsAgree);
                    }
                    //行政机构（不退回修改）
                    if (role.AuditNum >= Util.AuditNum.Five && XZJGSHYJ_IsAgree != "")
                    {
                        // Only an approving XZJGSHYJ opinion moves the sheet to level Six and sets
                        // Result to 2; a refusal sends it back to level Two instead.
                        if (XZJGSHYJ_IsAgree.Contains("不") == false)
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Six, "Next");
                            Result = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                        }
                        // The final opinion is recorded through HasReadBLL whether it approves or
                        // refuses, and this happens before the audit record is saved.
                        BLL.HasReadBLL.Save(CaseID, AdminID, "Case_Ajysspb", XZJGSHYJ_IsAgree);
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Ajysspb", XZJGSHYJ_IsAgree);
                    }

                    //指挥中心批注（主要处理信访案件）
                    if (role.ID == 8 && Back != "")
                    {
                        DAL.CaseAjysspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                    }
                    // The stage update and annex save run on every successful save, whatever the
                    // audit outcome was.
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Ajysspb");
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);
                    BLL.AnnexBLL.Save(CaseID, "Case_Ajysspb");
                    return GetSuccess("保存成功", Result);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            #endregion

            #region 案件移送 保存

            /// <summary>
            /// Saves the case transfer record with a plain insert-or-update. On success it applies
            /// the stage and annex updates for Case_Ajysh, with no audit routing.
            /// </summary>
            internal string SaveCaseTransfer(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string Back = Util.JobRequest.GetRequestString("Back");
                string MoveToName = Util.JobRequest.GetRequestString("MoveToName");
                string CauseAction = Util.JobRequest.GetRequestString("CauseAction");
                string IllegalAct = Util.JobRequest.GetRequestString("IllegalAct");
                string Reason = Util.JobRequest.GetRequestString("Reason");
                string Base = Util.JobRequest.GetRequestString("Base");
                string Sheet = Util.JobRequest.GetRequestString("Sheet");
                DateTime SaveDate = Util.JobRequest.GetRequestDateTime("SaveDate");

                Model.CaseAjyshInfo model = new Model.CaseAjyshInfo()
                {
                    ID              =   ID,
                    CaseID          =   CaseID,
                    Back            =   Back,
                    MoveToName      =   MoveToName,
                    CauseAction     =   CauseAction,
                    IllegalAct      =   IllegalAct,
                    Reason          =   Reason ,
                    Base            =   Base,
                    Sheet           =   Sheet,
                    SaveDate        =   SaveDate
                };
                // ID 0 inserts; any other value updates. The returned value replaces ID and is
                // echoed back on success.
                if (ID == 0)
                {
                    ID = DAL.CaseAjyshDAL.Save(model);
                }
                else
                {
                    ID = DAL.CaseAjyshDAL.Update(model);
                }
                if (ID > 0)
                {
                    // The stage comes from the sheet menu entry for Case_Ajysh and is applied only
                    // after the record was stored.
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Ajysh");
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);
                    BLL.AnnexBLL.Save(CaseID, "Case_Ajysh");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            #endregion

            #region 立案审批表 保存

            /// <summary>
            /// Saves the filing approval sheet with the same opinion routing as SaveReviewApproval,
            /// plus extra case writes. A final approval sets the case NoteNum, the filing date may
            /// be set, and the posted CauseFromID is always passed to the case. The response data
            /// is 1, or 2 on final approval.
            /// </summary>
            internal string SaveFilingApproval(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                int CauseFromID = Util.JobRequest.GetRequestInt("CauseFromID");
                string Back = Util.JobRequest.GetRequestString("Back");
                string AJJYQK = Util.JobRequest.GetRequestString("AJJYQK");
                string LegalBasis = Util.JobRequest.GetRequestString("LegalBasis");
                string CBRYJ = Util.JobRequest.GetRequestString("CBRYJ");
                string CBRYJ_Reason = Util.JobRequest.GetRequestString("CBRYJ_Reason");
                DateTime CBRYJ_Date = Util.JobRequest.GetRequestDateTime("CBRYJ_Date");
                string CBJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("CBJGSHYJ_IsAgree");
                DateTime CBJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("CBJGSHYJ_Date");
                string FGLDSHYJ_IsAgree = Util.JobRequest.GetRequestString("FGLDSHYJ_IsAgree");
                DateTime FGLDSHYJ_Date = Util.JobRequest.GetRequestDateTime("FGLDSHYJ_Date");
                string DWLDSHYJ_IsAgree = Util.JobRequest.GetRequestString("DWLDSHYJ_IsAgree");
                DateTime DWLDSHYJ_Date = Util.JobRequest.GetRequestDateTime("DWLDSHYJ_Date");
                string FZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("FZJGSHYJ_IsAgree");
                DateTime FZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("FZJGSHYJ_Date");
                string XZJGSHYJ_IsAgree = Util.JobRequest.GetRequestString("XZJGSHYJ_IsAgree");
                DateTime XZJGSHYJ_Date = Util.JobRequest.GetRequestDateTime("XZJGSHYJ_Date");

                // CBRYJ_Reason is kept only when CBRYJ differs from the exact text compared here.
                // The comparison is exact equality, so any other wording keeps the posted reason.
                if (CBRYJ == "建议立案")
                {
                    CBRYJ_Reason = "";
                }

                // Agree plays the role Result plays in SaveReviewApproval: 1 by default, 2 only
                // when the XZJGSHYJ block approves.
                int Agree = 1;

                // The stored sheet for the case is loaded and overwritten field by field, so
                // values not posted here keep what was stored. A negative ID skips the assignments
                // and updates the loaded sheet as it was.
                Model.CaseLaspbInfo model = DAL.CaseLaspbDAL.FindOneByCaseID(CaseID);
                if (ID >= 0)
                {
                    model.ID                =       ID;
                    model.CaseID            =       CaseID;
                    model.Back              =       Back;
                    model.AJJYQK            =       AJJYQK;
                    model.LegalBasis        =       LegalBasis;
                    model.CBRYJ             =       CBRYJ;
                    model.CBRYJ_Date        =       CBRYJ_Date;
                    model.CBRYJ_Reason      =       CBRYJ_Reason;
                    model.CBJGSHYJ_IsAgree  =       CBJGSHYJ_IsAgree;
                    model.CBJGSHYJ_Date     =       CBJGSHYJ_Date;
                    model.FGLDSHYJ_IsAgree  =       FGLDSHYJ_IsAgree;
                    model.FGLDSHYJ_Date     =       FGLDSHYJ_Date;
                    model.DWLDSHYJ_IsAgree  =       DWLDSHYJ_IsAgree; 
                    model.DWLDSHYJ_Date     =       DWLDSHYJ_Date;
                    model.FZJGSHYJ_IsAgree  =       FZJGSHYJ_IsAgree;
                    model.FZJGSHYJ_Date     =       FZJGSHYJ_Date;
                    model.XZJGSHYJ_IsAgree  =       XZJGSHYJ_IsAgree;
                    model.XZJGSHYJ_Date     =       XZJGSHYJ_Date;
                }
                // The return value of Save or Update replaces ID and keys every Audit call below.
                if (ID == 0)
                {
                    ID = DAL.CaseLaspbDAL.Save(model);
                }
                else
                {
                    ID = DAL.CaseLaspbDAL.Update(model);
                }
                if (ID > 0)
                {
                    // Role lookup happens only after a successful save; the same AuditNum gates as
                    // in SaveReviewApproval apply to each opinion block.
                    Model.AdminInfo admin = DAL.AdminDAL.FindOneByID(AdminID);
                    Model.RoleInfo role = DAL.RoleDAL.FindOneByID(admin.RoleID);
                    //承办人意见
                    if (role.AuditNum == Util.AuditNum.One)
                    {
                        // Unlike the review sheet, the level-One log records the CBRYJ text here
                        // instead of an empty string.
                        DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Four, "Next");
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Laspb", CBRYJ);
                    }
                    //承办机构审查意见（一次退回修改）
                    if (role.AuditNum == Util.AuditNum.One && CBJGSHYJ_IsAgree != "")
                    {
                        if (CBJGSHYJ_IsAgree.Contains("不") == false)
                        {
                            DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Four, "Next");
                        }
                        if (CBJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                        }
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Laspb", CBJGSHYJ_IsAgree);
                    }
                    //分管领导审查意见（一次退回修改）
                    if (role.AuditNum == Util.AuditNum.One && FGLDSHYJ_IsAgree != "")
                    {
                        if (FGLDSHYJ_IsAgree.Contains("不") == false)
                        {
                            DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Four, "Next");
                        }
                        if (FGLDSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                        }
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Laspb", FGLDSHYJ_IsAgree);
                    }
                    //单位领导审查意见（一次退回修改）
                    if (role.AuditNum >= Util.AuditNum.Five && DWLDSHYJ_IsAgree != "")
                    {
                        if (DWLDSHYJ_IsAgree.Contains("不") == false)
                        {
                            DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Five, "Next");
                        }
                        if (DWLDSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                        }
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Laspb", DWLDSHYJ_IsAgree);
                    }
                    //法制机构（一次退回修改）
                    if (role.AuditNum >= Util.AuditNum.Five && FZJGSHYJ_IsAgree != "")
                    {
                        if (FZJGSHYJ_IsAgree.Contains("不") == false)
                        {
                            DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Five, "Next");
                        }
                        if (FZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                        }
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Laspb", FZJGSHYJ_IsAgree);
                    }
                    //行政机构（不退回修改）
                    if (role.AuditNum >= Util.AuditNum.Five && XZJGSHYJ_IsAgree != "")
                    {
                        if (XZJGSHYJ_IsAgree.Contains("不") == false)
                        {
                            // NoteNum is written to the case before the sheet moves to level Six.
                            // CancelAudit later reads NoteNum to choose how to undo the audit.
                            DAL.CaseDAL.UpdateNoteNum(CaseID, Util.CaseNoteNum.One);
                            DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Six, "Next");
                            Agree = 2;
                        }
                        if (XZJGSHYJ_IsAgree.Contains("不"))
                        {
                            DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                        }
                        // As on the review sheet, the final opinion goes to HasReadBLL for both
                        // approval and refusal, before the audit record.
                        BLL.HasReadBLL.Save(CaseID, AdminID, "Case_Laspb", XZJGSHYJ_IsAgree);
                        BLL.AuditRecordBLL.Save(CaseID, AdminID, "Case_Laspb", XZJGSHYJ_IsAgree);
                    }

                    //指挥中心批注（主要处理信访案件）
                    if (role.ID == 8 && Back != "")
                    {
                        DAL.CaseLaspbDAL.Audit(ID, Util.AuditNum.Two, "Prev");
                    }

                    // The case filing date is written only while the filing notice for the case
                    // still holds DefaultDate as its SaveDate. The date used is the posted
                    // XZJGSHYJ_Date, and the check runs on every successful save, whatever the
                    // role or whether that opinion was filled in.
                    Model.CaseLatzsInfo filingNotice = DAL.CaseLatzsDAL.FindOneByCaseID(CaseID);
                    if (filingNotice.SaveDate == Util.DateHelper.DefaultDate)
                    {
                        DAL.CaseDAL.UpdateLADate(CaseID, XZJGSHYJ_Date);
                    }
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Laspb");
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);
                    // CauseFromID is passed to the case on every successful save, including a
                    // posted value of 0.
                    DAL.CaseDAL.UpdateCauseFromID(CaseID, CauseFromID);
                    BLL.AnnexBLL.Save(CaseID, "Case_Laspb");
                    return GetSuccess("保存成功", Agree);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            #endregion

            #region 调查（询问）通知书 保存

            /// <summary>
            /// Saves the investigation notice with insert-or-update. On success it moves the case
            /// stage for Case_Dcxwtzs, calls CaseBLL.UpdateOffice and saves the annex entry.
            /// </summary>
            internal string SaveInvestigationNotice(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string Back = Util.JobRequest.GetRequestString("Back");
                string CauseAction = Util.JobRequest.GetRequestString("CauseAction");
                DateTime NoticeDate = Util.JobRequest.GetRequestDateTime("NoticeDate");
                string OrganAddress = Util.JobRequest.GetRequestString("OrganAddress");
                string Other = Util.JobRequest.GetRequestString("Other");
                DateTime SaveDate = Util.JobRequest.GetRequestDateTime("SaveDate");

                Model.CaseDcxwtzsInfo model = new Model.CaseDcxwtzsInfo()
                {
                    ID              =   ID,
                    CaseID          =   CaseID ,
                    Back            =   Back   ,
                    CauseAction     =   CauseAction ,
                    NoticeDate      =   NoticeDate ,
                    OrganAddress    =   OrganAddress ,
                    Other           =   Other ,
                    SaveDate        =   SaveDate 
                };
                // ID 0 inserts; any other value updates, and the returned value replaces ID for
                // the response.
                if (ID == 0)
                {
                    ID = DAL.CaseDcxwtzsDAL.Save(model);
                }
                else
                {
                    ID = DAL.CaseDcxwtzsDAL.Update(model);
                }
                if (ID > 0)
                {
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Dcxwtzs");
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);
                    // Besides CaseID, UpdateOffice gets only the acting admin's ID, so its effect
                    // depends on who saves the notice rather than on the posted form.
                    BLL.CaseBLL.UpdateOffice(CaseID, AdminID);
                    BLL.AnnexBLL.Save(CaseID, "Case_Dcxwtzs");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            #endregion

            #region 案件调查终结报告 保存

            /// <summary>
            /// Saves the investigation end report. After success it also writes the posted Grade
            /// onto the case before the usual stage and annex updates.
            /// </summary>
            internal string SaveInvestigationReport(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                // Grade is not part of the report model; it is only used for the direct column
                // write after the save.
                string Grade = Util.JobRequest.GetRequestString("Grade");
                int CaseID = Util.JobRequest.GetRequestInt("CaseID");
                string Back = Util.JobRequest.GetRequestString("Back");
                string BasicInfo = Util.JobRequest.GetRequestString("BasicInfo");
                DateTime BeginDate = Util.JobRequest.GetRequestDateTime("BeginDate");
                DateTime EndDate = Util.JobRequest.GetRequestDateTime("EndDate");
                string BasicCase = Util.JobRequest.GetRequestString("BasicCase");
                string Find = Util.JobRequest.GetRequestString("Find");
                string Evidence = Util.JobRequest.GetRequestString("Evidence");
                string Violated = Util.JobRequest.GetRequestString("Violated");
                string LegalBasis = Util.JobRequest.GetRequestString("LegalBasis");
                string Penalty = Util.JobRequest.GetRequestString("Penalty");
                string Refer = Util.JobRequest.GetRequestString("Refer");
                string Deal = Util.JobRequest.GetRequestString("Deal");
                // Upper is read as text and Lower as a decimal. Both are stored on the report as
                // read, with no comparison between them.
                string Upper =  Util.JobRequest.GetRequestString("Upper");
                decimal Lower = Util.JobRequest.GetRequestDecimal("Lower");
                DateTime SaveDate = Util.JobRequest.GetRequestDateTime("SaveDate");

                Model.CaseAjdczjbgInfo model = new Model.CaseAjdczjbgInfo()
                {
                    ID              =   ID,
                    CaseID          =   CaseID,
                    Back            =   Back,
                    BasicInfo       =   BasicInfo,
                    BeginDate       =   BeginDate ,
                    EndDate         =   EndDate ,
                    BasicCase       =   BasicCase ,
                    Find            =   Find ,
                    Evidence        =   Evidence ,
                    Violated        =   Violated ,
                    LegalBasis      =   LegalBasis ,
                    Penalty         =   Penalty ,
                    Refer           =   Refer ,
                    Deal            =   Deal ,
                    Upper           =   Upper ,
                    Lower           =   Lower ,
                    SaveDate        =   SaveDate 
                };
                // ID 0 inserts and anything else updates. The returned value replaces ID and gates
                // the case writes below.
                if (ID == 0)
                {
                    ID = DAL.InvestigationReportDAL.Save(model);
                }
                else
                {
                    ID = DAL.InvestigationReportDAL.Update(model);
                }
                if (ID > 0)
                {
                    // The Grade write goes through the generic column updater on table m_case,
                    // keyed by CaseID, and runs only after the report itself was stored. A report
                    // that fails to save leaves the case grade unchanged.
                    DAL.CommonDAL.UpdateColumnByID(CaseID, "Grade", Grade , "m_case");
                    // The stage comes from the sheet menu entry for Case_Ajdczjbg, the same key
                    // used for the annex save that follows.
                    Model.SheetMenuInfo menu = DAL.SheetMenuDAL.FindOneByMethod("Case_Ajdczjbg");
                    DAL.CaseDAL.UpdateStage(CaseID, menu.Stage);
                    BLL.AnnexBLL.Save(CaseID, "Case_Ajdczjbg");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            #endregion
        }
    }
}
