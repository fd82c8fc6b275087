/*
 * Holds one 简易程序 case as flat values: where and when it happened with coordinates, the party's
 * identity and contacts, officers, cause, legal basis, correction order, penalty, payment and
 * state. The last four properties are filled only for display and are not stored.
 * Common.GetCorrect reads CorrectType, CorrectDate and CorrectContext to build the correction
 * sentence. Common's date formatters print any DateTime here that is at or before
 * DateHelper.DefaultDate as an empty string, and an unset DateTime is always such a value.
 */
using System;

namespace Model
{
    /// <summary>
    /// 简易程序案件
    /// </summary>
    public class EasyInfo : BaseInfo
    {
        public int ID { get; set; }
        public string AFAddress { get; set; }
        public DateTime AFDate { get; set; }
        public decimal AFLat { get; set; }
        public decimal AFLng { get; set; }
        public string Accept { get; set; }
        public string Address { get; set; }
        public int AdminID { get; set; }
        public string BillNum { get; set; }
        public string Brief { get; set; }
        public string CorrectContext { get; set; }
        public DateTime CorrectDate { get; set; }
        /// <summary>
        /// Common.GetCorrect treats 2 as correction by a deadline, but only when CorrectDate is
        /// also after DateHelper.DefaultDate. Any other value, or an unset date, gives 立即.
        /// </summary>
        public int CorrectType { get; set; }
        public DateTime CreateDate { get; set; }
        public string Defense { get; set; }
        public int DeleteType { get; set; }
        public int DepartID { get; set; }
        public string DocNum { get; set; }
        public string EBill { get; set; }
        public int EasyCauseActionID { get; set; }
        public string EasyCauseActionName { get; set; }
        public int ExecuteType { get; set; }
        public DateTime ExtendDate { get; set; }
        public string Grade { get; set; }
        public string IDCard { get; set; }
        public string Imgs { get; set; }
        public DateTime JADate { get; set; }
        public decimal Lat { get; set; }
        public string LegalBasis { get; set; }
        public decimal Lng { get; set; }
        public string Measure { get; set; }
        public string Mobile { get; set; }
        public string Num { get; set; }
        public string OfficeAddress { get; set; }
        public string OfficeMobile { get; set; }
        public string OfficeRealName { get; set; }
        public DateTime OrderDate { get; set; }
        public string PayEwm { get; set; }
        public int PerformType { get; set; }
        /// <summary>
        /// Common.PersonType maps both 0 and 1 to 个人 and 2 to 单位. Other values have no entry there.
        /// </summary>
        public int PersonType { get; set; }
        public decimal PunishMoney { get; set; }
        public int PunishType { get; set; }
        public string RealName { get; set; }
        public string SignName { get; set; }
        public string SmsNum { get; set; }
        public int State { get; set; }
        public int Type { get; set; }
        public string Violated { get; set; }
        public string XBRLawNum { get; set; }
        public string XBRRealName { get; set; }
        public string ZBRLawNum { get; set; }
        public string ZBRRealName { get; set; }

        // 以下仅用于显示，不入库
        public string DepartName { get; set; }
        public string PerformTypeText { get; set; }
        public string PersonTypeText { get; set; }
        public string PunishTypeText { get; set; }
    }
}
