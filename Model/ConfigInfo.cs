/*
 * BaseInfo-derived settings record. It holds name, contact, phone, bank and address details, text
 * fields grouped under Easy and Park prefixes, a Logo, UpFiles and UpFolds strings, and two int
 * settings.
 */
namespace Model
{
    /// <summary>
    /// 系统配置
    /// </summary>
    public class ConfigInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Address { get; set; }
        public string BankAccount { get; set; }
        public string BankName { get; set; }
        public string BankNum { get; set; }
        public string ComName { get; set; }
        public string Contact { get; set; }
        public string Courthouse { get; set; }
        /// <summary>
        /// EasyChuFa1 to 3, EasyZeGai1 and 2, and ParkChuFa1 to 3 are numbered slots rather than
        /// lists, so adding one means adding a new property.
        /// </summary>
        public string EasyChuFa1 { get; set; }
        public string EasyChuFa2 { get; set; }
        public string EasyChuFa3 { get; set; }
        public string EasyPrint { get; set; }
        public string EasyZeGai1 { get; set; }
        public string EasyZeGai2 { get; set; }
        public string Government { get; set; }
        public string Logo { get; set; }
        /// <summary>
        /// NumType and ZeroCount are ints and read 0 when not set. This class does not define what
        /// their values mean.
        /// </summary>
        public int NumType { get; set; }
        public string ParkAddress { get; set; }
        public string ParkChuFa1 { get; set; }
        public string ParkChuFa2 { get; set; }
        public string ParkChuFa3 { get; set; }
        public string ParkGaoZhi { get; set; }
        public string ParkPhone { get; set; }
        public string ParkPrint { get; set; }
        public string ParkWhich { get; set; }
        public string Phone { get; set; }
        public string UpFiles { get; set; }
        public string UpFolds { get; set; }
        public string WebName { get; set; }
        public int ZeroCount { get; set; }
    }
}
