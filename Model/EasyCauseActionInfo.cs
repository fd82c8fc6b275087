/*
 * BaseInfo-derived record shaped like CauseActionInfo but without its Effect field.
 */
namespace Model
{
    /// <summary>
    /// 简易程序案由
    /// </summary>
    public class EasyCauseActionInfo : BaseInfo
    {
        public int ID { get; set; }
        /// <summary>
        /// CauseTypeID and RangeID are int keys, and CauseTypeName and RangeName hold the matching
        /// names alongside them.
        /// </summary>
        public int CauseTypeID { get; set; }
        public string Commonly { get; set; }
        public string LegalBasis { get; set; }
        public string Light { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Num and Sort are separate ints, so ordering by Sort does not change Num.
        /// </summary>
        public int Num { get; set; }
        public int RangeID { get; set; }
        public string Regular { get; set; }
        public string Serious { get; set; }
        public int Sort { get; set; }
        public string Violated { get; set; }
        public string WhichOne { get; set; }

        // 以下仅用于显示，不入库
        public string CauseTypeName { get; set; }
        public string RangeName { get; set; }
    }
}
