/*
 * Prepares the Case_Byxzcfjds decision page. It loads the config, cause sources and, for a
 * non-zero id, the case, its record, the cause action texts and annex images. The record's Sheet
 * text is split into SheetList, and contact details come from the case's department, or the
 * admin's when no id is given.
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
    public partial class Case_Byxzcfjds : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            causefromlist = CauseFromDAL.FindAll();
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseByxzcfjdsDAL.FindOneByCaseID(ID);
                causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
                auto_str1 = causeaction.Violated;
                auto_str2 = causeaction.LegalBasis;
                // The annex key is this class's own name, "Case_Byxzcfjds", taken through
                // reflection on the declaring type of Page_Load. Renaming the class changes which
                // annex record is read.
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
            // Only an exact empty string takes this branch. It yields two blank slots, the same
            // count a stored "a&b" would give after the split below. A stored "a&b&c" gives three
            // entries, so the count follows the saved data.
            if (entity.Sheet == "")
            {
                SheetList.Add("");
                SheetList.Add("");
            }
            else {
                SheetList = entity.Sheet.Split('&').ToList();  
            }
            // Uses info.DepartID only when a case was loaded. With id 0 the admin's own department
            // is used instead.
            var DepartID = ID == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            var DepartIDs = DepartDAL.FindOneByID(DepartID).DepartIDs;
            contact = ConfigBLL.GetContact(DepartIDs);
        }
        public CaseInfo info = new CaseInfo();
        public CaseByxzcfjdsInfo entity = new CaseByxzcfjdsInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        public List<string> List = new List<string>();
        public CauseActionInfo causeaction = new CauseActionInfo();
        public dynamic contact = new System.Dynamic.ExpandoObject();
        public string auto_str1 = "";
        public string auto_str2 = "";
        public List<string> SheetList = new List<string>();
        public List<string> Imgs = new List<string>();
    }
}
