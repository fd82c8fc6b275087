using Model;

namespace DAL
{
    /// <summary>
    /// 分类 [m_category]
    /// </summary>
    public class CategoryDAL : BaseDAL<CategoryInfo>
    {
    }
}
