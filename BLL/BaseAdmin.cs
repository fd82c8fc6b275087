/*
 * Base page for the back office: during OnInit it requires a current admin, tries the remember-me
 * cookies first, and otherwise redirects to the login page.
 */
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
                // The one-argument Redirect ends the response, so base.OnInit is reached only once
                // an admin is known.
                Response.Redirect(LoginUrl);
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 登录时勾选记住我所写的 Cookie：admin_token（账号的 Token，不含密码）、admin_rememberme
        /// </summary>
        private static bool LoginByCookie()
        {
            string token = CookieHelper.GetCookie("admin_token");
            if (CookieHelper.GetCookie("admin_rememberme") != "true" || token == "")
            {
                return false;
            }
            AdminInfo admin = AdminDAL.FindOneByID(AdminDAL.CheckToken(token));
            if (admin.ID == 0)
            {
                return false;
            }
            // AuditNum is taken from the role because later requests copy it from this Session
            // object rather than from the admin row.
            admin.AuditNum = RoleDAL.FindOneByID(admin.RoleID).AuditNum;
            BusinessHelper.MyAdmin = admin;
            return true;
        }
    }
}
