/*
 * BaseInfo-derived record of a receiver's name, mobile, identity, address and postcode, plus
 * electronic contact fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 送达地址确认书
    /// </summary>
    public class CaseSddzjfsqrsInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string ReceiveName { get; set; }

        public string ReceiveMobile { get; set; }

        public string ReceiveCardType { get; set; }

        public string ReceiveIDCard { get; set; }

        public string ReceiveAddress { get; set; }

        public string ReceivePostCode { get; set; }

        /// <summary>
        /// IsESend is an int flag rather than a bool and defaults to 0. EMobile, EFax and EMail are
        /// stored beside it.
        /// </summary>
        public int IsESend { get; set; }

        public string EMobile { get; set; }

        public string EFax { get; set; }

        public string EMail { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
