/*
 * Reads [m_annex] rows through BaseDAL: by page, by case, by case and document, and the single
 * image row that AnnexBLL.Save updates.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 附件 [m_annex]：每个案件的每张文书（Method）一行图片（Path 为逗号分隔的地址，ImgList 由它拆出）；
    /// 录音（Type 2）、录像（Type 3）另有各自的行
    /// </summary>
    public class AnnexDAL : BaseDAL<AnnexInfo>
    {
        public static List<AnnexInfo> FindPage(PagerInfo pager, out int total)
        {
            // Any Desc value other than "desc" sorts by ascending ID.
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }

        /// <summary>案件这张文书的图片行，没有时为空对象</summary>
        public static AnnexInfo FindOneByCaseIDAndMethod(int caseID, string method)
        {
            // Types 2 and 3 are excluded so recording rows are never returned as the image row.
            // With several image rows, the lowest ID wins.
            return QueryOne("SELECT * FROM [m_annex] WHERE CaseID=@p0 AND Method=@p1 AND Type NOT IN (2,3) ORDER BY ID LIMIT 1", caseID, method ?? "");
        }

        /// <summary>案件这张文书的全部附件（图片、录音、录像）</summary>
        public static List<AnnexInfo> FindListByCaseIDAndMethod(int caseID, string method)
        {
            return Query("SELECT * FROM [m_annex] WHERE CaseID=@p0 AND Method=@p1 ORDER BY ID", caseID, method ?? "");
        }

        /// <summary>案件的全部附件</summary>
        public static List<AnnexInfo> FindListByCaseID(int caseID)
        {
            return Query("SELECT * FROM [m_annex] WHERE CaseID=@p0 ORDER BY ID", caseID);
        }
    }
}
