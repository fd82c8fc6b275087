/*
 * For a nonzero "id" request value, loads the cause source to edit. Otherwise the new entry is
 * given a sort value from CommonDAL.MaxSort on m_cause_from.
 */
using System;
using System.Web.UI;
using Util;
using BLL;

namespace UI.Admin.CauseFrom
{
    public class CauseFromAdd : BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
        {
            int id = JobRequest.GetRequestInt("id");
            if (id != 0) { info = DAL.CauseFromDAL.FindOneByID(id); }
            else { info.Sort= DAL.CommonDAL.MaxSort("m_cause_from"); }
       }
        public Model.CauseFromInfo info = new Model.CauseFromInfo();
	}
}
