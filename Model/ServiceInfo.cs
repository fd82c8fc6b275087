/*
 * A 客服 contact row made of Name, Mobile and an integer Sort, keyed by ID.
 */
namespace Model
{
    /// <summary>
    /// 客服
    /// </summary>
    public class ServiceInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Mobile { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }
    }
}
