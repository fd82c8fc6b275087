/*
 * Prepares the Case_Zlxqgztzs rectification notice. It loads the config and, for a non-zero id,
 * the case, its notice record, the cause action texts and annex images. Contact details are
 * resolved from the case's department, or from the signed-in admin's when no id is given.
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
    public partial class RectificationRequestNoticePage : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseZlxqgztzsDAL.FindOneByCaseID(ID);
                causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
                // Copies the cause action's Violated and LegalBasis into strings of their own. The
                // entity's stored fields are left as they are.
                auto_str1 = causeaction.Violated;
                auto_str2 = causeaction.LegalBasis;
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, "Case_Zlxqgztzs").ImgList;
            }
            // Runs even with id 0, picking the admin's department. With a case loaded, its
            // DepartID is used, for example a case in department 9 looks up department 9.
            var DepartID = ID == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            var DepartIDs = DepartDAL.FindOneByID(DepartID).DepartIDs;
            contact = ConfigBLL.GetContact(DepartIDs);
        }
        public CaseInfo info = new CaseInfo();
        public CaseZlxqgztzsInfo entity = new CaseZlxqgztzsInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<string> List = new List<string>();
        public CauseActionInfo causeaction = new CauseActionInfo();
        
        public dynamic contact = new System.Dynamic.ExpandoObject();
        
        public string auto_str1 = "";
        public string auto_str2 = "";
        public List<string> Imgs = new List<string>();
    }
}
