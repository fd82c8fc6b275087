/*
 * Prepares a decision document for a case by loading the case, its decision record, the prior
 * notice (xzcfsxgzs) and the cause action. Each blank text field is then filled from those
 * sources. Loading runs only when the "id" request value is nonzero. The notice and cause action
 * must be loaded before the fallbacks use them. The laspb and ajdczjbg fields keep their defaults
 * here.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using Util;

namespace UI.Admin.Case
{
    public class Case_Xqccjds : BaseAdmin
    {
        public Model.CaseInfo info = new Model.CaseInfo();
        public Model.CaseXqccjdsInfo entity = new Model.CaseXqccjdsInfo();
        public Model.CaseLaspbInfo laspb = new Model.CaseLaspbInfo();
        public Model.CaseXzcfsxgzsInfo xzcfsxgzs = new Model.CaseXzcfsxgzsInfo();
        public Model.CaseAjdczjbgInfo ajdczjbg = new Model.CaseAjdczjbgInfo();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public Model.CauseActionInfo causeaction = new Model.CauseActionInfo();
        public List<string> Evidences = new List<string>();
        public List<string> Imgs = new List<string>();
		protected void Page_Load(object sender, EventArgs e)
        {
            config = DAL.ConfigDAL.FindOneByID(1);
            int id = JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                entity = DAL.CaseXqccjdsDAL.FindOneByCaseID(id);
                xzcfsxgzs = DAL.CaseXzcfsxgzsDAL.FindOneByCaseID(id);
                causeaction = DAL.CauseActionDAL.FindOneByID(info.CauseActionID);
                // "涉嫌" is removed from WFQK so the default states the facts without it. The date
                // uses TranDateStr rather than a minute-level format.
                entity.BasicCase = entity.BasicCase == "" ? Common.FilterChar(Common.TranDateStr(info.AFDate) + "，执法人员" + info.ZBRRealName + "、" + info.XBRRealName + "巡查至" + info.AFAddress + "时，" + Common.FilterChar(info.WFQK.Replace("涉嫌", "") + "。")) : entity.BasicCase;
                // A blank evidence field falls back to the notice's evidence. This runs before the
                // split below, so the split lines come from whichever value is left.
                entity.Evidence = entity.Evidence == "" ? xzcfsxgzs.Evidence : entity.Evidence;
                // Evidence is split on both newlines and "&" into display lines, after the
                // empty-field fallback, so an empty value shows the notice's evidence.
                Evidences = entity.Evidence.Replace("\n","&").Split('&').ToList();
                // Violation and legal basis fall back to the cause action's text.
                entity.Violate = entity.Violate == "" ? causeaction.Violated : entity.Violate;
                entity.LegalBasis = entity.LegalBasis == "" ? causeaction.LegalBasis : entity.LegalBasis;
                // The punishment basis is derived from the cause action's legal basis through
                // RangeBLL.GetBase.
                entity.Base = entity.Base == "" ? RangeBLL.GetBase(causeaction.LegalBasis) : entity.Base;
                entity.Deal = entity.Deal == "" ? xzcfsxgzs.Deal : entity.Deal;
            }
        }
    }
}
