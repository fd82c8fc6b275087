/*
 * A 裁量范围 row holding only ID, Name and an integer Sort.
 */
namespace Model
{
    /// <summary>
    /// 裁量范围
    /// </summary>
    public class RangeInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }
    }
}
