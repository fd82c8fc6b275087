/*
 * Holds the current admin. The setter stores the admin in HttpContext.Items and in the Session.
 * The getter reloads the admin from the database once per request, using the ID of the Session
 * copy, and falls back to a thread-static field when there is no HttpContext. Instance turns a
 * null into a new object.
 */
using System;
using System.Web;
using DAL;
using Model;

namespace BLL
{
    /// <summary>
    /// 业务公共方法
    /// </summary>
    public static class BusinessHelper
    {
        private const string Key = "MyAdmin";

        /// <summary>没有 HttpContext 时（如测试）存放当前管理员</summary>
        [ThreadStatic]
        private static AdminInfo local;

        /// <summary>
        /// 当前登录的管理员：登录时存入 Session。每个请求按 Session 里的管理员重新读库一次，同一请求内是同一个对象，
        /// 页面对它的修改（如 DepartName）只在本请求内有效。没有登录或没有 Session 时为空对象（ID 为 0），不抛异常。
        /// </summary>
        public static AdminInfo MyAdmin
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                {
                    // Outside a web request, one lazily created empty admin is kept per thread.
                    return local ?? (local = new AdminInfo());
                }
                AdminInfo admin = context.Items[Key] as AdminInfo;
                if (admin == null)
                {
                    AdminInfo saved = context.Session == null ? null : context.Session[Key] as AdminInfo;
                    admin = new AdminInfo();
                    if (saved != null)
                    {
                        // The reload picks up changes to the admin row, while AuditNum is carried
                        // over from the Session copy. If the row is gone, the result has ID 0.
                        admin = AdminDAL.FindOneByID(saved.ID);
                        admin.AuditNum = saved.AuditNum;
                    }
                    context.Items[Key] = admin;
                }
                return admin;
            }
            set
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                {
                    local = value;
                    return;
                }
                context.Items[Key] = value;
                if (context.Session != null)
                {
                    // Assigning null or an admin with ID 0 removes the Session entry, so later
                    // requests see no login.
                    if (value == null || value.ID == 0)
                    {
                        context.Session.Remove(Key);
                    }
                    else
                    {
                        context.Session[Key] = value;
                    }
                }
            }
        }

        /// <summary>
        /// 为 null 时给一个新对象（如 FirstOrDefault 没有找到时），否则原样返回
        /// </summary>
        public static T Instance<T>(this T x) where T : new()
        {
            return x == null ? new T() : x;
        }
    }
}
