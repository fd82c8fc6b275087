/*
 * Prepares a discussion record for a case and splits its two long text fields into lines for the
 * markup. BasicCase defaults to the notice approval's Fact, Base and opinion. OpinionAndReason is
 * used as stored, with no default. Loading runs only when the "id" request value is nonzero.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Zdfzajjttljl : BaseAdmin
    {
        public Model.CaseInfo info = new Model.CaseInfo();
        public Model.CaseZdfzajjttljlInfo entity = new Model.CaseZdfzajjttljlInfo();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public List<Model.CauseFromInfo> causefromlist = new List<Model.CauseFromInfo>();
        public List<string> BasicCaseLines = new List<string>(); public List<string> OpinionAndReasonLines = new List<string>();
        public List<string> Imgs = new List<string>();
		protected void Page_Load(object sender, EventArgs e)
        {
            causefromlist = DAL.CauseFromDAL.FindAll();
            config = DAL.ConfigDAL.FindOneByID(1);
            int id = JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                var xzcfgzspb = DAL.CaseXzcfgzspbDAL.FindOneByCaseID(id);
                info = CaseBLL.FindOneByID(id);
                entity = DAL.CaseZdfzajjttljlDAL.FindOneByCaseID(id);
                // The three parts are joined with "\n". "，建议下达告知文书" is removed from the opinion so
                // it reads as a finished proposal.
                entity.BasicCase = entity.BasicCase == "" ? xzcfgzspb.Fact + "\n" +xzcfgzspb.Base+"\n"+ xzcfgzspb.CBRYJ.Replace("，建议下达告知文书", ""):entity.BasicCase;
                // Splitting on '\n' alone leaves any '\r' at line ends. An empty string gives one
                // empty line.
                BasicCaseLines = entity.BasicCase.Split("\n".ToCharArray()).ToList();
                OpinionAndReasonLines = entity.OpinionAndReason.Split("\n".ToCharArray()).ToList();
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
    }
}
