/*
 * BaseInfo-derived lookup row with an ID, a Name and an int Sort.
 */
namespace Model
{
    /// <summary>
    /// 案件来源
    /// </summary>
    public class CauseFromInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }
    }
}
