namespace Model
{
    /// <summary>
    /// 订单
    /// </summary>
    public class OrderInfo : BaseInfo
    {
        public int ID { get; set; }
    }
}
