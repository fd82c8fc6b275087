/*
 * Holds an administrator's account, department, role and power strings, plus three properties
 * filled only for display. BaseInfo starts strings as "" and CreateDate as 1900-01-01.
 */
using System;

namespace Model
{
    /// <summary>
    /// 管理员
    /// </summary>
    public class AdminInfo : BaseInfo
    {
        public int ID { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// ParkDAL.FindPage reads this department from [m_admin] to decide which departments'
        /// tickets the admin may list.
        /// </summary>
        public int DepartID { get; set; }
        public int Edition { get; set; }
        public string HeadImg { get; set; }
        public string LawNum { get; set; }
        public string ModelPower { get; set; }
        public string OfficeAddress { get; set; }
        public string OfficeMobile { get; set; }
        public string OfficeRealName { get; set; }
        public string Power { get; set; }
        public string RealName { get; set; }
        public int RoleID { get; set; }
        public string Sex { get; set; }
        public string Token { get; set; }
        public string UserName { get; set; }
        public string UserPwd { get; set; }

        // 以下仅用于显示，不入库
        public int AuditNum { get; set; }
        public string DepartName { get; set; }
        public string RoleName { get; set; }
    }
}
