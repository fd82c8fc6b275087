/*
 * Loads the attachments for one case and one Method key from the request. The first annex's
 * comma-separated Path becomes the image list, and the other annexes are split by Type into audio
 * and video lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using DAL;
using BLL;
using Util;

namespace UI
{
    namespace Admin.Case
    {
        public class UploadImg : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                CaseID = JobRequest.GetRequestInt("CaseID");
                Method = JobRequest.GetRequestString("Method");
                config = ConfigDAL.FindOneByID(1);
                annex = AnnexDAL.FindOneByCaseIDAndMethod(CaseID, Method);
                info = CaseBLL.FindOneByID(CaseID);
                var annexlist = AnnexDAL.FindListByCaseIDAndMethod(CaseID, Method);
                // Annexes of Type 2 go to AudioList and those of Type 3 to VideoList. Other types
                // are not listed.
                AudioList = annexlist.Where(x => x.Type == 2).ToList();
                VideoList = annexlist.Where(x => x.Type == 3).ToList();
                // An empty Path leaves Imgs as an empty list, instead of a list holding one empty
                // string.
                if (annex.Path != "")
                {
                    Imgs = annex.Path.Split(',').ToList();
                }
                Back = annex.Back;
            }

            public CaseInfo info = new CaseInfo();
            public ConfigInfo config = new ConfigInfo();
            public AnnexInfo annex = new AnnexInfo();
            public List<AnnexInfo> AudioList = new List<AnnexInfo>();
            public List<AnnexInfo> VideoList = new List<AnnexInfo>();
            public List<string> Imgs = new List<string>();
            public int CaseID = 0;
            public string Method = "";
            public string Back = "";

        }
    }
}
