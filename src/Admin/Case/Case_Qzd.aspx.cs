/*
 * Loads the config and, for a non-zero id, the case, its Case_Qzd record and the annex images.
 * With id 0 the markup gets the field initialisers' empty objects.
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
    public partial class Case_Qzd : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseQzdDAL.FindOneByCaseID(ID);
                // The annex key is the class name "Case_Qzd", read through reflection, so renaming
                // the class changes the lookup.
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
        public CaseInfo info = new CaseInfo();
        public CaseQzdInfo entity = new CaseQzdInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<string> Imgs = new List<string>();
    }
}
