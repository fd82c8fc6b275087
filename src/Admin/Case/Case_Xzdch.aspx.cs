/*
 * Prepares the Case_Xzdch page. It loads the config and, for a non-zero id, the case, its record
 * and annex images. It then splits the record's Sheet into SheetList and resolves contact details
 * from the case's department, or from the signed-in admin's when no id is given.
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
    public partial class Case_Xzdch : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseXzdchDAL.FindOneByCaseID(ID);
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
            // An empty Sheet yields three blank slots, matching a stored "a&b&c". A stored value
            // is split on '&', so "x&y" gives two entries and the list length follows the saved
            // text.
            if (entity.Sheet == "")
            {
                SheetList.Add("");
                SheetList.Add("");
                SheetList.Add("");
            }
            else {
                SheetList = entity.Sheet.Split('&').ToList();  
            }
            // With no case loaded, info.DepartID would come from an empty CaseInfo, so the admin's
            // department is used instead.
            var DepartID = ID == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            var DepartIDs = DepartDAL.FindOneByID(DepartID).DepartIDs;
            contact = ConfigBLL.GetContact(DepartIDs);
        }
        public CaseInfo info = new CaseInfo();
        public CaseXzdchInfo entity = new CaseXzdchInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<string> List = new List<string>();
        public CauseActionInfo causeaction = new CauseActionInfo();
        public List<string> SheetList = new List<string>();
        public dynamic contact = new System.Dynamic.ExpandoObject();
        public List<string> Imgs = new List<string>();
    }
}
