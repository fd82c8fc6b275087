/*
 * Holds one 行政指导 record: the guided party and its contact, officers named by XBRRealName and
 * ZBRRealName, purpose and content, and the contact, guard, order and sign dates. Unlike EasyInfo
 * and ParkInfo, Type is a string here, and so is IsAgree. DepartName is filled for display only.
 * Unset dates fall at or before DateHelper.DefaultDate, which Common's formatters print as empty.
 */
using System;

namespace Model
{
    /// <summary>
    /// 行政指导
    /// </summary>
    public class GuideInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Address { get; set; }
        public int AdminID { get; set; }
        public DateTime ContactDate { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public string Context { get; set; }
        public int DepartID { get; set; }
        public string DocNum { get; set; }
        public DateTime GuardDate { get; set; }
        public string IsAgree { get; set; }
        public string LegalName { get; set; }
        public string Mobile { get; set; }
        public string Num { get; set; }
        public DateTime OrderDate { get; set; }
        public string PersonName { get; set; }
        public string Purpose { get; set; }
        public string RealName { get; set; }
        public DateTime SignDate { get; set; }
        public string SignName { get; set; }
        public string Type { get; set; }
        public string XBRRealName { get; set; }
        public string ZBRRealName { get; set; }

        // 以下仅用于显示，不入库
        public string DepartName { get; set; }
    }
}
