/*
 * BaseInfo-derived record with Base, Days and Sheet text and a SaveDate. It mirrors
 * CaseXqtgcltzsInfo, with Base in place of Regulate.
 */
using System;

namespace Model
{
    public class CaseXzdchInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public string Base { get; set; }

        public string Days { get; set; }

        public string Sheet { get; set; }

        public DateTime SaveDate { get; set; }
    }
}
