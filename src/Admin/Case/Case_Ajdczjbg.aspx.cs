/*
 * Builds the case investigation report page. Config record 1 and the cause-from list are always
 * loaded. When the request carries a non-zero id, the page loads the case, its saved investigation
 * report, its cause action and its correction notice. It combines their fields into five draft
 * paragraphs for the page. It also fetches the pictures stored for the case under this page's
 * class name.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Ajdczjbg : BaseAdmin
    {
        public CaseInfo info = new CaseInfo();
        public CaseAjdczjbgInfo entity = new CaseAjdczjbgInfo();
        public ConfigInfo config = new ConfigInfo();
        public CauseActionInfo causeaction = new CauseActionInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();

        /// <summary>
        /// auto_str1 to auto_str5 hold the drafted narrative, evidence list, violated provision,
        /// legal basis and finding. Each draft is passed through Util.Common.FilterChar, and each
        /// stays empty when no id is given.
        /// </summary>
        public string auto_str1 = "";
        public string auto_str2 = "";
        public string auto_str3 = "";
        public string auto_str4 = "";
        public string auto_str5 = "";
        public List<string> Imgs = new List<string>();//图片链接列表
        protected void Page_Load(object sender, EventArgs e)
        {
            causefromlist = CauseFromDAL.FindAll();
            config = ConfigDAL.FindOneByID(1);
            // An id of 0 means no case is selected, so info, entity and causeaction keep their
            // empty defaults.
            var id = Util.JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                entity = InvestigationReportDAL.FindOneByCaseID(id);
                causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);

                var zlxqgztzs = CaseZlxqgztzsDAL.FindOneByCaseID(id);
                // The notice number is written as DocNum, then the year of CreateDate, then Num.
                // For example, DocNum "A", a 2021 CreateDate and Num 12 give
                // "【A责（限）改通字﹝2021﹞第12号】". The correction deadline comes from the notice's
                // CorrectDate, and the filing date from LADate.
                auto_str1 = Util.Common.FilterChar(Util.Common.TranDateStr(info.AFDate) + "，执法人员" + info.ZBRRealName + "、" + info.XBRRealName + "巡查至" + info.AFAddress + "处时，"
                    + info.WFQK + "。执法人员出示执法证后对现场进行了检查、勘验、取证，并当场向当事人下达了《责令（限期）改正通知书》" + "【" + info.DocNum + "责（限）改通字﹝" + info.CreateDate.Year + "﹞第" + info.Num + "号】" + "，"
                    + "责令其于" + Util.Common.TranMinuteStr(zlxqgztzs.CorrectDate) + "前改正违法行为，" + "当事人现场签收了执法文书，但逾期未改正其违法行为。执法机关于" + Util.Common.TranDateStr(info.LADate) + "立案调查。");
                auto_str2 = Util.Common.FilterChar("责令（限期）改正通知书壹份；当事人" + info.RealName + "身份证复印件壹份；现场检查（勘验）笔录壹份；现场照片拍摄说明壹份；现场照片拍摄说明壹份（逾期未改正）；营业执照复印件壹份；法定代表人身份证复印件壹份；法定代表人身份证明壹份；授权委托书壹份；登记保存审批表壹份；登记保存通知书壹份；询问笔录壹份；登记保存处理决定书壹份。");
                // Trim('。') removes full-width stops from both ends before "的规定。" is appended, so
                // source text that already ends in "。" does not end up with two stops.
                auto_str3 = Util.Common.FilterChar(causeaction.Violated.Trim('。') + "的规定。");
                auto_str4 = Util.Common.FilterChar(causeaction.LegalBasis.Trim('。') + "的规定。");
                auto_str5 = Util.Common.FilterChar(info.RealName + "于" + Util.Common.TranDateStr(info.AFDate) + "在" + info.AFAddress + causeaction.Name + "。该行为已构成违法。");
                // DeclaringType.Name evaluates to "Case_Ajdczjbg", which is the key that pairs
                // this document type with its attachment record.
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
    }
}
