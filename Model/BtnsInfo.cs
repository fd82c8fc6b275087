/*
 * Holds a button's name, colour, method and sort order, with its strings starting as "".
 */
namespace Model
{
    /// <summary>
    /// 按钮
    /// </summary>
    public class BtnsInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Color { get; set; }
        public string Method { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }
    }
}
