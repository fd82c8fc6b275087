using System;
using DAL;
using Model;
using Util;

namespace BLL
{
    /// <summary>
    /// 后台页面的基类：没有登录的访问者先用"记住我"的 Cookie 登录，仍没有登录时转到登录页
    /// </summary>
    public class BaseAdmin : System.Web.UI.Page
    {
        public const string LoginUrl = "/Admin/Login.aspx";

        protected override void OnInit(EventArgs e)
        {
            if (BusinessHelper.MyAdmin.ID == 0 && !LoginByCookie())
            {
                Response.Redirect(LoginUrl);
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 登录时勾选记住我所写的 Cookie：admin_username、admin_userpwd（密码 AES 加密）、admin_rememberme
        /// </summary>
        private static bool LoginByCookie()
        {
            string userName = CookieHelper.GetCookie("admin_username");
            string userPwd = CookieHelper.GetCookie("admin_userpwd");
            if (CookieHelper.GetCookie("admin_rememberme") != "true" || userName == "" || userPwd == "")
            {
                return false;
            }
            string pwd = DESEncrypt.DecryptByAES(userPwd);
            if (pwd == "")
            {
                return false;
            }
            AdminInfo admin = AdminDAL.Login(userName, DESEncrypt.Encrypt(pwd));
            if (admin.ID == 0)
            {
                return false;
            }
            admin.AuditNum = RoleDAL.FindOneByID(admin.RoleID).AuditNum;
            BusinessHelper.MyAdmin = admin;
            return true;
        }
    }
}
