/*
 * Holds an area's ID and a Name that starts as "".
 */
namespace Model
{
    /// <summary>
    /// 地区
    /// </summary>
    public class AreaInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
