/*
 * Describes a document menu entry. ParentID, Sort, Stage, Type and NoteNum are integers, and
 * Method, Name and SubName are strings. Icon, IsExamine and IsRemind are not stored and are filled
 * only for display.
 */
namespace Model
{
    /// <summary>
    /// 文书菜单
    /// </summary>
    public class SheetMenuInfo : BaseInfo
    {
        public int ID { get; set; }
        public int IsShow { get; set; }
        public string Method { get; set; }
        public string Name { get; set; }
        public int NoteNum { get; set; }
        public int ParentID { get; set; }
        public int Sort { get; set; }
        public int Stage { get; set; }
        public string SubName { get; set; }
        public int Type { get; set; }

        // 以下仅用于显示，不入库
        public string Icon { get; set; }
        public int IsExamine { get; set; }
        public int IsRemind { get; set; }
    }
}
