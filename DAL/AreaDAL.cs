using Model;

namespace DAL
{
    /// <summary>
    /// 地区 [m_area]
    /// </summary>
    public class AreaDAL : BaseDAL<AreaInfo>
    {
    }
}
