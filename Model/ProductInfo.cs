/*
 * Holds a product: name, number and unit; Coin and MarketMoney as decimals; stock and click
 * counts; sort order; a main Img alongside the Imgs and Imgtext strings; and content with an
 * integer ContextType and a creation date.
 */
using System;

namespace Model
{
    /// <summary>
    /// 商品
    /// </summary>
    public class ProductInfo : BaseInfo
    {
        public int ID { get; set; }
        public int ClickCount { get; set; }
        public decimal Coin { get; set; }
        public string Context { get; set; }
        public int ContextType { get; set; }
        public DateTime CreateDate { get; set; }
        public string Img { get; set; }
        public string Imgs { get; set; }
        public string Imgtext { get; set; }
        public int InventoryCount { get; set; }
        public decimal MarketMoney { get; set; }
        public string Name { get; set; }
        public string Num { get; set; }
        public int Sort { get; set; }
        public string Unit { get; set; }
    }
}
