/*
 * Admin-panel handlers on the AdminActions partial class for admin accounts, users,
 * customer-service contacts and ads. Handlers read request values through JobRequest, write
 * through the DAL or the generic CommonDAL column and delete helpers, and return the string from
 * GetSuccess or GetFaild. LoginAdmin stores the logged-in admin in BusinessHelper.MyAdmin and
 * writes cookies. ChangeAdminPassword and SwitchAdminEdition later read or update that same stored
 * admin, so they depend on an earlier login from source 0 or 1. Passwords are written only through
 * PasswordHash.Hash and checked with PasswordHash.Verify.
 */
using Model;
using DAL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Util;

namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            #region 管理员方法

            /// <summary>
            /// Creates an admin when ID is 0 and edits one otherwise. It loads the admin already
            /// using the requested username, the stored admin for this ID and config row 1.
            /// </summary>
            internal string SaveAdmin(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int DepartID = JobRequest.GetRequestInt("DepartID");
                int RoleID = JobRequest.GetRequestInt("RoleID");
                string UserName = JobRequest.GetRequestString("UserName");
                string RealName = JobRequest.GetRequestString("RealName");
                string UserPwd = JobRequest.GetRequestString("UserPwd");
                string Power = JobRequest.GetRequestString("Power");
                string Sex = JobRequest.GetRequestString("Sex");
                int Source = JobRequest.GetRequestInt("Source");
                int n = 0;
                // old is the admin already holding this username. A positive ID different from the
                // one being saved means another account owns the name, e.g. saving ID 0 under an
                // existing name fails while re-saving ID 5 under its own name passes. An empty
                // username skips the check.
                AdminInfo old = AdminDAL.FindOneByUserName(UserName);
                AdminInfo saved = AdminDAL.FindOneByID(ID);
                ConfigInfo configInfo = ConfigDAL.FindOneByID(1);
                //新增路劲用户名是否已存在
                if (old.ID != ID && old.ID > 0 && !string.IsNullOrEmpty(UserName))
                {
                    return GetFaild("用户名【" + UserName + "】已存在");
                }

                // The head image is taken from the stored admin, not the request, and kept as a
                // relative path. It resets to the default image when it is empty, just the domain,
                // or already under /img/.
                string HeadImg = saved.HeadImg.Replace(Common.Domain, "");
                if (Common.IsEmptyOrDomain(HeadImg) || HeadImg.Contains("/img/"))
                {
                    HeadImg = "/img/boy.png";
                }
                // RoleID 0 becomes 1. On edit an empty password keeps the stored hash, and any
                // other value is hashed. Office contact fields always come from config row 1,
                // Edition is set to 1, and every save issues a new Token and CreateDate.
                AdminInfo model = new AdminInfo()
                {
                    ID = ID,
                    DepartID = DepartID,
                    RoleID = RoleID == 0 ? 1 : RoleID,
                    UserName = UserName,
                    UserPwd = ID > 0 && UserPwd == "" ? saved.UserPwd : PasswordHash.Hash(UserPwd),
                    RealName = RealName,
                    Power = Power,
                    HeadImg = HeadImg,
                    Sex = Sex,
                    OfficeRealName = configInfo.Contact,
                    OfficeMobile = configInfo.Phone,
                    OfficeAddress = configInfo.Address,
                    Edition=1,
                    Token = Common.GetToken(),
                    CreateDate = DateTime.Now
                };
               
               

                // Save handles new admins and Edit existing ones; both return an int, and only a
                // positive value counts as success.
                if (ID == 0)
                {
                    n = AdminDAL.Save(model);

                }
                else
                {
                    n = AdminDAL.Edit(model);
                }

                if (n > 0)
                {
                    //清除缓存
                    System.Web.HttpRuntime.Cache.Remove("leader");
                    // The DAL's int return value is sent back as the data.
                    return GetSuccess("保存成功", n);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
            /// <summary>
            /// Checks the credentials with AdminDAL.Login, copies the role's AuditNum onto the
            /// admin, and treats a positive ID as a successful login.
            /// </summary>
            internal string LoginAdmin(int AdminID)
            {
                try
                {
                    string UserName = JobRequest.GetRequestString("UserName");
                    string UserPwd = JobRequest.GetRequestString("UserPwd");
                    bool RememberMe = JobRequest.GetRequestBool("RememberMe");
                    int Source = JobRequest.GetRequestInt("Source");

                    AdminInfo loginmodel = AdminDAL.Login(UserName, UserPwd);
                    RoleInfo roleInfo = RoleDAL.FindOneByID(loginmodel.RoleID);
                    loginmodel.AuditNum = roleInfo.AuditNum;
                    if (loginmodel.ID > 0)
                    {
                        // Sources 0 and 1 get the server-side admin and cookies; other sources
                        // receive only the admin in the response. With RememberMe the token cookie
                        // holds the login token, otherwise it is blanked. Both paths write the
                        // rememberme flag and the username, each with 43200 as the lifetime
                        // argument.
                        if (Source == 1 || Source == 0) {
                            BLL.BusinessHelper.MyAdmin = loginmodel;
                            if (RememberMe)
                            {
                                CookieHelper.WriteCookie("admin_token", loginmodel.Token, 43200);
                                CookieHelper.WriteCookie("admin_rememberme", "true", 43200);
                            }
                            else
                            {
                                CookieHelper.WriteCookie("admin_token", "", 43200);
                                CookieHelper.WriteCookie("admin_rememberme", "false", 43200);
                            }
                            CookieHelper.WriteCookie("admin_username", UserName, 43200);
                        }
                        return GetSuccess("登陆成功", loginmodel);
                    }

                    return GetFaild("用户名或密码错误");
                }
                catch (Exception ex)
                {
                    // Any exception becomes a failure response that carries its message.
                    return GetFaild(ex.Message);
                }
            }

            internal string ChangeAdminPassword(int AdminID)
            {
                int UserID = JobRequest.GetRequestInt("UserID");
                string OldPwd = JobRequest.GetRequestString("OldPwd");
                string NewPwd = JobRequest.GetRequestString("NewPwd");
                int Source = JobRequest.GetRequestInt("Source");

                AdminInfo model = new AdminInfo();
                // Sources 0 and 1 check against the admin stored at login; any other source loads
                // the admin by the requested UserID.
                if (Source == 1 || Source == 0)
                {
                    model = BLL.BusinessHelper.MyAdmin;
                }
                else
                {
                    model = AdminDAL.FindOneByID(UserID);
                }

                // The old password must verify against the stored hash before the new one is
                // hashed and written to the UserPwd column of m_admin.
                if (!PasswordHash.Verify(OldPwd, model.UserPwd))
                {
                    return GetFaild("旧密码错误");
                }

                NewPwd = PasswordHash.Hash(NewPwd);
                bool n = CommonDAL.UpdateColumnByID(model.ID, "UserPwd", NewPwd, "[m_admin]");

                if (n)
                {
                    // The stored admin is updated too, so a later change from the same source
                    // verifies against the new hash.
                    if (Source == 1 || Source == 0) {
                        BLL.BusinessHelper.MyAdmin.UserPwd = NewPwd;
                    }
                    return GetSuccess("修改成功", "");
                }
                else
                {
                    return GetFaild("修改失败");
                }
            }

            internal string DeleteAdmins(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                int Source = JobRequest.GetRequestInt("Source");
                // IDs is passed as given to DeleteByIDs for the m_admin table.
                bool n = CommonDAL.DeleteByIDs(IDs, "[m_admin]");

                if (n)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }

            internal string UpdateAdminProfile(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string RealName = JobRequest.GetRequestString("RealName");
                string HeadImg = JobRequest.GetRequestString("HeadImg");
                int Source = JobRequest.GetRequestInt("Source");

                int n = 0;

                AdminInfo model;

                    // Only ID, RealName and HeadImg are set, and UpdateAdminInfo receives this
                    // partial model; HeadImg is stored as sent.
                    model = new AdminInfo()
                    {
                        ID = ID,
                        RealName = RealName,
                        HeadImg = HeadImg
                    };

                    n = AdminDAL.UpdateAdminInfo(model);

                if (n > 0)
                {
                    return GetSuccess("保存成功", n);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            internal string SwitchAdminEdition(int AdminID)
            {
                int Edition = JobRequest.GetRequestInt("Edition");
                // Writes the caller's own Edition column, then copies the value into the stored
                // admin only when the write succeeds.
                bool n = CommonDAL.UpdateColumnByID(AdminID, "Edition", Edition, "[m_admin]");
                if (n)
                {
                    BLL.BusinessHelper.MyAdmin.Edition = Edition;
                    return GetSuccess("切换成功", "");
                }
                else
                {
                    return GetFaild("切换失败");
                }
            }

            internal string SetAdminPower(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string Power = JobRequest.GetRequestString("Power");
                int Source = JobRequest.GetRequestInt("Source");
                // Power is written as a single column on the admin with the requested ID.
                bool n = CommonDAL.UpdateColumnByID(ID, "Power", Power, "[m_admin]");

                if (n)
                {
                    return GetSuccess("设置成功", "");
                }
                else
                {
                    return GetFaild("设置失败");
                }
            }


            internal string SetAdminModelPower(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string ModelPower = JobRequest.GetRequestString("ModelPower");

                // ModelPower is stored the same way, as one column on the requested admin.
                bool n = CommonDAL.UpdateColumnByID(ID, "ModelPower", ModelPower, "[m_admin]");

                if (n)
                {
                    return GetSuccess("设置成功", "");
                }
                else
                {
                    return GetFaild("设置失败");
                }
            }
            #endregion

            #region 用户管理


            internal string ListUsers(int AdminID)
            {
                int DepartID = JobRequest.GetRequestInt("DepartID");
                int RoleID = JobRequest.GetRequestInt("RoleID");
                PagerInfo pager = JobRequest.GetRequestPager();
                int totalCount = 0;
                // Pages users by department and role; totalCount is filled through ref.
                List<UserInfo> list = UserDAL.FindPage(DepartID, RoleID, pager, ref totalCount);

                // All departments and roles are loaded once and joined in memory. An unmatched ID
                // passes null into BusinessHelper.Instance before Name is read.
                List<DepartInfo> departInfos = DepartDAL.FindAll();
                List<RoleInfo> roleInfos = RoleDAL.FindAll();

                foreach (var item in list)
                {
                    item.DepartName = BLL.BusinessHelper.Instance(departInfos.FirstOrDefault(x => x.ID == item.DepartID)).Name;
                    item.RoleName = BLL.BusinessHelper.Instance(roleInfos.FirstOrDefault(x => x.ID == item.RoleID)).Name;
                }

                dynamic result = new ExpandoObject();
                result.List = list;
                result.Count = totalCount;
                return GetSuccess("获取成功", result);

            }





            internal string SaveUser(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int DepartID = JobRequest.GetRequestInt("DepartID");
                int RoleID = JobRequest.GetRequestInt("RoleID");
                string LawNum = JobRequest.GetRequestString("LawNum");
                string LawImg = JobRequest.GetRequestString("LawImg");
                string RealName = JobRequest.GetRequestString("RealName");
                string Sex = JobRequest.GetRequestString("Sex");

                // old is loaded only to supply the head image.
                UserInfo old = UserDAL.FindOneByID(ID);

                // The head image comes from the stored user, not the request, and follows the same
                // default rule as SaveAdmin. LawImg from the request is stripped of the domain so
                // only a relative path is stored.
                string HeadImg = old.HeadImg.Replace(Common.Domain, "");
                LawImg = LawImg.Replace(Common.Domain, "");
                if (Common.IsEmptyOrDomain(HeadImg) || HeadImg.Contains("/img/"))
                {
                    HeadImg = "/img/boy.png";
                }

                int n = 0;
                // RoleID 0 becomes 1, IsShow is always 1, and Token and CreateDate are set again
                // on every save.
                UserInfo model = new UserInfo()
                {
                    ID = ID,
                    DepartID = DepartID,
                    RoleID = RoleID == 0 ? 1 : RoleID,
                    RealName = RealName,
                    LawNum = LawNum,
                    LawImg = LawImg,
                    Sex = Sex,
                    HeadImg = HeadImg,
                    Token = Common.GetToken(),
                    IsShow = 1,
                    CreateDate = DateTime.Now
                };
                // ID 0 inserts through Save and any other ID updates through Edit; a positive
                // return means success.
                if (ID == 0)
                {

                    n = UserDAL.Save(model);

                }
                else
                {
                    n = UserDAL.Edit(model);
                }



                if (n > 0)
                {
                    return GetSuccess("保存成功", n);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            internal string DeleteUsers(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                int Source = JobRequest.GetRequestInt("Source");



                bool n = CommonDAL.DeleteByIDs(IDs, "[m_user]");

                if (n)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }

            internal string ExportUsersToExcel(int AdminID)
            {
                // Builds a four-column table with Chinese headers for name, mobile, sex and
                // registration time.
                DataTable dt = new DataTable();

                //数据列标头
                dt.Columns.Add("姓名");
                dt.Columns.Add("手机号");
                dt.Columns.Add("性别");
                dt.Columns.Add("注册时间");


                // Every user gets one row, whatever their IsShow value.
                List<UserInfo> list = UserDAL.FindAll();
                foreach (var item in list)
                {
                    DataRow dr = dt.NewRow();
                    dr["姓名"] = item.RealName;
                    dr["手机号"] = item.Mobile;
                    dr["性别"] = item.Sex;
                    dr["注册时间"] = item.CreateDate;
                    dt.Rows.Add(dr);
                }

                // ExcelHelper receives the table and a file name ending in today's date; the
                // response itself carries no data.
                ExcelHelper.DataTableToExcel(dt, "用户列表-" + DateTime.Now.ToString("yyyy-MM-dd"));
                return GetSuccess("导出成功", "");
            }
            internal string UpdateUserRole( int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int Role = JobRequest.GetRequestInt("Role");
                // The fixed values 1 and 0M are passed to Update_UserRole along with the new role.
                bool n = UserDAL.Update_UserRole(ID, Role,1,0M);
                if (n)
                {
                    return GetSuccess("修改成功", "");
                }
                else
                {
                    return GetFaild("修改失败");
                }
            }
            #endregion

            #region 客服服务管理
            internal string ListServices(int AdminID)
            {
                int totalCount = 0;
                // Pages customer-service contacts with -1 as the first filter; totalCount is
                // filled through ref.
                List<ServiceInfo> list = ServiceDAL.FindPage(-1,JobRequest.GetRequestPager(), ref totalCount);
                dynamic result = new ExpandoObject();
                result.List = list;
                result.Count = totalCount;
                return GetSuccess("获取成功", result);
            }
            internal string SaveService(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string Name = JobRequest.GetRequestString("Name");
                string Mobile = JobRequest.GetRequestString("Mobile");
                int Sort = JobRequest.GetRequestInt("Sort");
                int Source = JobRequest.GetRequestInt("Source");

                int n = 0;

               ServiceInfo model = new ServiceInfo()
                {
                    ID = ID,
                    Mobile = Mobile,
                    Name = Name,
                    Sort = Sort
                };

                // ID 0 inserts and any other ID updates; the DAL's int return value is sent back
                // as the data.
                if (ID == 0)
                {
                    n = ServiceDAL.Save(model);

                }
                else
                {
                    n = ServiceDAL.Update(model);
                }

                if (n > 0)
                {
                    return GetSuccess("保存成功", n);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            internal string DeleteServices(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                int Source = JobRequest.GetRequestInt("Source");

                // Deletes the given IDs from the m_kf table.
                bool n = CommonDAL.DeleteByIDs(IDs, "[m_kf]");

                if (n)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }

            #endregion

            #region 广告服务管理
            internal string ListAds(int AdminID)
            {
                int Position = JobRequest.GetRequestInt("Position");
                int totalCount = 0;
                // Pages ads by the request's Position, with -1 as the third filter.
                List<AdInfo> list = AdDAL.FindPage( JobRequest.GetRequestPager(), Position, -1, ref totalCount);
                dynamic result = new ExpandoObject();
                result.List = list;
                result.Count = totalCount;
                return GetSuccess("获取成功", result);
            }
            internal string SaveAd(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int SID = JobRequest.GetRequestInt("SID");
                string Name = JobRequest.GetRequestString("Name");
                // The ad image loses the Common.Domain prefix so only a relative path is stored.
                string Img = JobRequest.GetRequestString("Img").Replace(Common.Domain, "");
                string Link = JobRequest.GetRequestString("Link");
                int Position = JobRequest.GetRequestInt("Position");
                int Type = JobRequest.GetRequestInt("Type");
                int Sort = JobRequest.GetRequestInt("Sort");
                DateTime BeginDate = JobRequest.GetRequestDateTime("BeginDate");
                DateTime EndDate = JobRequest.GetRequestDateTime("EndDate");
                int Source = JobRequest.GetRequestInt("Source");
                Img = Img.Replace(Common.Domain, "");
                int n = 0;

                // CreateDate is set to the current time on both insert and update.
                AdInfo model = new AdInfo()
                {
                    ID = ID,
                     SID = SID,
                    Name = Name,
                    Img = Img,
                    Link = Link,
                    Position = Position,
                    Type = Type,
                    Sort = Sort,
                    BeginDate = BeginDate,
                    EndDate = EndDate,
                    CreateDate = DateTime.Now
                };

                // ID 0 inserts and any other ID updates; a positive return value means success.
                if (ID == 0)
                {
                    n = AdDAL.Save(model);

                }
                else
                {
                    n = AdDAL.Update(model);
                }

                if (n > 0)
                {
                    return GetSuccess("保存成功", n);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            internal string DeleteAds(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                int Source = JobRequest.GetRequestInt("Source");

                // Deletes the given IDs from the m_ad table.
                bool n = CommonDAL.DeleteByIDs(IDs, "[m_ad]");

                if (n)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }

            #endregion
        }
    }
}
