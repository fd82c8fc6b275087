/*
 * Holds one parking case: the vehicle's plate, colour and type, the owner's identity and contacts,
 * location with coordinates, photos, officers, payment, penalty type, counters and state. HandleID
 * and HandleDate are stored, while the matching DepartName and HandleName are filled only for
 * display. Imgs is a single string, and Common.GetImgList can split a value of that kind on commas
 * and strip the site domain from each entry.
 */
using System;

namespace Model
{
    /// <summary>
    /// 违停
    /// </summary>
    public class ParkInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Address { get; set; }
        public int AdminID { get; set; }
        public string CarColor { get; set; }
        public string CarNum { get; set; }
        public string CarType { get; set; }
        public DateTime CreateDate { get; set; }
        public int DepartID { get; set; }
        public DateTime HandleDate { get; set; }
        public int HandleID { get; set; }
        public string HomeAddress { get; set; }
        public string IDCard { get; set; }
        public string Imgs { get; set; }
        public decimal Lat { get; set; }
        public decimal Lng { get; set; }
        public string Mobile { get; set; }
        public string Num { get; set; }
        public int ParkCount { get; set; }
        public decimal PayMoney { get; set; }
        public int PenaltyType { get; set; }
        public string RealName { get; set; }
        public int SendCount { get; set; }
        public string SignName { get; set; }
        public string SmsNum { get; set; }
        public int State { get; set; }
        public int Type { get; set; }
        public string XBRLawNum { get; set; }
        public string XBRRealName { get; set; }
        public string ZBRLawNum { get; set; }
        public string ZBRRealName { get; set; }

        // 以下仅用于显示，不入库
        public string DepartName { get; set; }
        public string HandleName { get; set; }
    }
}
