/*
 * Admin account access on top of BaseDAL. Login compares a password with the stored hash, a
 * remember-me token maps to an admin ID, and each update method writes its own fixed set of
 * columns by ID.
 */
using System.Collections.Generic;
using Model;
using Util;

namespace DAL
{
    /// <summary>
    /// 管理员 [m_admin]
    /// </summary>
    public class AdminDAL : BaseDAL<AdminInfo>
    {
        /// <summary>用户名相符、密码与存下的值相符（PasswordHash.Verify）的管理员；用户名为空时不匹配</summary>
        public static AdminInfo Login(string userName, string pwd)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return new AdminInfo();
            }
            AdminInfo admin = FindOneByUserName(userName);
            // The loaded row is returned only when Verify accepts the password, so a wrong
            // password and an unknown name give the same empty admin.
            return PasswordHash.Verify(pwd, admin.UserPwd) ? admin : new AdminInfo();
        }

        /// <summary>Token 与参数相同的管理员 ID，没有或参数为空时为 0</summary>
        public static int CheckToken(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return 0;
            }
            // If several admins share a token, LIMIT 1 returns one of their IDs. Scalar turns no
            // row into 0.
            return Scalar("SELECT ID FROM [m_admin] WHERE Token=@p0 LIMIT 1", token);
        }

        public static AdminInfo FindOneByUserName(string userName)
        {
            return QueryOne("SELECT * FROM [m_admin] WHERE UserName=@p0", userName ?? "");
        }

        /// <summary>分页；departID、roleID 为 0 时不按其筛选，total 为全部符合条件的行数</summary>
        public static List<AdminInfo> FindPage(int departID, int roleID, PagerInfo pager, out int total)
        {
            // Each filter is written as (@p=0 OR column=@p), so passing 0 turns it off without
            // changing the SQL text.
            return Page("(@p0=0 OR DepartID=@p0) AND (@p1=0 OR RoleID=@p1)", "ID", pager, out total, departID, roleID);
        }

        /// <summary>保存账号表单送来的各列（不动 ModelPower），返回 ID，失败为 0</summary>
        public static new int Edit(AdminInfo info)
        {
            // Columns missing from this list keep their stored values, unlike BaseDAL.Update,
            // which writes every stored column. Password and token are written exactly as given.
            int n = Execute("UPDATE [m_admin] SET DepartID=@p0,RoleID=@p1,UserName=@p2,UserPwd=@p3,RealName=@p4,Power=@p5,HeadImg=@p6,Sex=@p7,"
                + "OfficeRealName=@p8,OfficeMobile=@p9,OfficeAddress=@p10,Edition=@p11,Token=@p12,CreateDate=@p13 WHERE ID=@p14",
                info.DepartID, info.RoleID, info.UserName, info.UserPwd, info.RealName, info.Power, info.HeadImg, info.Sex,
                info.OfficeRealName, info.OfficeMobile, info.OfficeAddress, info.Edition, info.Token, info.CreateDate, info.ID);
            return n > 0 ? info.ID : 0;
        }

        /// <summary>修改姓名和头像，返回 ID，失败为 0</summary>
        public static int UpdateAdminInfo(AdminInfo info)
        {
            int n = Execute("UPDATE [m_admin] SET RealName=@p0,HeadImg=@p1 WHERE ID=@p2", info.RealName, info.HeadImg, info.ID);
            return n > 0 ? info.ID : 0;
        }

        /// <summary>记下管理员最近一次填写的办案联系人、电话和地址</summary>
        public static bool UpdateOffice(int id, string officeRealName, string officeMobile, string officeAddress)
        {
            // Nulls become "", so this call never sets these columns to NULL.
            return Execute("UPDATE [m_admin] SET OfficeRealName=@p0,OfficeMobile=@p1,OfficeAddress=@p2 WHERE ID=@p3",
                officeRealName ?? "", officeMobile ?? "", officeAddress ?? "", id) > 0;
        }
    }
}
