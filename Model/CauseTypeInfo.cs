/*
 * BaseInfo-derived lookup row of ID, Name and Sort, with the same shape as CauseFromInfo.
 */
namespace Model
{
    /// <summary>
    /// 案由类型
    /// </summary>
    public class CauseTypeInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }
    }
}
