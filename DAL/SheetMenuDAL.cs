/*
 * Reads and updates rows of the m_sheet_menu table through the BaseDAL query helpers, binding the
 * positional @p0, @p1… parameters in argument order. Edit rewrites every editable column except
 * Stage, while UpdateNote and ReStage each change a single column, so a menu can be re-staged or
 * renumbered without resending the rest.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 文书菜单 [m_sheet_menu]：Stage 是填完这张文书后案件所处的阶段，只由 ReStage 修改
    /// </summary>
    public class SheetMenuDAL : BaseDAL<SheetMenuInfo>
    {
        /// <summary>显示的菜单（IsShow 为 1），按 Sort 排序</summary>
        public static List<SheetMenuInfo> FindAllOfShow()
        {
            return Query("SELECT * FROM [m_sheet_menu] WHERE IsShow=1 ORDER BY Sort, ID");
        }

        /// <summary>文书（如 "Case_Laspb"）对应的菜单，没有时为空对象（Stage 为 0）</summary>
        public static SheetMenuInfo FindOneByMethod(string method)
        {
            return QueryOne("SELECT * FROM [m_sheet_menu] WHERE Method=@p0 ORDER BY ID LIMIT 1", method ?? "");
        }

        /// <summary>修改菜单（SaveSheetMenu 送来的各列），不动 Stage，返回 ID，失败为 0</summary>
        public static new int Edit(SheetMenuInfo info)
        {
            int n = Execute("UPDATE [m_sheet_menu] SET ParentID=@p0,Name=@p1,SubName=@p2,Sort=@p3,Type=@p4,NoteNum=@p5,Method=@p6,IsShow=@p7 WHERE ID=@p8",
                info.ParentID, info.Name, info.SubName, info.Sort, info.Type, info.NoteNum, info.Method, info.IsShow, info.ID);
            // Execute gives the number of affected rows, so an ID that matches no row yields 0
            // rather than an error.
            return n > 0 ? info.ID : 0;
        }

        public static bool UpdateNote(int id, int noteNum)
        {
            return Execute("UPDATE [m_sheet_menu] SET NoteNum=@p0 WHERE ID=@p1", noteNum, id) > 0;
        }

        /// <summary>
        /// Returns true when at least one row matched; the submit handlers later read this Stage
        /// back through FindOneByMethod and copy it onto the case.
        /// </summary>
        public static bool ReStage(int id, int stage)
        {
            return Execute("UPDATE [m_sheet_menu] SET Stage=@p0 WHERE ID=@p1", stage, id) > 0;
        }
    }
}
