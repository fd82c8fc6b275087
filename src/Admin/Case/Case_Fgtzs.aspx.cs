/*
 * Prepares the Case_Fgtzs page with the config and cause sources on every request. For a non-zero
 * id it also loads the case, its Case_Fgtzs record, the case's cause action and the annex images.
 * The cause action lookup reads info.CauseActionID, so it has to follow the case lookup.
 */
using System;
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
    public partial class Case_Fgtzs : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            causefromlist = CauseFromDAL.FindAll();
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseFgtzsDAL.FindOneByCaseID(ID);
                causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
                // The annex key comes from this class's name via reflection, so it resolves to
                // "Case_Fgtzs". Renaming the class would read a different annex record.
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
        public CaseInfo info = new CaseInfo();
        public CaseFgtzsInfo entity = new CaseFgtzsInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        public List<string> List = new List<string>();
        public CauseActionInfo causeaction = new CauseActionInfo();
        public List<string> Imgs = new List<string>();
    }
}
