/*
 * Minimal BaseInfo-derived record holding only an ID, a CaseID and Back text.
 */
namespace Model
{
    public class CaseZfzfyjInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }
    }
}
