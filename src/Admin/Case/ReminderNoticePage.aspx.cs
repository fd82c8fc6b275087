/*
 * Prepares the Case_Xqtgcltzs reminder notice. It loads the config and, for a non-zero id, the
 * case, its record and annex images. It splits the record's Sheet into SheetList and resolves
 * contact details from the case's or the admin's department.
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
    public partial class ReminderNoticePage : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseXqtgcltzsDAL.FindOneByCaseID(ID);
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, "Case_Xqtgcltzs").ImgList;
            }
            // Exact "" gives three blank slots, the count "a&b&c" would split into. Any stored
            // Sheet is split on '&', so the entry count follows the saved data.
            if (entity.Sheet == "")
            {
                SheetList.Add("");
                SheetList.Add("");
                SheetList.Add("");
            }
            else { SheetList = entity.Sheet.Split('&').ToList(); }
            // The admin's department stands in when no case is loaded. Otherwise the case's
            // DepartID decides whose DepartIDs reach ConfigBLL.GetContact.
            var DepartID = ID == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            var DepartIDs = DepartDAL.FindOneByID(DepartID).DepartIDs;
            contact = ConfigBLL.GetContact(DepartIDs);
        }
        public CaseInfo info = new CaseInfo();
        public CaseXqtgcltzsInfo entity = new CaseXqtgcltzsInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<string> List = new List<string>();
        public List<string> SheetList = new List<string>();
        public dynamic contact = new System.Dynamic.ExpandoObject();
        public List<string> Imgs = new List<string>();
    }
}
