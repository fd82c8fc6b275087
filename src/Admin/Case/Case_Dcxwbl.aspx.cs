/*
 * Loads a case and its list of records of this type for display. Blank ask-address and reason
 * fields are filled with generated default text. Page_Load always reads the cause-from list and
 * config row 1. Only when the "id" request value is nonzero does it load the case, the case's
 * department, the annex images and the record list. With id 0 the public fields keep their empty
 * defaults.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Dcxwbl : BaseAdmin
    {
        public Model.CaseInfo info = new Model.CaseInfo();
        public Model.CaseDcxwblInfo entity = new Model.CaseDcxwblInfo();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public List<Model.CauseFromInfo> causefromlist = new List<Model.CauseFromInfo>();
        public List<string> Imgs = new List<string>();
        public List<Model.CaseDcxwblInfo> list = new List<Model.CaseDcxwblInfo>();
		protected void Page_Load(object sender, System.EventArgs e)
        {
            causefromlist = DAL.CauseFromDAL.FindAll();
            config = DAL.ConfigDAL.FindOneByID(1);
            int id = JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                var depart = DAL.DepartDAL.FindOneByID(info.DepartID);
                // The annex key is the declaring type's name ("Case_Dcxwbl"), so renaming the
                // class changes which stored images are found.
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
                list = DAL.CaseDcxwblDAL.FindListByCaseID(id);
                foreach (var item in list)
                {
                    // Only an exactly empty string gets the default, which is built from the case
                    // department's name; the default is set on the loaded items, not written back
                    // by this code.
                    item.AskAddress = item.AskAddress == "" ? "示范县行政监察所" + depart.Name + "办公室" : item.AskAddress;
                    item.Reason = item.Reason == "" ? info.RealName + "涉嫌" + info.CauseActionName : item.Reason;
                }
            }
        }
    }
}
