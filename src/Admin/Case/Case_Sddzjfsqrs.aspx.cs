/*
 * Loads the config and, for a non-zero id, the case, its Case_Sddzjfsqrs record and the annex
 * images. With id 0 only the config is fetched.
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
    public partial class Case_Sddzjfsqrs : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseSddzjfsqrsDAL.FindOneByCaseID(ID);
                // Resolves to "Case_Sddzjfsqrs", the declaring type of Page_Load, so the annex key
                // follows the class name.
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
        public CaseInfo info = new CaseInfo();
        public CaseSddzjfsqrsInfo entity = new CaseSddzjfsqrsInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<string> Imgs = new List<string>();
    }
}
