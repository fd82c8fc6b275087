/*
 * Reads and updates departments: it pages them by Sort then ID, fetches rows for a comma-separated
 * ID list, and updates the number, name, document number and sort of one row.
 */
using System.Collections.Generic;
using System.Linq;
using Model;

namespace DAL
{
    /// <summary>
    /// 部门 [m_depart]
    /// </summary>
    public class DepartDAL : BaseDAL<DepartInfo>
    {
        public static List<DepartInfo> FindPage(PagerInfo pager, ref int total)
        {
            // total is a ref parameter but is passed on as out, so the caller's value is always
            // overwritten.
            return Page("1=1", "Sort, ID", pager, out total);
        }

        /// <summary>逗号分隔的 ID 对应的部门（可为空串，可有重复）</summary>
        public static List<DepartInfo> FindListByIDs(string ids)
        {
            List<int> list = CommonDAL.ToIDs(ids);
            // Null, empty or any non-numeric part gives an empty list without querying.
            if (list == null || list.Count == 0)
            {
                return new List<DepartInfo>();
            }
            return Query("SELECT * FROM [m_depart] WHERE ID IN (" + CommonDAL.InParams(list.Count) + ") ORDER BY Sort, ID", list.Cast<object>().ToArray());
        }

        /// <summary>修改编号、名称、文号和排序（其他列不变），返回 ID，失败为 0</summary>
        public static new int Edit(DepartInfo info)
        {
            // ID is @p3 and Sort is @p4, following argument order rather than SQL order.
            int n = Execute("UPDATE [m_depart] SET Num=@p0,Name=@p1,DocNum=@p2,Sort=@p4 WHERE ID=@p3", info.Num, info.Name, info.DocNum, info.ID, info.Sort);
            return n > 0 ? info.ID : 0;
        }
    }
}
