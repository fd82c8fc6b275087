/*
 * BaseInfo-derived record for one collected photo. It holds the collection date, address, type and
 * person, the person's identity, an Arrange order, the Photo text, Context and Bak.
 */
using System;

namespace Model
{
    /// <summary>
    /// 证据照片读取笔录
    /// </summary>
    public class CaseZjzpdjbInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public DateTime CollectDate { get; set; }

        public string CollectAddress { get; set; }

        /// <summary>
        /// CollectType and CollectIdentity are int codes, and each is paired with a free-text Other
        /// string.
        /// </summary>
        public int CollectType { get; set; }

        public string CollectTypeOther { get; set; }

        public string CollectRealName { get; set; }

        public int CollectIdentity { get; set; }

        public string CollectIdentityOther { get; set; }

        public int Arrange { get; set; }

        public string Photo { get; set; }

        public string Context { get; set; }

        public string Bak { get; set; }
    }
}
