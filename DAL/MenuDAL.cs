/*
 * Reads back-office menu rows: the children of a parent ordered by Sort then ID, and the single
 * row whose Path matches, with null matched as empty.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 后台菜单 [m_menu]
    /// </summary>
    public class MenuDAL : BaseDAL<MenuInfo>
    {
        public static List<MenuInfo> FindByParentID(int parentID)
        {
            return Query("SELECT * FROM [m_menu] WHERE ParentID=@p0 ORDER BY Sort, ID", parentID);
        }

        public static MenuInfo FindOneOfPath(string path)
        {
            return QueryOne("SELECT * FROM [m_menu] WHERE Path=@p0", path ?? "");
        }
    }
}
