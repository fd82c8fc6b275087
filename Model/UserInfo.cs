/*
 * Holds an officer account: name, mobile, sex, law number and images, department and role IDs, an
 * integer IsShow and a Token string. Common.GetToken produces new 32-character hex tokens.
 * DepartName and RoleName are display-only.
 */
using System;

namespace Model
{
    /// <summary>
    /// 执法人员
    /// </summary>
    public class UserInfo : BaseInfo
    {
        public int ID { get; set; }
        public DateTime CreateDate { get; set; }
        public int DepartID { get; set; }
        public string HeadImg { get; set; }
        public int IsShow { get; set; }
        public string LawImg { get; set; }
        public string LawNum { get; set; }
        public string Mobile { get; set; }
        public string RealName { get; set; }
        public int RoleID { get; set; }
        public string Sex { get; set; }
        public string Token { get; set; }

        // 以下仅用于显示，不入库
        public string DepartName { get; set; }
        public string RoleName { get; set; }
    }
}
