/*
 * Holds a case: the party's identity and contact details, the staff at each level as name and
 * law-number pairs, the case's key dates, and its state, type and stage codes. The last group of
 * properties is filled only for display. BaseInfo starts every string as "" and every date as
 * DefaultDate, so an unset date compares equal to BaseInfo.DefaultDate, not to DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 案件
    /// </summary>
    public class CaseInfo : BaseInfo
    {
        public int ID { get; set; }
        public string AFAddress { get; set; }
        public DateTime AFDate { get; set; }
        public string Address { get; set; }
        public int AdminID { get; set; }
        /// <summary>
        /// Age and Birthday are stored separately, and nothing here derives one from the other.
        /// </summary>
        public int Age { get; set; }
        public DateTime Birthday { get; set; }
        /// <summary>
        /// Staff are kept as RealName and LawNum pairs per prefix: CBJG, DWLD, FGLD, FZJG, XZJG,
        /// ZBR, and XBR, which has a second pair ending in 2.
        /// </summary>
        public string CBJGLawNum { get; set; }
        public string CBJGRealName { get; set; }
        public string CardType { get; set; }
        public int CauseActionID { get; set; }
        public string CauseActionName { get; set; }
        public DateTime CreateDate { get; set; }
        public string CreditCode { get; set; }
        public string DWLDLawNum { get; set; }
        public string DWLDRealName { get; set; }
        /// <summary>
        /// DeleteType, PersonType, State, Type and Stage are ints and start at 0, since BaseInfo
        /// sets only strings and dates.
        /// </summary>
        public int DeleteType { get; set; }
        public int DepartID { get; set; }
        public string DocNum { get; set; }
        public string Duty { get; set; }
        public string FGLDLawNum { get; set; }
        public string FGLDRealName { get; set; }
        public string FZJGLawNum { get; set; }
        public string FZJGRealName { get; set; }
        public string Grade { get; set; }
        public string IDCard { get; set; }
        public DateTime JADate { get; set; }
        public DateTime LADate { get; set; }
        public string LegalName { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// NoteNum is an int while Num and DocNum are strings, so a new case has NoteNum 0 and Num
        /// "".
        /// </summary>
        public int NoteNum { get; set; }
        public string Num { get; set; }
        public string OfficeAddress { get; set; }
        public string OfficeMobile { get; set; }
        public string OfficeRealName { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime PayDate { get; set; }
        public int PersonType { get; set; }
        public DateTime PunishDate { get; set; }
        public string RealName { get; set; }
        public string Sex { get; set; }
        public int State { get; set; }
        public int Type { get; set; }
        public string WFQK { get; set; }
        public string WorkAddress { get; set; }
        public string WorkUnit { get; set; }
        public string XBRLawNum { get; set; }
        public string XBRLawNum2 { get; set; }
        public string XBRRealName { get; set; }
        public string XBRRealName2 { get; set; }
        public DateTime XQGZDate { get; set; }
        public string XZJGLawNum { get; set; }
        public string XZJGRealName { get; set; }
        public string ZBRLawNum { get; set; }
        public string ZBRRealName { get; set; }
        public DateTime ZCZFDate { get; set; }
        public string ZLGZQSQK { get; set; }
        public int CauseFromID { get; set; }
        public int Stage { get; set; }
        public DateTime InformDate { get; set; }
        public string BillNum { get; set; }

        // 以下仅用于显示，不入库
        public string CauseFromName { get; set; }
        public string CauseTypeName { get; set; }
        public string DepartName { get; set; }
        /// <summary>
        /// Dot and RowNumber are ints that stay 0 unless a query or caller sets them.
        /// </summary>
        public int Dot { get; set; }
        public string NumText { get; set; }
        public string PaymentDown { get; set; }
        public string PunishDown { get; set; }
        public int RowNumber { get; set; }
        public string XBRRealNames { get; set; }
    }
}
