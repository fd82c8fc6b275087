/*
 * Pages products in [m_product] by Sort and then ID, and rewrites one product's columns.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 产品 [m_product]
    /// </summary>
    public class ProductDAL : BaseDAL<ProductInfo>
    {
        public static List<ProductInfo> FindPage(PagerInfo pager, out int total)
        {
            return Page("1=1", "Sort, ID", pager, out total);
        }

        /// <summary>修改产品，返回 ID，失败为 0</summary>
        public static new int Edit(ProductInfo info)
        {
            // Binding is by position: ID is the 14th argument and so @p13, and Sort is the 15th
            // and so @p14. That is why Sort=@p14 comes after @p13's slot.
            int n = Execute("UPDATE [m_product] SET Num=@p0,Name=@p1,Img=@p2,Imgs=@p3,Unit=@p4,Coin=@p5,MarketMoney=@p6,InventoryCount=@p7,ClickCount=@p8,"
                + "ContextType=@p9,Imgtext=@p10,Context=@p11,CreateDate=@p12,Sort=@p14 WHERE ID=@p13",
                info.Num, info.Name, info.Img, info.Imgs, info.Unit, info.Coin, info.MarketMoney, info.InventoryCount, info.ClickCount,
                info.ContextType, info.Imgtext, info.Context, info.CreateDate, info.ID, info.Sort);
            return n > 0 ? info.ID : 0;
        }
    }
}
