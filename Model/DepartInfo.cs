/*
 * BaseInfo-derived record with an ID, Name and Num, FirstNum strings for Case, Easy and Park, a
 * DocNum, DepartIDs, IsShow and Sort.
 */
namespace Model
{
    /// <summary>
    /// 部门
    /// </summary>
    public class DepartInfo : BaseInfo
    {
        public int ID { get; set; }
        public string CaseFirstNum { get; set; }
        public string DepartIDs { get; set; }
        public string DocNum { get; set; }
        public string EasyFirstNum { get; set; }
        /// <summary>
        /// IsShow is an int, not a bool.
        /// </summary>
        public int IsShow { get; set; }
        public string Name { get; set; }
        public string Num { get; set; }
        public string ParkFirstNum { get; set; }
        public int Sort { get; set; }
    }
}
