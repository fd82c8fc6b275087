/*
 * Queries and updates cause actions for the simple procedure. Two update paths write different
 * column sets of a row. Edit writes the back-office fields but leaves Sort alone, while Update
 * writes only number, name, clause and sort. Both return the row's ID when it was updated,
 * otherwise 0.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 简易程序案由 [m_easy_cause_action]
    /// </summary>
    public class EasyCauseActionDAL : BaseDAL<EasyCauseActionInfo>
    {
        /// <summary>分页；causeTypeID 为 0 或负数（-1）时不按类型筛选</summary>
        public static List<EasyCauseActionInfo> FindPage(int causeTypeID, PagerInfo pager, out int total)
        {
            // The single argument is referenced twice as @p0, so the condition is true for every
            // row when it is 0 or less.
            return Page("(@p0<=0 OR CauseTypeID=@p0)", "Sort, ID", pager, out total, causeTypeID);
        }

        public static EasyCauseActionInfo FindOneByName(string name)
        {
            // Null is matched as an empty name.
            return QueryOne("SELECT * FROM [m_easy_cause_action] WHERE Name=@p0", name ?? "");
        }

        /// <summary>最大的编号 Num，没有记录时为 0</summary>
        public static int FindMaxNum()
        {
            return Scalar("SELECT IFNULL(MAX(Num),0) FROM [m_easy_cause_action]");
        }

        /// <summary>后台修改案由（Sort 不变：保存时送来的是新行的排序值），返回 ID，失败为 0</summary>
        public static new int Edit(EasyCauseActionInfo info)
        {
            // ID is @p11; the eleven columns before it follow argument order.
            int n = Execute("UPDATE [m_easy_cause_action] SET RangeID=@p0,CauseTypeID=@p1,Num=@p2,Name=@p3,WhichOne=@p4,Regular=@p5,Violated=@p6,LegalBasis=@p7,"
                + "Light=@p8,Commonly=@p9,Serious=@p10 WHERE ID=@p11",
                info.RangeID, info.CauseTypeID, info.Num, info.Name, info.WhichOne, info.Regular, info.Violated, info.LegalBasis,
                info.Light, info.Commonly, info.Serious, info.ID);
            return n > 0 ? info.ID : 0;
        }

        /// <summary>App 修改案由：只改它送来的编号、名称、条款和排序，返回 ID，失败为 0</summary>
        public static new int Update(EasyCauseActionInfo info)
        {
            // Columns not listed here, such as RangeID and LegalBasis, stay unchanged.
            int n = Execute("UPDATE [m_easy_cause_action] SET Num=@p0,Name=@p1,WhichOne=@p2,Sort=@p3 WHERE ID=@p4",
                info.Num, info.Name, info.WhichOne, info.Sort, info.ID);
            return n > 0 ? info.ID : 0;
        }
    }
}
