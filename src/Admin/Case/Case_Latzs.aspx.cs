/*
 * Prepares the Latzs page. When the request id is non-zero, it loads the case, its Latzs record
 * and the pictures filed under the "Case_Latzs" key. Config record 1 and the cause-from list are
 * loaded for every request. The contact block always comes from ConfigBLL.GetContact, which is fed
 * the DepartIDs of a department record.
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
    public class Case_Latzs : BaseAdmin
    {
        public CaseInfo info = new CaseInfo();
        public CaseLatzsInfo entity = new CaseLatzsInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        public List<string> List = new List<string>();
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
                entity = CaseLatzsDAL.FindOneByCaseID(id);
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
            // The department is the case's own when an id is given. Otherwise it is the current
            // admin's, so a page opened without a case still gets a contact.
            var DepartID = id == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            var DepartIDs = DepartDAL.FindOneByID(DepartID).DepartIDs;
            contact = ConfigBLL.GetContact(DepartIDs);
        }
    }
}
