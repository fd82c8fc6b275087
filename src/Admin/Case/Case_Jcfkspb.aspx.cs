/*
 * Loads a case and its approval record and list for display. It counts the case's illegal-act
 * number, marks the document as read for the current admin, and builds the preset "violated"
 * sentence in auto_str1. Everything after the config and cause-from reads runs only for a nonzero
 * "id" request value. auto_str3 is left at its empty default.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Jcfkspb : BaseAdmin
    {
        public Model.CaseInfo info = new Model.CaseInfo();
        public Model.CaseJcfkspbInfo entity = new Model.CaseJcfkspbInfo();
        public List<Model.CaseJcfkspbInfo> list = new List<Model.CaseJcfkspbInfo>();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public List<Model.CauseFromInfo> causefromlist = new List<Model.CauseFromInfo>();
        public string auto_str1 = ""; public string auto_str2 = ""; public string auto_str3 = "";
        public int number = 0;
        public List<string> Imgs = new List<string>();
		protected void Page_Load(object sender, EventArgs e)
        {
            causefromlist = DAL.CauseFromDAL.FindAll();
            config = DAL.ConfigDAL.FindOneByID(1);
            int id = JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                entity = DAL.CaseJcfkspbDAL.FindOneByCaseID(id);
                list = DAL.CaseJcfkspbDAL.FindListByCaseID(id);
                // An empty list gets one blank record, so the markup always has a row to show.
                if (list.Count == 0) { list.Add(new Model.CaseJcfkspbInfo()); }
                number = DAL.CaseDAL.FindIllegalNumber(info);
                var causeaction = DAL.CauseActionDAL.FindOneByID(info.CauseActionID);
                // Records a read for the current admin on this case, keyed by the class name. It
                // runs on every load with a nonzero id.
                DAL.HasReadDAL.HasRead(id, BusinessHelper.MyAdmin.ID, MethodBase.GetCurrentMethod().DeclaringType.Name);
                // Trim('。') strips full stops from both ends of Violated before exactly one is
                // appended. For example, "第十条。" becomes "违反了第十条。" with no doubled stop.
                auto_str1 = Common.FilterChar("违反了"+causeaction.Violated.Trim('。')+"。");
                auto_str2 = "";
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
		}
    }
}
