/*
 * Reads and updates staff in [m_user]. It offers paging with optional department and role filters,
 * lookups by name, law number or mobile, and lists for one or several departments. It also lists
 * the staff whose role has AuditNum.Five. The several-department list treats "0" as every
 * department, the same convention ParkDAL.FindPage applies to DepartIDs.
 */
using System.Collections.Generic;
using System.Linq;
using Model;

namespace DAL
{
    /// <summary>
    /// 执法人员 [m_user]
    /// </summary>
    public class UserDAL : BaseDAL<UserInfo>
    {
        /// <summary>分页；departID、roleID 为 0 时不按其筛选</summary>
        public static List<UserInfo> FindPage(int departID, int roleID, PagerInfo pager, ref int total)
        {
            // Zero turns off a filter inside the SQL. For example, (0, 3) lists role 3 across
            // every department.
            return Page("(@p0=0 OR DepartID=@p0) AND (@p1=0 OR RoleID=@p1)", "ID", pager, out total, departID, roleID);
        }

        public static UserInfo FindOneByRealName(string realName)
        {
            return QueryOne("SELECT * FROM [m_user] WHERE RealName=@p0", realName ?? "");
        }

        /// <summary>执法证号对应的人员；证号为空时为空对象</summary>
        public static UserInfo FindOneByLawNum(string lawNum)
        {
            // An empty law number returns a blank UserInfo with ID 0 and strings set to "" instead
            // of running a query, so it never matches rows whose LawNum is empty.
            if (string.IsNullOrEmpty(lawNum))
            {
                return new UserInfo();
            }
            return QueryOne("SELECT * FROM [m_user] WHERE LawNum=@p0", lawNum);
        }

        /// <summary>保存人员表单送来的各列（不动 Mobile 等其他列），返回 ID，失败为 0</summary>
        public static new int Edit(UserInfo info)
        {
            // Eleven values are bound in order with ID last at @p10. Mobile and any other columns
            // not named here keep their stored values.
            int n = Execute("UPDATE [m_user] SET DepartID=@p0,RoleID=@p1,RealName=@p2,LawNum=@p3,LawImg=@p4,Sex=@p5,HeadImg=@p6,Token=@p7,IsShow=@p8,CreateDate=@p9 WHERE ID=@p10",
                info.DepartID, info.RoleID, info.RealName, info.LawNum, info.LawImg, info.Sex, info.HeadImg, info.Token, info.IsShow, info.CreateDate, info.ID);
            return n > 0 ? info.ID : 0;
        }

        /// <summary>修改人员的角色</summary>
        public static bool Update_UserRole(int id, int roleID, int type, decimal money)
        {
            return Execute("UPDATE [m_user] SET RoleID=@p0 WHERE ID=@p1", roleID, id) > 0;
        }

        /// <summary>该手机号是否已有人员使用</summary>
        public static bool CheckMobile(string mobile)
        {
            // A null or empty mobile counts as unused without a query.
            if (string.IsNullOrEmpty(mobile))
            {
                return false;
            }
            return Scalar("SELECT COUNT(*) FROM [m_user] WHERE Mobile=@p0", mobile) > 0;
        }

        public static List<UserInfo> FindListByDepartID(int departID)
        {
            return Query("SELECT * FROM [m_user] WHERE DepartID=@p0 ORDER BY ID", departID);
        }

        /// <summary>逗号分隔的部门 ID 范围内的人员；"0" 为全部部门</summary>
        public static List<UserInfo> FindListByDepartIDs(string departIDs)
        {
            // Surrounding spaces are trimmed first, so " 0 " also selects every department.
            if ((departIDs ?? "").Trim() == "0")
            {
                return FindAll();
            }
            List<int> ids = CommonDAL.ToIDs(departIDs);
            // A null or empty ID list returns an empty list before any query is run, rather than
            // producing an IN () clause with nothing in it.
            if (ids == null || ids.Count == 0)
            {
                return new List<UserInfo>();
            }
            // The IDs are passed as boxed objects in list order, one for each placeholder
            // CommonDAL.InParams makes for ids.Count.
            return Query("SELECT * FROM [m_user] WHERE DepartID IN (" + CommonDAL.InParams(ids.Count) + ") ORDER BY ID", ids.Cast<object>().ToArray());
        }

        /// <summary>法制审核人员（角色审核级别为 AuditNum.Five），按 ID 排序，供轮流指派</summary>
        public static List<UserInfo> FindListByAudit()
        {
            // The inner join drops users whose RoleID has no matching role row.
            return Query("SELECT u.* FROM [m_user] u INNER JOIN [m_role] r ON u.RoleID=r.ID WHERE r.AuditNum=@p0 ORDER BY u.ID", Util.AuditNum.Five);
        }
    }
}
