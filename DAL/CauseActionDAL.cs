/*
 * Reads and updates cause-of-action rows in m_cause_action. Paging and ID lists are ordered by
 * Sort, then ID. The custom Edit replaces the inherited one so that an update leaves Sort
 * untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Model;

namespace DAL
{
    /// <summary>
    /// 案由 [m_cause_action]
    /// </summary>
    public class CauseActionDAL : BaseDAL<CauseActionInfo>
    {
        /// <summary>分页；causeTypeID 为 0 或负数时不按类型筛选</summary>
        public static List<CauseActionInfo> FindPage(int causeTypeID, PagerInfo pager, out int total)
        {
            // The same parameter serves both tests. With causeTypeID 0 the first test is true and
            // every row matches; with 5, only rows of type 5 match.
            return Page("(@p0<=0 OR CauseTypeID=@p0)", "Sort, ID", pager, out total, causeTypeID);
        }

        public static CauseActionInfo FindOneByName(string name)
        {
            // A null name is searched as an empty string.
            return QueryOne("SELECT * FROM [m_cause_action] WHERE Name=@p0", name ?? "");
        }

        /// <summary>最大的编号 Num，没有记录时为 0</summary>
        public static int FindMaxNum()
        {
            // IFNULL turns the NULL that MAX gives on an empty table into 0.
            return Scalar("SELECT IFNULL(MAX(Num),0) FROM [m_cause_action]");
        }

        /// <summary>逗号分隔的 ID 对应的案由（可为空串，可有重复）</summary>
        public static List<CauseActionInfo> FindListByIDs(string ids)
        {
            List<int> list = CommonDAL.ToIDs(ids);
            if (list == null || list.Count == 0)
            {
                return new List<CauseActionInfo>();
            }
            // A duplicated ID such as "3,3" still matches row 3 only once, and rows follow Sort
            // order rather than input order.
            return Query("SELECT * FROM [m_cause_action] WHERE ID IN (" + CommonDAL.InParams(list.Count) + ") ORDER BY Sort, ID", list.Cast<object>().ToArray());
        }

        /// <summary>修改案由（Sort 不变：保存时送来的是新行的排序值），返回 ID，失败为 0</summary>
        public static new int Edit(CauseActionInfo info)
        {
            // Placeholders @p0 to @p12 follow the argument list, with ID last. Adding a column
            // means renumbering the placeholders and the arguments together.
            int n = Execute("UPDATE [m_cause_action] SET RangeID=@p0,CauseTypeID=@p1,Num=@p2,Name=@p3,WhichOne=@p4,Regular=@p5,Violated=@p6,LegalBasis=@p7,"
                + "Light=@p8,Commonly=@p9,Serious=@p10,Effect=@p11 WHERE ID=@p12",
                info.RangeID, info.CauseTypeID, info.Num, info.Name, info.WhichOne, info.Regular, info.Violated, info.LegalBasis,
                info.Light, info.Commonly, info.Serious, info.Effect, info.ID);
            // If info.ID is 7 and the row exists, the method returns 7. If no row has that ID,
            // nothing is updated and it returns 0.
            return n > 0 ? info.ID : 0;
        }
    }
}
