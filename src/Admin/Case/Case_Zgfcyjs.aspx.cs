/*
 * Loads the config and, for a non-zero id, the case, its Case_Zgfcyjs record, the case's
 * rectification notice and the annex images. This lets the page show the earlier notice alongside
 * the new record.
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
    public partial class Case_Zgfcyjs : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseZgfcyjsDAL.FindOneByCaseID(ID);
                // The notice is the same Case_Zlxqgztzs record that RectificationRequestNoticePage
                // loads as its entity. It is read-only context here.
                RectificationNotice = CaseZlxqgztzsDAL.FindOneByCaseID(ID);
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
        public CaseInfo info = new CaseInfo();
        public CaseZgfcyjsInfo entity = new CaseZgfcyjsInfo();
        public CaseZlxqgztzsInfo RectificationNotice = new CaseZlxqgztzsInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<string> List = new List<string>();
        public List<string> Imgs = new List<string>();
    }
}
