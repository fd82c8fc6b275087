/*
 * Keeps app version rows in [m_upgrade]. Edit inserts or updates depending on ID, and FindLastOne
 * returns the row with the highest ID.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// App 版本 [m_upgrade]
    /// </summary>
    public class UpgradeDAL : BaseDAL<UpgradeInfo>
    {
        public static List<UpgradeInfo> FindPage(PagerInfo pager, ref int total)
        {
            return Page("1=1", "ID", pager, out total);
        }

        /// <summary>唯一的写入口：ID 为 0 时新增（并把新 ID 写回 info），否则修改；返回 ID，失败为 0</summary>
        public static new int Edit(UpgradeInfo info)
        {
            if (info.ID == 0)
            {
                info.ID = Save(info);
                return info.ID;
            }
            // This is the inherited BaseDAL update, since the class declares no Update of its own.
            return Update(info);
        }

        /// <summary>最新的一条版本记录</summary>
        public static UpgradeInfo FindLastOne()
        {
            return QueryOne("SELECT * FROM [m_upgrade] ORDER BY ID DESC LIMIT 1");
        }
    }
}
