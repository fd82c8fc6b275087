/*
 * Prepares the Case_Xcjckybl record page. The config and cause-source list are loaded on every
 * request. A non-zero id also loads the case, its record and annex images.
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
    public partial class Case_Xcjckybl : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loaded before and regardless of the id check, so the cause-source list is present
            // even for an empty form.
            causefromlist = CauseFromDAL.FindAll();
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseXcjckyblDAL.FindOneByCaseID(ID);
                // The annex key is this class's name, "Case_Xcjckybl", obtained by reflection.
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
        public CaseInfo info = new CaseInfo();
        public CaseXcjckyblInfo entity = new CaseXcjckyblInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        public List<string> List = new List<string>();
        public List<string> Imgs = new List<string>();
    }
}
