/*
 * Holds an inquiry record for a case: the time span, place and reason of the questioning, the
 * questioned person's identity and contact details, and the questioning text. It has no SaveDate
 * field.
 */
using System;

namespace Model
{
    /// <summary>
    /// 调查询问笔录
    /// </summary>
    public class CaseDcxwblInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string AskAddress { get; set; }

        public string Reason { get; set; }

        public string RealName { get; set; }

        public string WorkUnit { get; set; }

        public string CardType { get; set; }

        public string IDCard { get; set; }

        public string Address { get; set; }

        public string Mobile { get; set; }

        public string RelationShip { get; set; }

        public string ApplyAvoid { get; set; }

        public string AskContext { get; set; }
    }
}
