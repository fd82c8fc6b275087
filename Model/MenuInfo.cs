/*
 * Holds one menu entry as plain values. ParentID, Sort and IsShow are integers with no checks
 * here, and Btns, Icon, BgColor and Path are free strings.
 */
namespace Model
{
    /// <summary>
    /// 菜单
    /// </summary>
    public class MenuInfo : BaseInfo
    {
        public int ID { get; set; }
        public string BgColor { get; set; }
        public string Btns { get; set; }
        public string Icon { get; set; }
        public int IsShow { get; set; }
        public string Name { get; set; }
        public int ParentID { get; set; }
        public string Path { get; set; }
        public int Sort { get; set; }
    }
}
