/*
 * Pages roles in [m_role] by Sort and then ID, and updates a role's name, audit level and power
 * strings.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 角色 [m_role]
    /// </summary>
    public class RoleDAL : BaseDAL<RoleInfo>
    {
        public static List<RoleInfo> FindPage(PagerInfo pager, out int total)
        {
            return Page("1=1", "Sort, ID", pager, out total);
        }

        /// <summary>修改名称、审核级别和权限（Sort 不变：保存时送来的是新行的排序值），返回 ID，失败为 0</summary>
        public static new int Edit(RoleInfo info)
        {
            // Four columns are bound in order with ID last at @p4. A zero row count returns 0.
            int n = Execute("UPDATE [m_role] SET Name=@p0,AuditNum=@p1,Power=@p2,ModelPower=@p3 WHERE ID=@p4",
                info.Name, info.AuditNum, info.Power, info.ModelPower, info.ID);
            return n > 0 ? info.ID : 0;
        }
    }
}
