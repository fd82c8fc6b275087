/*
 * Links an AdminID to a CaseID, with an integer IsHandle and a free Method string, and nothing
 * else.
 */
namespace Model
{
    /// <summary>
    /// 已读记录
    /// </summary>
    public class HasReadInfo : BaseInfo
    {
        public int ID { get; set; }
        public int AdminID { get; set; }
        public int CaseID { get; set; }
        public int IsHandle { get; set; }
        public string Method { get; set; }
    }
}
