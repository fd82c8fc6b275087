/*
 * Loads a case and the records shown on this document, together with the related decision,
 * investigation report, execution record, cause action and annex images. Config row 1 is read on
 * every request. The rest is read only when the "id" request value is nonzero; otherwise every
 * public field keeps its empty default.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Jcfkjds : BaseAdmin
    {
        public Model.CaseInfo info = new Model.CaseInfo();
        public List<Model.CaseJcfkjdsInfo> list = new List<Model.CaseJcfkjdsInfo>();
        public Model.CaseXzcfjdsInfo xzcfjds = new Model.CaseXzcfjdsInfo();
        public Model.CaseAjdczjbgInfo ajdczjbg = new Model.CaseAjdczjbgInfo();
        public Model.CaseXzjdlxcgsInfo xzjdlxcgs = new Model.CaseXzjdlxcgsInfo();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public Model.CauseActionInfo causeaction = new Model.CauseActionInfo();
        public List<string> List = new List<string>();
        public List<string> Imgs = new List<string>();
		protected void Page_Load(object sender, EventArgs e)
        {
            config = DAL.ConfigDAL.FindOneByID(1);
            int id = JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                list = DAL.CaseJcfkjdsDAL.FindListByCaseID(id);
                // An empty result gets one blank record, so the markup always has at least one row
                // to render.
                if (list.Count == 0) { list.Add(new Model.CaseJcfkjdsInfo()); }
                xzcfjds = DAL.CaseXzcfjdsDAL.FindOneByCaseID(id);
                ajdczjbg = DAL.InvestigationReportDAL.FindOneByCaseID(id);
                xzjdlxcgs = DAL.CaseXzjdlxcgsDAL.FindOneByCaseID(id);
                causeaction = DAL.CauseActionDAL.FindOneByID(info.CauseActionID);
                // The annex key is this class's name, "Case_Jcfkjds".
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
    }
}
