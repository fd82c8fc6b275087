/*
 * Loads what the Case_Xxdjbczjspb form needs for one case and exposes it to the page markup
 * through public fields. The site config with ID 1 is read on every request. A non-zero id also
 * loads the case, its form record, its cause action and its annex images. The form record's
 * SaveReason and LegalBasis are overwritten before rendering.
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
    public partial class ApprovalRequestPage : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                //标记已读
                HasReadDAL.HasRead(ID, BLL.BusinessHelper.MyAdmin.ID, "Case_Xxdjbczjspb");
                info = CaseBLL.FindOneByID(ID);
                // Must follow the case lookup, because it reads info.CauseActionID from the loaded
                // case.
                var causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
                entity = CaseXxdjbczjspbDAL.FindOneByCaseID(ID);
                // Set on every load with no IsPostBack check, so any stored SaveReason is replaced
                // by this fixed citation and LegalBasis by the cause action's Violated text.
                entity.SaveReason = "《中华人民共和国行政处罚法》第五十六条。";
                entity.LegalBasis = causeaction.Violated;
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, "Case_Xxdjbczjspb").ImgList;
            }
        }
        public CaseInfo info = new CaseInfo();
        public CaseXxdjbczjspbInfo entity = new CaseXxdjbczjspbInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<string> List = new List<string>();
        public string auto_str1 = "";
        public List<string> Imgs = new List<string>();
    }
}
