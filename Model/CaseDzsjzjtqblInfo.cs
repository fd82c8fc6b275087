/*
 * Holds an electronic-data extraction record for a case: begin and end times, a place, and the
 * provider's name, state, procedure, content and verification text. Strings start as "" and times
 * as 1900-01-01.
 */
using System;

namespace Model
{
    /// <summary>
    /// 电子数据证据提取笔录
    /// </summary>
    public class CaseDzsjzjtqblInfo : BaseInfo
    {
        public int ID { get; set; }

        public int CaseID { get; set; }

        public string Back { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Address { get; set; }

        public string ProvideName { get; set; }

        public string ProvideState { get; set; }

        public string ProvideProcedure { get; set; }

        public string ProvideContext { get; set; }

        public string ProvideVerify { get; set; }
    }
}
