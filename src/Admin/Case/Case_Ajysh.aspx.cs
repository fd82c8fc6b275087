using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Ajysh : BaseAdmin
    {
        public CaseInfo info = new CaseInfo();
        public CaseAjyshInfo entity = new CaseAjyshInfo();
        public CaseLaspbInfo laspb = new CaseLaspbInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        public CauseActionInfo causeaction = new CauseActionInfo();
        public List<object> SheetList = new List<object>();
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
                entity = CaseAjyshDAL.FindOneByCaseID(id);
                laspb = CaseLaspbDAL.FindOneByCaseID(id);
                causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
            // With no case loaded, the contact block falls back to the current user's department
            // instead of the case's department.
            var DepartID = id == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            var DepartIDs = DepartDAL.FindOneByID(DepartID).DepartIDs;
            contact = ConfigBLL.GetContact(DepartIDs);
            // Sheet holds entries separated by '&', each with four '@'-separated fields: name,
            // count, source, remark. With no case, Sheet comes from a fresh entity.
            var arr = entity.Sheet.Split('&');
            if (arr.Length > 0)
            {
                foreach (var item in arr)
                {
                    dynamic tmp = new ExpandoObject();
                    var arr2 = item.Split('@');
                    // Entries without exactly four fields are dropped silently, so an '@' inside a
                    // field discards that whole row.
                    if (arr2.Length == 4)
                    {
                        tmp.Name = arr2[0];
                        tmp.Count = arr2[1];
                        tmp.From = arr2[2];
                        tmp.Bak = arr2[3];
                        SheetList.Add(tmp);
                    }
                }
            }
            // Pads with blank rows up to ten, e.g. 3 parsed rows get 7 blanks; more than ten
            // parsed rows are kept and none are added.
            if (SheetList.Count < 10)
            {
                var now = SheetList.Count;
                for (int i = 0; i < 10 - now; i++)
                {
                    dynamic tmp = new ExpandoObject();
                    tmp.Name = "";
                    tmp.Count = "";
                    tmp.From = "";
                    tmp.Bak = "";
                    SheetList.Add(tmp);
                }
            }
        }
    }
}
