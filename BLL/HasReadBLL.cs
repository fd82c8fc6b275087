/*
 * After a final approval decision, records the approver's read mark. When the case belongs to
 * another admin, it finds that admin's row for this document and sets its IsHandle to 0 so it
 * shows as a reminder.
 */
using System.Linq;
using DAL;
using Model;

namespace BLL
{
    /// <summary>
    /// 已读与提醒
    /// </summary>
    public class HasReadBLL
    {
        /// <summary>
        /// 文书的最终审批（行政机关意见 isAgree，同意或不同意）之后：审批的管理员记为已读，
        /// 案件的承办管理员（案件的 AdminID，不是审批人本人时）收到一条待查看的提醒（IsHandle=0），他打开该文书时由 HasReadDAL.HasRead 记为已读
        /// </summary>
        public static bool Save(int CaseID, int AdminID, string Method, string isAgree)
        {
            bool result = HasReadDAL.HasRead(CaseID, AdminID, Method);
            int ownerID = CaseDAL.FindOneByID(CaseID).AdminID;
            if (ownerID == 0 || ownerID == AdminID)
            {
                // Without an owner, or when the approver owns the case, only the approver's read
                // result is returned.
                return result;
            }
            // 承办人在这张文书上只留一行：先取得（或新增）他的这一行，再改为待查看
            HasReadDAL.HasRead(CaseID, ownerID, Method);
            HasReadInfo read = HasReadDAL.FindListByCaseID(ownerID, CaseID).FirstOrDefault(x => x.Method == Method);
            // The result is false when no owner row with this Method is found or when the update
            // changes nothing.
            return read != null && CommonDAL.UpdateColumnByID(read.ID, "IsHandle", 0, "[m_has_read]");
        }
    }
}
