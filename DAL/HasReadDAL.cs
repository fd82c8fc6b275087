/*
 * Records which case documents an administrator has seen and counts pending reminders. HasRead
 * marks existing rows as handled or inserts a handled row. FindRemindCount counts rows still at 0,
 * and the list methods return handled rows for one case or several.
 */
using System.Collections.Generic;
using System.Linq;
using Model;

namespace DAL
{
    /// <summary>
    /// 已读记录 [m_has_read]：一行是某管理员（AdminID）对某案件（CaseID）某张文书（Method）的提醒或已读，
    /// IsHandle 为 1 是已读（已处理），0 是待他查看的提醒
    /// </summary>
    public class HasReadDAL : BaseDAL<HasReadInfo>
    {
        public static List<HasReadInfo> FindPage(PagerInfo pager, out int total)
        {
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }

        /// <summary>管理员打开案件的文书页面时记为已读：有这一行就改为已处理，没有就新增一行已读</summary>
        public static bool HasRead(int caseID, int adminID, string method)
        {
            // Every matching row is marked, not just one; an insert follows only when none
            // existed.
            if (Execute("UPDATE [m_has_read] SET IsHandle=1 WHERE CaseID=@p0 AND AdminID=@p1 AND Method=@p2", caseID, adminID, method ?? "") > 0)
            {
                return true;
            }
            return Save(new HasReadInfo() { CaseID = caseID, AdminID = adminID, Method = method ?? "", IsHandle = 1 }) > 0;
        }

        /// <summary>管理员还没查看的提醒数</summary>
        public static int FindRemindCount(int adminID)
        {
            return Scalar("SELECT COUNT(*) FROM [m_has_read] WHERE AdminID=@p0 AND IsHandle=0", adminID);
        }

        /// <summary>管理员在这个案件上已读的记录</summary>
        public static List<HasReadInfo> FindListByCaseID(int adminID, int caseID)
        {
            return Query("SELECT * FROM [m_has_read] WHERE AdminID=@p0 AND CaseID=@p1 AND IsHandle=1 ORDER BY ID", adminID, caseID);
        }

        /// <summary>管理员在这些案件（逗号分隔的 ID）上已读的记录</summary>
        public static List<HasReadInfo> FindListByCaseIDs(int adminID, string caseIDs)
        {
            // Unlike CommonDAL.ToIDs, parts that are not numbers are skipped, so "3,x,5,3" gives
            // [3, 5].
            List<int> ids = (caseIDs ?? "").Split(',').Where(x => int.TryParse(x.Trim(), out _)).Select(x => int.Parse(x.Trim())).Distinct().ToList();
            if (ids.Count == 0)
            {
                return new List<HasReadInfo>();
            }
            // adminID takes @p0, so the case IDs start at @p1; two IDs give "@p1,@p2".
            return Query("SELECT * FROM [m_has_read] WHERE AdminID=@p0 AND IsHandle=1 AND CaseID IN (" + CommonDAL.InParams(ids.Count, 1) + ") ORDER BY ID", new object[] { adminID }.Concat(ids.Cast<object>()).ToArray());
        }
    }
}
