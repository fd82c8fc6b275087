using Model;

namespace DAL
{
    /// <summary>
    /// 订单 [m_order]
    /// </summary>
    public class OrderDAL : BaseDAL<OrderInfo>
    {
    }
}
