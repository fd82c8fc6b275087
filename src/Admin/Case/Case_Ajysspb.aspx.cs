/*
 * Loads config record 1 and the cause-from list for the Ajysspb page. When a non-zero id is given,
 * it first records that the current admin has read this document. It then loads the case, its
 * Ajysspb record and the pictures stored under this page's class name.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Ajysspb : BaseAdmin
    {
        public CaseInfo info = new CaseInfo();
        public CaseAjysspbInfo entity = new CaseAjysspbInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();

        public List<string> List = new List<string>();

        public string auto_str1 = "";

        public List<string> Imgs = new List<string>();//图片链接列表
        protected void Page_Load(object sender, EventArgs e)
        {
            causefromlist = CauseFromDAL.FindAll();
            config = ConfigDAL.FindOneByID(1);
            var id = Util.JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                // The read mark is keyed by case id, admin ID and the class name "Case_Ajysspb".
                // It is recorded only when an id is present.
                HasReadDAL.HasRead(id, BusinessHelper.MyAdmin.ID, MethodBase.GetCurrentMethod().DeclaringType.Name);
                info = CaseBLL.FindOneByID(id);
                entity = CaseAjysspbDAL.FindOneByCaseID(id);
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
    }
}
