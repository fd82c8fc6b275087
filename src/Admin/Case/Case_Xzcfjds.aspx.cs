/*
 * Builds the Case_Xzcfjds penalty decision from the case's earlier documents. For a non-zero id it
 * loads the decision record, the investigation report, the prior notice and the cause action.
 * Every decision field still equal to "" is then filled from the notice or the cause action before
 * the page renders. Stored non-empty values are kept.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using Util;
using BLL;
using DAL;
using Model;

namespace UI.Admin.Case
{
    public partial class Case_Xzcfjds : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseXzcfjdsDAL.FindOneByCaseID(ID);
                InvestigationReport = InvestigationReportDAL.FindOneByCaseID(ID);
                // The prior notice is the Case_Xzcfsxgzs record for the same case. BasicCase,
                // Evidence and Deal fall back to it.
                PriorNotice = CaseXzcfsxgzsDAL.FindOneByCaseID(ID);
                causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
                entity.BasicCase = entity.BasicCase == "" ? PriorNotice.BasicCase : entity.BasicCase;
                // Only an empty Evidence takes the default. For example, a notice evidence of
                // "A。B。" becomes "A；B；" with the fixed closing sentence appended.
                entity.Evidence = entity.Evidence == "" ? PriorNotice.Evidence.Replace("。", "；") + "行政处罚事先告知书及送达回证壹份。" : entity.Evidence;
                // Evidences is split after the default above, so a decision with no saved evidence
                // lists the notice's. Each line break becomes a separator; for example "a\nb&c"
                // yields three items.
                Evidences = entity.Evidence.Replace("\n", "&").Split('&').ToList();
                entity.Violate = entity.Violate == "" ? causeaction.Violated : entity.Violate;
                entity.LegalBasis = entity.LegalBasis == "" ? causeaction.LegalBasis : entity.LegalBasis;
                // Base is derived from the cause action's LegalBasis, not from entity.LegalBasis.
                // A stored custom LegalBasis therefore does not change the default Base.
                entity.Base = entity.Base == "" ? RangeBLL.GetBase(causeaction.LegalBasis) : entity.Base;
                // Deal falls back to the prior notice's Deal text under the same empty-string rule
                // as the fields above.
                entity.Deal = entity.Deal == "" ? PriorNotice.Deal : entity.Deal;
            }
        }
        public CaseInfo info = new CaseInfo();
        public CaseXzcfjdsInfo entity = new CaseXzcfjdsInfo();
        public CaseLaspbInfo laspb = new CaseLaspbInfo();
        public CaseXzcfsxgzsInfo PriorNotice = new CaseXzcfsxgzsInfo();
        public CaseAjdczjbgInfo InvestigationReport = new CaseAjdczjbgInfo();
        public ConfigInfo config = new ConfigInfo();
        public CauseActionInfo causeaction = new CauseActionInfo();
        public List<string> Evidences = new List<string>();
        public List<string> Imgs = new List<string>();
    }
}
