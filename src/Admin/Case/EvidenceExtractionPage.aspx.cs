/*
 * Prepares the Case_Dzsjzjtqbl evidence extraction page. The config and cause sources are loaded
 * on every request. A non-zero id also loads the case, its record and annex images.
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
    public partial class EvidenceExtractionPage : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loaded before the id check, so the list is there even when no case is opened.
            causefromlist = CauseFromDAL.FindAll();
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseDzsjzjtqblDAL.FindOneByCaseID(ID);
                // The annex key is a literal, not the class name. Renaming EvidenceExtractionPage
                // leaves the lookup on "Case_Dzsjzjtqbl".
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, "Case_Dzsjzjtqbl").ImgList;
            }
        }
        public CaseInfo info = new CaseInfo();
        public CaseDzsjzjtqblInfo entity = new CaseDzsjzjtqblInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        public List<string> List = new List<string>();
        
        public string auto_str1 = "";
        public string auto_str2 = "";
        public List<string> Imgs = new List<string>();
    }
}
