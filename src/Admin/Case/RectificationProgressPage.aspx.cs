/*
 * Loads the config and, for a non-zero id, the case, all of its Case_Zlgzqkfcjl records and the
 * annex images.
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
    public partial class RectificationProgressPage : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                // A list rather than one record, since one case can have several entries. With id
                // 0 the list stays empty.
                list = CaseZlgzqkfcjlDAL.FindListByCaseID(ID);
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, "Case_Zlgzqkfcjl").ImgList;
            }
        }
        public CaseInfo info = new CaseInfo();
        public List<CaseZlgzqkfcjlInfo> list = new List<CaseZlgzqkfcjlInfo>();
        public ConfigInfo config = new ConfigInfo();
        public List<string> Imgs = new List<string>();
    }
}
