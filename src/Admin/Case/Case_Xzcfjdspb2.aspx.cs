/*
 * Prepares a second variant of the penalty-decision approval form. Its blank Fact, Base and CBRYJ
 * fields are copied from the notice approval record (xzcfgzspb), and a blank Inform gets a fixed
 * sentence. Loading runs only when the "id" request value is nonzero. The cause action, filing
 * record and config are exposed to the markup.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Xzcfjdspb2 : BaseAdmin
    {
        public Model.CaseInfo info = new Model.CaseInfo();
        public Model.CaseXzcfjdspbInfo entity = new Model.CaseXzcfjdspbInfo();
        public Model.CaseLaspbInfo laspb = new Model.CaseLaspbInfo();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public Model.CauseActionInfo causeaction = new Model.CauseActionInfo();
        public string auto_str1 = ""; public string auto_str2 = ""; public string auto_str3 = ""; public string auto_str4 = ""; public string auto_str5 = "";
        public List<string> Imgs = new List<string>();
		protected void Page_Load(object sender, EventArgs e)
        {
            config = DAL.ConfigDAL.FindOneByID(1);
            int id = JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                entity = DAL.CaseXzcfjdspbDAL.FindOneByCaseID(id);
                laspb = DAL.CaseLaspbDAL.FindOneByCaseID(id);
                var ajdczjbg = DAL.InvestigationReportDAL.FindOneByCaseID(id);
                var xzcfgzspb = DAL.CaseXzcfgzspbDAL.FindOneByCaseID(id);
                var admin = DAL.AdminDAL.FindOneByID(info.AdminID);
                // Overwrites DepartName on the shared BusinessHelper.MyAdmin object with the
                // department of the case's owning admin.
                BusinessHelper.MyAdmin.DepartName = DAL.DepartDAL.FindOneByID(admin.DepartID).Name;
                causeaction = DAL.CauseActionDAL.FindOneByID(info.CauseActionID);
                // A field counts as blank only when it equals "". Fact, Base and CBRYJ each fall
                // back independently to the matching field of the notice approval.
                entity.Fact = entity.Fact == "" ? xzcfgzspb.Fact : entity.Fact;
                entity.Base = entity.Base == "" ? xzcfgzspb.Base : entity.Base;
                entity.Inform = entity.Inform == "" ? Common.FilterChar("当事人未在规定时间内提出陈述申辩要求。") : entity.Inform;
                entity.CBRYJ = entity.CBRYJ == "" ? xzcfgzspb.CBRYJ : entity.CBRYJ;
                // The annex key is the fixed string "Case_Xzcfjdspb", not this class's name, so
                // this page shows images stored under that name.
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod(id, "Case_Xzcfjdspb").ImgList;
            }
		}
    }
}
