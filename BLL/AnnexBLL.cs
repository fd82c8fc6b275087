/*
 * Saves the image addresses a form submits as the image row of one case document, and updates that
 * row when it already exists.
 */
using DAL;
using Model;
using Util;

namespace BLL
{
    /// <summary>
    /// 案件文书的附件
    /// </summary>
    public class AnnexBLL
    {
        /// <summary>
        /// 保存随表单提交的附件（请求的 Imgs，逗号分隔的图片地址）：新增或修改该案件这张文书（Method）的附件行，
        /// 返回行 ID；表单没有提交附件时不改动，返回 0
        /// </summary>
        public static int Save(int CaseID, string Method)
        {
            string imgs = JobRequest.GetRequestString("Imgs");
            if (imgs == "")
            {
                return 0;
            }
            AnnexInfo annex = AnnexDAL.FindOneByCaseIDAndMethod(CaseID, Method);
            annex.CaseID = CaseID;
            annex.Method = Method;
            annex.Path = Common.ClearDomain(imgs);
            // ID 0 means no image row was found, so a new row is inserted.
            return annex.ID == 0 ? AnnexDAL.Save(annex) : AnnexDAL.Update(annex);
        }
    }
}
