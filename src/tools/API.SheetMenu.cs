/*
 * Builds the sidebar menu for one case, whose ID comes from the request, as seen by the given
 * admin. Each shown menu item is marked with a success or error icon from its saved record, and
 * may be flagged as a reminder when that record waits at the admin role's audit step. Only items
 * up to the position of the case's current step are returned, together with the reminder count.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Util;
using DAL;
using BLL;
using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing;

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
            /// 获取公检单sidebar的内容
            /// </summary>
            internal string BuildMenuResult(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int reminds = 0;
                #region 说话操作
                AdminInfo admin = AdminDAL.FindOneByID(AdminID);
                RoleInfo role = RoleDAL.FindOneByID(admin.RoleID);
                var caseinfo = CaseBLL.FindOneByID(ID);
                List<SheetMenuInfo> menulist = SheetMenuDAL.FindAllOfShow();
                // The current step is the menu item whose NoteNum is one past the case's NoteNum.
                SheetMenuInfo menu = menulist.FirstOrDefault(x => x.NoteNum == caseinfo.NoteNum + 1).Instance<SheetMenuInfo>();//当前菜单
                SheetMenuInfo laysheet = menulist.FirstOrDefault(x => x.ID == menu.ParentID).Instance<SheetMenuInfo>();//一级菜单
                // Combines the parent and child positions into one cutoff. For example, parent
                // Sort 3 and child Sort 2 give 302.
                int RoleNum = laysheet.Sort * 100 + menu.Sort;//大于这个数不显示操作(侧边栏默认成功与未说话提示)
                if (RoleNum == 0)
                {
                    // A zero cutoff is replaced by a large number, so every item passes the filter
                    // below.
                    RoleNum = 1000000;
                }
                List<SheetMenuInfo> list = new List<SheetMenuInfo>();
                List<AnnexInfo> annexlist = AnnexDAL.FindListByCaseID(ID);
                foreach (var item in menulist)
                {
                    if (item.Type == 2)
                    {
                        // Type 2 items read their status from a per-method record for this case;
                        // other items look in the case's annex list instead.
                        dynamic backEntity = CommonDAL.FindBack(item.Method, ID);
                        if (backEntity.ID != "")//如果此不为空则为已说话项 
                        {
                            if (backEntity.Back == "")
                            {
                                item.Icon = "/static/success.png";
                            }
                            else
                            {
                                item.Icon = "/static/error.png";
                            }
                        }
                        // Only a record whose AuditNum is above -1 can raise a reminder.
                        if (backEntity.AuditNum > -1)
                        {
                            var AuditNumOne = backEntity.AuditNum == role.AuditNum && role.AuditNum > 0;
                            // Besides a match on a nonzero role step, a closed Case_Ajjaspb record
                            // counts for roles at step Five or higher when the case State is 2.
                            if (AuditNumOne || (item.Method == "Case_Ajjaspb" && backEntity.AuditNum == CaseAjjaspbDAL.Closed && role.AuditNum >= AuditNum.Five && caseinfo.State == 2))
                            {
                                item.IsRemind = 1;
                                reminds++;
                            }
                        }
                        item.IsExamine = backEntity.IsExamine;
                    }
                    else
                    {
                        var annex = annexlist.FirstOrDefault(x => x.Method == item.Method).Instance<AnnexInfo>();//当前操作是否操作过
                        if (annex.ID != 0)//如果操作过
                        {
                            if (annex.Back == "")//如果Back为空则为已操作项
                            {
                                item.Icon = "/static/success.png";
                            }
                            else
                            {
                                item.Icon = "/static/error.png";
                            }
                        }
                    }
                    // Icons and reminders are set on every item before this filter, so the
                    // reminder count can include items that are not returned.
                    if (item.Sort <= RoleNum)//将权限小于设置项的列出
                    {
                        list.Add(item);
                    }
                }
                // The response carries the filtered list as List and the reminder count as Count.
                dynamic obj = new ExpandoObject();
                obj.List = list;
                obj.Count = reminds;
                return API.GetSuccess("获取成功", obj);
                #endregion
            }
        }
    }
}
