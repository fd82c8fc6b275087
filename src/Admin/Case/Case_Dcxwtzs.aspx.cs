/*
 * Serves the Dcxwtzs notice page. It always loads config record 1 and the cause-from list. With a
 * non-zero id, it also loads the case, its Dcxwtzs record and its pictures. It finally resolves
 * the contact details shown on the notice from the relevant department's DepartIDs value.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Dcxwtzs : BaseAdmin
    {
        public CaseInfo info = new CaseInfo();
        public CaseDcxwtzsInfo entity = new CaseDcxwtzsInfo();

        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        public object contact = new ExpandoObject();

        public List<string> Imgs = new List<string>();//图片链接列表
        protected void Page_Load(object sender, EventArgs e)
        {
            causefromlist = CauseFromDAL.FindAll();
            config = ConfigDAL.FindOneByID(1);
            var id = Util.JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                entity = CaseDcxwtzsDAL.FindOneByCaseID(id);
                // Attachments are looked up by case id and the class name "Case_Dcxwtzs".
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
            // With no id, info is still the empty default, so the signed-in admin's department is
            // used instead of the case's.
            var DepartID = id == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            var DepartIDs = DepartDAL.FindOneByID(DepartID).DepartIDs;
            contact = ConfigBLL.GetContact(DepartIDs);
        }
    }
}
