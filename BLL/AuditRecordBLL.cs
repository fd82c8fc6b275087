/*
 * Appends one audit record per call, stamps it with the current local time, and stores empty
 * strings in place of a null Method or Content.
 */
using System;
using DAL;
using Model;

namespace BLL
{
    /// <summary>
    /// 审批记录
    /// </summary>
    public class AuditRecordBLL
    {
        /// <summary>
        /// 追加一条审批记录：案件、操作的管理员、文书（Method，如 "Case_Laspb"，案件本身为 "Case"）、内容（审批意见等），返回新 ID
        /// </summary>
        public static int Save(int CaseID, int AdminID, string Method, string Content)
        {
            return AuditRecordDAL.Save(new AuditRecordInfo()
            {
                CaseID = CaseID,
                AdminID = AdminID,
                Method = Method ?? "",
                Content = Content ?? "",
                CreateDate = DateTime.Now
            });
        }
    }
}
