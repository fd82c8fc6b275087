/*
 * Prepares the Case_Fzshyjs review page. For a non-zero id it loads the case, its review record
 * and annex images, and fills the case's department name. A record that has never been saved gets
 * a default AuditContext.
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
    public partial class Case_Fzshyjs : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseFzshyjsDAL.FindOneByCaseID(ID);
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name).ImgList;
                // Overwrites info.DepartName in memory with the name looked up from info.DepartID.
                info.DepartName = DepartDAL.FindOneByID(info.DepartID).Name;
                // An entity ID of 0 marks a record not yet stored. Only then is AuditContext
                // preset to the eleven comma-separated items "1" through "11".
                if (entity.ID == 0)
                {
                    entity.AuditContext = "1,2,3,4,5,6,7,8,9,10,11";
                }
            }
        }
        public CaseInfo info = new CaseInfo();
        public CaseFzshyjsInfo entity = new CaseFzshyjsInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<string> Imgs = new List<string>();
    }
}
