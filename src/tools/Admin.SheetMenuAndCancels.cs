/*
 * Serves administrator requests for approval forms, a sheet-menu tree, per-column required flags
 * and a "cause from" list. Each action reads its parameters through JobRequest, calls the matching
 * DAL class, and wraps the outcome with GetSuccess or GetFaild; SetColumnRequired instead returns
 * a plain "True"/"False" string. The four Cancel…Audit actions share one pattern. They load the
 * form and the caller's role, and only a role at AuditNum.Five or above may clear the three review
 * verdicts and send the form back to the first audit stage. The menu actions keep a two-level tree
 * through ParentID, where 0 marks a top-level entry and -1 marks entries listed after the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using Newtonsoft.Json;
using Util;
using DAL;
using Model;


namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            /// 一级审批表
            ///</summary>
            internal string CancelZybyfqspbAudit(int AdminID)
            {
                // The form comes from the request's ID, but the permission check uses the role of
                // the AdminID passed in by the caller, so the request cannot choose the role.
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                AdminInfo modelAdmin = AdminDAL.FindOneByID(AdminID);
                RoleInfo modelRole = RoleDAL.FindOneByID(modelAdmin.RoleID);
                CaseZybyfqspbInfo model = CaseZybyfqspbDAL.FindOneByID(ID);
                // Only roles at AuditNum.Five or above clear the approvals; for lower roles the
                // cancellation is refused and nothing is written.
                if (modelRole.AuditNum >= AuditNum.Five)
                {
                    // Setting AuditNum to One and blanking all three review verdicts, with their
                    // dates set to DateHelper.DefaultDate, puts the form back at its starting
                    // stage so every review level must be given again.
                    model.AuditNum = AuditNum.One;
                    model.DWLDSHYJ_IsAgree = "";
                    model.DWLDSHYJ_Date = DateHelper.DefaultDate;
                    model.FZJGSHYJ_IsAgree = "";
                    model.FZJGSHYJ_Date = DateHelper.DefaultDate;
                    model.XZJGSHYJ_IsAgree = "";
                    model.XZJGSHYJ_Date = DateHelper.DefaultDate;
                }
                else
                {
                    return GetFaild("取消失败");
                }
                // A positive return is read as success, zero or less as failure.
                ID = CaseZybyfqspbDAL.Update(model);
                // Update's return value overwrites ID and is only tested for being positive. The
                // success payload is an empty object, so the caller gets just the message.
                if (ID > 0)
                {
                    dynamic dataInfo = new System.Dynamic.ExpandoObject();
                    return GetSuccess("取消成功", dataInfo);
                }
                return GetFaild("取消失败");
            }
            /// <summary>
            /// 刑事案件拘留审批件（不提请逮捕）（公安刑侦）
            ///</summary>
            internal string CancelAjjaspbAudit(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                AdminInfo modelAdmin = AdminDAL.FindOneByID(AdminID);
                RoleInfo modelRole = RoleDAL.FindOneByID(modelAdmin.RoleID);
                CaseAjjaspbInfo model = CaseAjjaspbDAL.FindOneByID(ID);
                // Same rule as the first-level form: below AuditNum.Five the cancellation is refused.
                if (modelRole.AuditNum >= AuditNum.Five)
                {
                    // The same three verdict and date pairs are cleared as in the first-level
                    // form, so this form also restarts at AuditNum.One.
                    model.AuditNum = AuditNum.One;
                    model.DWLDSHYJ_IsAgree = "";
                    model.DWLDSHYJ_Date = DateHelper.DefaultDate;
                    model.FZJGSHYJ_IsAgree = "";
                    model.FZJGSHYJ_Date = DateHelper.DefaultDate;
                    model.XZJGSHYJ_IsAgree = "";
                    model.XZJGSHYJ_Date = DateHelper.DefaultDate;
                }
                else
                {
                    return GetFaild("取消失败");
                }
                // On a failed update the fields changed above exist only on the in-memory model
                // and are discarded.
                ID = CaseAjjaspbDAL.Update(model);
                if (ID > 0)
                {
                    dynamic dataInfo = new System.Dynamic.ExpandoObject();
                    return GetSuccess("取消成功", dataInfo);
                }
                return GetFaild("取消失败");
            }
            /// <summary>
            /// 刑事案件续拘手续办理呈请书（逮捕评议后不逮捕）（公安刑侦）
            ///</summary>
            internal string CancelXxdjbczjspbAudit(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                AdminInfo modelAdmin = AdminDAL.FindOneByID(AdminID);
                RoleInfo modelRole = RoleDAL.FindOneByID(modelAdmin.RoleID);
                CaseXxdjbczjspbInfo model = CaseXxdjbczjspbDAL.FindOneByID(ID);
                // Same rule as the first-level form: below AuditNum.Five the cancellation is refused.
                if (modelRole.AuditNum >= AuditNum.Five)
                {
                    // The reset matches the other cancellation actions field for field.
                    model.AuditNum = AuditNum.One;
                    model.DWLDSHYJ_IsAgree = "";
                    model.DWLDSHYJ_Date = DateHelper.DefaultDate;
                    model.FZJGSHYJ_IsAgree = "";
                    model.FZJGSHYJ_Date = DateHelper.DefaultDate;
                    model.XZJGSHYJ_IsAgree = "";
                    model.XZJGSHYJ_Date = DateHelper.DefaultDate;
                }
                else
                {
                    return GetFaild("取消失败");
                }
                ID = CaseXxdjbczjspbDAL.Update(model);
                if (ID > 0)
                {
                    dynamic dataInfo = new System.Dynamic.ExpandoObject();
                    return GetSuccess("取消成功", dataInfo);
                }
                return GetFaild("取消失败");
            }
            /// <summary>
            /// 刑事案件拘留检查反馈（公安刑侦用）
            ///</summary>
            internal string CancelJcfkspbAudit(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                AdminInfo modelAdmin = AdminDAL.FindOneByID(AdminID);
                RoleInfo modelRole = RoleDAL.FindOneByID(modelAdmin.RoleID);
                CaseJcfkspbInfo model = CaseJcfkspbDAL.FindOneByID(ID);
                // Same rule as the first-level form: below AuditNum.Five the cancellation is refused.
                if (modelRole.AuditNum >= AuditNum.Five)
                {
                    // The reset matches the other cancellation actions, returning the form to
                    // AuditNum.One.
                    model.AuditNum = AuditNum.One;
                    model.DWLDSHYJ_IsAgree = "";
                    model.DWLDSHYJ_Date = DateHelper.DefaultDate;
                    model.FZJGSHYJ_IsAgree = "";
                    model.FZJGSHYJ_Date = DateHelper.DefaultDate;
                    model.XZJGSHYJ_IsAgree = "";
                    model.XZJGSHYJ_Date = DateHelper.DefaultDate;
                }
                else
                {
                    return GetFaild("取消失败");
                }
                ID = CaseJcfkspbDAL.Update(model);
                if (ID > 0)
                {
                    dynamic dataInfo = new System.Dynamic.ExpandoObject();
                    return GetSuccess("取消成功", dataInfo);
                }
                return GetFaild("取消失败");
            }
            /// <summary>
            /// 办案机关表单菜单
            /// </summary>
            internal string LoadMenuTree(int AdminID)
            {
                int IsShow = JobRequest.GetRequestInt("IsShow");
                List<SheetMenuInfo> list = new List<SheetMenuInfo>();
                int Count = 0;
                // IsShow is read with GetRequestInt, so a request without it filters on 0. Every
                // later step works on this filtered list only.
                var listAll = SheetMenuDAL.FindAll().Where(x => x.IsShow == IsShow).ToList();
                var listFirst = listAll.Where(x => x.ParentID == 0).ToList();
                if(listFirst.Count > 0)
                {
                    // Each top-level entry is followed directly by its own children in the order
                    // FindAll returned them. For example, top entries A(ID 1) and B(ID 2), child
                    // C(ParentID 1) and D(ParentID -1) give [A, C, B, D]. Entries whose parent is
                    // a child, or whose parent was filtered out, are left out of the result.
                    foreach (var menu in listFirst)
                    {
                        list.Add(menu);
                        list.AddRange(listAll.Where(x => x.ParentID == menu.ID));
                    }
                    // Entries with ParentID -1 are appended once, after the whole tree, not under
                    // any top entry.
                    list.AddRange(listAll.Where(x => x.ParentID == -1));
                }
                else
                {
                    // With no top-level entries the filtered list is returned unchanged, including
                    // entries whose parents are absent.
                    list = listAll;
                }
                // Count is the length of the assembled list, so any entries dropped above are not
                // counted.
                Count = list.Count;
                dynamic dataInfo = new System.Dynamic.ExpandoObject();
                dataInfo.List = list;
                dataInfo.Count = Count;
                return GetSuccess("获取成功", dataInfo);
            }
            /// <summary>
            /// 保存办案机关表单菜单
            /// </summary>
            internal string SaveSheetMenu(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int ParentID = JobRequest.GetRequestInt("ParentID");
                string Name = JobRequest.GetRequestString("Name");
                string SubName = JobRequest.GetRequestString("SubName");
                int Sort = JobRequest.GetRequestInt("Sort");
                int Type = JobRequest.GetRequestInt("Type");
                int NoteNum = JobRequest.GetRequestInt("NoteNum");
                string Method = JobRequest.GetRequestString("Method");
                int IsShow = JobRequest.GetRequestInt("IsShow");
                int Result = 0;
                // A Sort of 0, including a missing Sort parameter, asks for an automatic position
                // taken from CommonDAL.MaxFlagSort for the same parent.
                if (Sort == 0)
                {
                    Sort = CommonDAL.MaxFlagSort("m_sheet_menu", ParentID);
                    // Entries at ParentID -1 take their position from MaxFlagSort without a parent
                    // argument, which replaces the value computed just before.
                    if (ParentID == -1)
                    {
                        Sort = CommonDAL.MaxFlagSort("m_sheet_menu");
                    }
                }
                SheetMenuInfo model = new SheetMenuInfo
                {
                    ID = ID,
                    ParentID = ParentID,
                    Name = Name,
                    SubName = SubName,
                    Sort = Sort,
                    Type = Type,
                    NoteNum = NoteNum,
                    Method = Method,
                    IsShow = IsShow
                };
                // ID 0 means a new entry and goes to Save. Any other ID edits the existing row
                // with every field from the request, so fields left out of the request are written
                // as 0 or as whatever GetRequestString returns.
                if (ID == 0)
                {
                    Result = SheetMenuDAL.Save(model);
                }
                else
                {
                    Result = SheetMenuDAL.Edit(model);
                }
                if (Result > 0)
                {
                    // The positive Result from Save or Edit is returned as the response data.
                    return GetSuccess("保存成功", Result);
                }
                return GetFaild("保存失败");
            }
            /// <summary>
            /// 删除办案机关表单菜单
            /// </summary>
            internal string DeleteMenus(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                // IDs may hold only digits, commas and whitespace. An empty or missing value still
                // matches the pattern and reaches DeleteByIDs.
                if (!Regex.IsMatch(IDs ?? "", @"^[\d,\s]*$"))
                {
                    return GetFaild("删除失败");
                }
                // The table name is passed in square brackets here, while MoveMenu and
                // SaveSheetMenu pass m_sheet_menu without them.
                bool IsSuccess = CommonDAL.DeleteByIDs(IDs, "[m_sheet_menu]");
                if (IsSuccess)
                {
                    return GetSuccess("删除成功", "");
                }
                return GetFaild("删除失败");
            }
            /// <summary>
            /// 移动办案机关表单菜单
            /// </summary>
            internal string MoveMenu(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int ParentID = JobRequest.GetRequestInt("ParentID");
                // Only ParentID changes. Sort keeps its old value, so the entry's position under
                // the new parent follows its existing Sort.
                bool IsSuccess = CommonDAL.UpdateColumnByID(ID, "ParentID", ParentID, "m_sheet_menu");
                if (IsSuccess)
                {
                    return GetSuccess("移动成功", "");
                }
                return GetFaild("移动失败");
            }
            /// <summary>
            /// 更新办案机关表单菜单文书填写状态
            /// </summary>
            internal string UpdateMenuNote(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int NoteNum = JobRequest.GetRequestInt("NoteNum");
                // Only the NoteNum column of the entry is set. The boolean from UpdateNote decides
                // between the two messages.
                bool IsSuccess = SheetMenuDAL.UpdateNote(ID, NoteNum);
                if (IsSuccess)
                {
                    return GetSuccess("操作成功", "");
                }
                return GetFaild("操作失败");
            }
            /// <summary>
            /// 文书配置
            /// </summary>
            internal string SetColumnRequired(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string Table = JobRequest.GetRequestString("Table");
                int IsRequired = JobRequest.GetRequestInt("IsRequired");
                int Source = JobRequest.GetRequestInt("Source");
                // Table must be a single run of word characters, optionally wrapped in square
                // brackets. For example, "[m_table]" and "m_table" pass, while "a.b" or "a b" are
                // rejected.
                if (!Regex.IsMatch(Table ?? "", @"^\[?\w+\]?$"))
                {
                    // Both the rejection and the normal result are returned as bool.ToString()
                    // text ("False"/"True"), not as the JSON wrapper used by the other actions.
                    return false.ToString();
                }
                bool Result = CommonDAL.UpdateColumnByID(ID, "IsRequired", IsRequired,Table);
                return Result.ToString();
            }
            /// <summary>
            /// 公共-来源
            /// </summary>
            internal string ListCauseFrom(int AdminID)
            {
                // Paging and the total row count come from the request pager. TotalCount is filled
                // by FindPage and covers all rows, not just the current page.
                PagerInfo Pager = JobRequest.GetRequestPager();
                int TotalCount = 0;
                List<CauseFromInfo> list = CauseFromDAL.FindPage(Pager, out TotalCount);
                dynamic dataInfo = new System.Dynamic.ExpandoObject();
                dataInfo.List = list;
                dataInfo.Count = TotalCount;
                return GetSuccess("获取成功", dataInfo);
            }
            /// <summary>
            /// 来源-保存
            /// </summary>
            internal string SaveCauseFrom(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string Name = JobRequest.GetRequestString("Name");
                int Result = 0;
                // Sort is taken from CommonDAL.MaxSort on both insert and edit, so saving an
                // existing entry also gives it a new Sort value.
                CauseFromInfo model = new CauseFromInfo
                {
                    ID = ID,
                    Name = Name,
                    Sort = CommonDAL.MaxSort("m_cause_from")
                };
                // As with the sheet menu, ID 0 inserts and any other ID edits. A positive result
                // is returned as the response data.
                if (ID == 0)
                {
                    Result = CauseFromDAL.Save(model);
                }
                else
                {
                    Result = CauseFromDAL.Edit(model);
                }
                if (Result > 0)
                {
                    return GetSuccess("保存成功", Result);
                }
                return GetFaild("保存失败");
            }
            /// <summary>
            /// 来源-删除
            /// </summary>
            internal string DeleteCauseFrom(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                // The same character check as DeleteMenus applies, so an empty IDs value is passed
                // on to DeleteByIDs.
                if (!Regex.IsMatch(IDs ?? "", @"^[\d,\s]*$"))
                {
                    return GetFaild("删除失败");
                }
                bool IsSuccess = CommonDAL.DeleteByIDs(IDs, "[m_cause_from]");
                if (IsSuccess)
                {
                    return GetSuccess("删除成功", "");
                }
                return GetFaild("删除失败");
            }
        }
    }
}
