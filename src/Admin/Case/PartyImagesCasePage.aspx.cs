/*
 * Loads the config and, for a non-zero id, the case, its Case_Zfzfyj record and the annex images.
 * It also loads one law image path per law-number field on the case, eight lookups in all. With id
 * 0 every image string stays "".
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
    public partial class PartyImagesCasePage : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);

            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
                entity = CaseZfzfyjDAL.FindOneByCaseID(ID);
                // Each lookup goes through UserDAL.FindOneByLawNum with one of the case's law
                // numbers and keeps only that user's LawImg. The eight lookups are independent, so
                // each field maps to exactly one image string.
                zbr_lawimg = UserDAL.FindOneByLawNum(info.ZBRLawNum).LawImg;
                xbr1_lawimg = UserDAL.FindOneByLawNum(info.XBRLawNum).LawImg;
                xbr2_lawimg = UserDAL.FindOneByLawNum(info.XBRLawNum2).LawImg;
                cbjg_lawimg = UserDAL.FindOneByLawNum(info.CBJGLawNum).LawImg;
                fgld_lawimg = UserDAL.FindOneByLawNum(info.FGLDLawNum).LawImg;
                dwld_lawimg = UserDAL.FindOneByLawNum(info.DWLDLawNum).LawImg;
                fzjg_lawimg = UserDAL.FindOneByLawNum(info.FZJGLawNum).LawImg;
                xzjg_lawimg = UserDAL.FindOneByLawNum(info.XZJGLawNum).LawImg;
                // A literal annex key, so the class name has no effect on which images load.
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(ID, "Case_Zfzfyj").ImgList;
            }
        }
        public CaseInfo info = new CaseInfo();
        public CaseZfzfyjInfo entity = new CaseZfzfyjInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<string> Imgs = new List<string>();
        public string zbr_lawimg = "";
        public string xbr1_lawimg = "";
        public string xbr2_lawimg = "";
        public string cbjg_lawimg = "";
        public string fgld_lawimg = "";
        public string dwld_lawimg = "";
        public string fzjg_lawimg = "";
        public string xzjg_lawimg = "";
    }
}
