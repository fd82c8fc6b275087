/*
 * For a nonzero "id" request value, loads the cause type to edit. Otherwise a new one is given a
 * sort value from CommonDAL.MaxSort on m_cause_type.
 */
using System;
using System.Web.UI;
using BLL;

namespace UI.Admin.CauseType
{
    public class CauseTypeAdd : BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
        {
            int id = Util.JobRequest.GetRequestInt("id");
            if (id != 0) { info = DAL.CauseTypeDAL.FindOneByID(id); }
            else { info.Sort = DAL.CommonDAL.MaxSort("m_cause_type"); }
        }
        public Model.CauseTypeInfo info = new Model.CauseTypeInfo();
	}
}
