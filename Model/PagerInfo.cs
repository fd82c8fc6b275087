namespace Model
{
    /// <summary>
    /// 分页参数：PageIndex 从 1 开始，Desc 为 "desc" 时倒序
    /// </summary>
    public class PagerInfo : BaseInfo
    {
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public string Desc { get; set; }
    }
}
