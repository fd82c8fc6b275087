/*
 * Admin actions for menus, buttons, app upgrade records and departments, each of which reads its
 * parameters from the current request through JobRequest, calls a DAL class and returns a string
 * built by GetSuccess or GetFaild. UpdateIsShow instead returns the bare result as text. The
 * delete actions take a comma-separated ID list, check it against a digits-and-commas pattern,
 * then pass it with a fixed table name to CommonDAL.DeleteByIDs. Successful button saves and
 * deletes reload the shared BtnsDAL.List. The AdminID argument affects the result only in
 * GetDepartPage.
 */
using Model;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Dynamic;
using Util;
using BLL;
using DAL;

namespace UI.Tools
{
    /// <summary>
    /// 后台管理接口
    /// </summary>
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            /// 获取菜单
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string GetMenuTree(int AdminID)
            {
                var Source = JobRequest.GetRequestInt("Source");
                var count = 0;
                // All menus are loaded once, and both levels are picked from this one list in
                // memory rather than by further queries.
                var allmenus = MenuDAL.FindAll();
                var topmenus = allmenus.Where(x => x.ParentID == 0).ToList();
                var menus = new List<MenuInfo>();
                // Flattens the menus into two levels: each top-level menu is followed by its
                // direct children. A menu whose parent is not top-level is left out. For example,
                // with A (ID 1, parent 0), B (ID 2, parent 0), C (parent 1), D (parent 2) and E
                // (parent 3), the result is [A, C, B, D] and E is dropped.
                foreach (var menu in topmenus)
                {
                    menus.Add(menu);
                    menus.AddRange(allmenus.Where(x => x.ParentID == menu.ID));
                }
                // Count is the length of the flattened list, so it includes children and excludes
                // the dropped deeper menus.
                count = menus.Count;
                dynamic data = new ExpandoObject();
                data.List = menus;
                data.Count = count;
                return GetSuccess("获取成功", data);
            }
            /// <summary>
            /// 保存菜单
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SaveMenu(int AdminID)
            {
                var ID = JobRequest.GetRequestInt("ID");
                var ParentID = JobRequest.GetRequestInt("ParentID");
                var Name = JobRequest.GetRequestString("Name");
                var Path = JobRequest.GetRequestString("Path");
                var Btns = JobRequest.GetRequestString("Btns");
                var Sort = JobRequest.GetRequestInt("Sort");
                var BgColor = JobRequest.GetRequestString("BgColor");
                var Icon = JobRequest.GetRequestString("Icon");
                var IsShow = JobRequest.GetRequestInt("IsShow");
                var Source = JobRequest.GetRequestInt("Source");
                var pmenu = MenuDAL.FindOneOfPath(Path);
                var count = 0;
                var menu = new MenuInfo()
                {
                    ID = ID,
                    ParentID = ParentID,
                    Name = Name,
                    Path = Path,
                    Btns = Btns,
                    Icon = Icon,
                    Sort = Sort,
                    BgColor = BgColor,
                    IsShow = IsShow
                };
                // An ID of 0 is treated as a new menu and inserted; any other ID edits the
                // existing row.
                if(ID == 0)
                {
                    count = MenuDAL.Save(menu);
                }
                else
                {
                    count = MenuDAL.Edit(menu);
                }
                // Save and Edit report a count, and anything above zero counts as success; that
                // count is returned as the data.
                if(count > 0)
                {
                    return GetSuccess("保存成功", count);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
            /// <summary>
            /// 删除菜单
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string DeleteMenu(int AdminID)
            {
                var IDs = JobRequest.GetRequestString("IDs");
                var Source = JobRequest.GetRequestInt("Source");
                // Only digits and commas pass, so no other text reaches the SQL delete. A null is
                // tested as an empty string, which also passes.
                if (!Regex.IsMatch(IDs ?? "", @"^[\d,]*$"))
                {
                    return GetFaild("删除失败");
                }
                // Adds up the children of every listed ID. For "3,7" where menu 7 has two
                // children, count is 2 and nothing is deleted.
                var count = IDs.Split(',').Sum(id => MenuDAL.FindByParentID(DataConvert.ToInt(id)).Count);
                // The child check must come before the delete. Otherwise a parent could be removed
                // while its children stay, and GetMenuTree would no longer show them.
                if(count > 0)
                {
                    return GetFaild("该菜单下还有子菜单，禁止删除");
                }
                var flag = CommonDAL.DeleteByIDs(IDs, "[m_menu]");
                if (flag)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }
            /// <summary>
            /// 显示或隐藏
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string UpdateIsShow(int AdminID)
            {
                var ID = JobRequest.GetRequestInt("ID");
                var Table = JobRequest.GetRequestString("Table");
                var IsShow = JobRequest.GetRequestInt("IsShow");
                var Source = JobRequest.GetRequestInt("Source");
                // The table name is limited to one word, optionally wrapped in square brackets,
                // such as "m_menu" or "[m_menu]". Anything else returns "0".
                if (!Regex.IsMatch(Table ?? "", @"^\[?\w+\]?$"))
                {
                    return "0";
                }
                // The column is fixed to IsShow, while the table comes from the caller. The one
                // action therefore sets visibility on any table that passes the check above.
                var updated = CommonDAL.UpdateColumnByID(ID, "IsShow", IsShow, Table);
                // The caller gets whether the row was updated, "True" or "False", as text rather
                // than a success or failure envelope.
                return updated + "";
            }
            /// <summary>
            /// 获取按钮
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string GetBtnsList(int AdminID)
            {
                var Source = JobRequest.GetRequestInt("Source");
                var count = 0;
                var list = BtnsDAL.FindAll();
                // Count is simply the length of the full button list; no paging is applied.
                count = list.Count;
                dynamic data = new ExpandoObject();
                data.List = list;
                data.Count = count;
                return GetSuccess("获取成功", data);
            }
            /// <summary>
            /// 保存按钮
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SaveBtns(int AdminID)
            {
                var ID = JobRequest.GetRequestInt("ID");
                // These keys are read in lowercase, unlike the capitalised keys the other save
                // actions use, so clients must send them as spelled here.
                var Name = JobRequest.GetRequestString("name");
                var Method = JobRequest.GetRequestString("method");
                var Sort = JobRequest.GetRequestInt("sort");
                var Color = JobRequest.GetRequestString("color");
                var Source = JobRequest.GetRequestInt("Source");
                var count = 0;
                var info = new BtnsInfo()
                {
                    ID = ID,
                    Name = Name,
                    Method = Method,
                    Sort = Sort,
                    Color = Color
                };
                // As with menus, ID 0 inserts a new button and any other ID updates it.
                if(ID == 0)
                {
                    count = BtnsDAL.Save(info);
                }
                else
                {
                    count = BtnsDAL.Update(info);
                }
                if(count > 0)
                {
                    // The shared BtnsDAL.List is reloaded only after a successful write, so
                    // readers of it see the change.
                    BtnsDAL.List = BtnsDAL.FindAll();
                    return GetSuccess("保存成功", count);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
            /// <summary>
            /// 删除按钮
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string DeleteBtns(int AdminID)
            {
                var IDs = JobRequest.GetRequestString("IDs");
                var Source = JobRequest.GetRequestInt("Source");
                // Same digits-and-commas check as DeleteMenu, but buttons have no child check.
                if (!Regex.IsMatch(IDs ?? "", @"^[\d,]*$"))
                {
                    return GetFaild("删除失败");
                }
                var flag = CommonDAL.DeleteByIDs(IDs, "[m_btns]");
                if (flag)
                {
                    // The shared list is refreshed after a delete as well, so removed buttons drop
                    // out of it.
                    BtnsDAL.List = BtnsDAL.FindAll();
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }
            /// <summary>
            /// 获取更新
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string GetUpgradePage(int AdminID)
            {
                // The page position and size come from the request, and FindPage fills count
                // through ref. Count is therefore whatever FindPage reports, not the length of
                // List.
                var page = JobRequest.GetRequestPager();
                var count = 0;
                var list = UpgradeDAL.FindPage(page, ref count);
                dynamic data = new ExpandoObject();
                data.List = list;
                data.Count = count;
                return GetSuccess("获取成功", data);
            }
            /// <summary>
            /// 保存更新
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SaveUpgrade(int AdminID)
            {
                var ID = JobRequest.GetRequestInt("ID");
                var AppName = JobRequest.GetRequestString("AppName");
                var VersionName = JobRequest.GetRequestString("VersionName");
                var VersionCode = JobRequest.GetRequestInt("VersionCode");
                var WgtCode = JobRequest.GetRequestInt("WgtCode");
                var AppSize = JobRequest.GetRequestString("AppSize");
                var AppUrl = JobRequest.GetRequestString("AppUrl");
                var WgtUrl = JobRequest.GetRequestString("WgtUrl");
                var Context = JobRequest.GetRequestString("Context");
                var count = 0;
                var info = new UpgradeInfo()
                {
                    ID = ID,
                    AppName = AppName,
                    VersionName = VersionName,
                    VersionCode = VersionCode,
                    WgtCode = WgtCode,
                    AppSize = AppSize,
                    AppUrl = AppUrl,
                    WgtUrl = WgtUrl,
                    Context = Context
                };
                // Unlike the other save actions, this one does not branch on ID: every request
                // goes to Edit.
                count = UpgradeDAL.Edit(info);
                if(count > 0)
                {
                    dynamic data = new ExpandoObject();
                    // On success the saved values are sent back as Info, built from the request
                    // rather than read again from the database.
                    data.Info = info;
                    return GetSuccess("保存成功", data);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
            /// <summary>
            /// 删除更新
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string DeleteUpgrade(int AdminID)
            {
                var IDs = JobRequest.GetRequestString("IDs");
                var Source = JobRequest.GetRequestInt("Source");
                // Same ID list check as the other delete actions before the rows in m_upgrade are
                // removed.
                if (!Regex.IsMatch(IDs ?? "", @"^[\d,]*$"))
                {
                    return GetFaild("删除失败");
                }
                var flag = CommonDAL.DeleteByIDs(IDs, "[m_upgrade]");
                if (flag)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }
            /// <summary>
            /// 获取部门
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string GetDepartPage(int AdminID)
            {
                var page = JobRequest.GetRequestPager();
                var count = 0;
                var list = DepartDAL.FindPage(page, ref count);
                // Every admin other than ID 1 has departments 1 and 2 taken out of the returned
                // page.
                if(AdminID != 1)
                {
                    // FirstOrDefault yields null when the department is not on this page, and
                    // List.Remove then just returns false. Only rows on the current page can be
                    // removed.
                    list.Remove(list.FirstOrDefault(x => x.ID == 1));
                    list.Remove(list.FirstOrDefault(x => x.ID == 2));
                }
                // Count is not reduced after the removals. A page of ten rows containing
                // departments 1 and 2 returns eight rows for admin 5, with Count still as reported
                // by FindPage.
                dynamic data = new ExpandoObject();
                data.List = list;
                data.Count = count;
                return GetSuccess("获取成功", data);
            }
            /// <summary>
            /// 保存部门
            /// </summary>
            /// <param name="AdminID"></param>
            /// <returns></returns>
            internal string SaveDepart(int AdminID)
            {
                var ID = JobRequest.GetRequestInt("ID");
                var Num = JobRequest.GetRequestString("Num");
                var Name = JobRequest.GetRequestString("Name");
                var DocNum = JobRequest.GetRequestString("DocNum");
                var Sort = JobRequest.GetRequestInt("Sort");
                var Power = JobRequest.GetRequestString("Power");
                var count = 0;
                // Only ID, Num, Name, DocNum and Sort are copied onto the record that is saved.
                var info = new DepartInfo()
                {
                    ID = ID,
                    Num = Num,
                    Name = Name,
                    DocNum = DocNum,
                    Sort = Sort
                };
                // ID 0 inserts a new department; any other ID edits the existing one.
                if(ID == 0)
                {
                    count = DepartDAL.Save(info);
                }
                else
                {
                    count = DepartDAL.Edit(info);
                }
                // A count above zero is success and is returned as the data; otherwise a failure
                // message is sent.
                if(count > 0)
                {
                    return GetSuccess("保存成功", count);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
        }
    }
}
