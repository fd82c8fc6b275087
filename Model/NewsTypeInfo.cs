/*
 * A news category row made of ID, Name and an integer Sort.
 */
namespace Model
{
    /// <summary>
    /// 新闻类型
    /// </summary>
    public class NewsTypeInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }
    }
}
