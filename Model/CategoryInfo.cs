/*
 * BaseInfo-derived record of an ID, a Name, an int ParentID and an int Sort, all plain
 * auto-properties.
 */
namespace Model
{
    /// <summary>
    /// 分类
    /// </summary>
    public class CategoryInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int ParentID { get; set; }
        public int Sort { get; set; }
    }
}
