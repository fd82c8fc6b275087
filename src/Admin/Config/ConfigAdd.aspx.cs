/*
 * For a nonzero "id" request value, loads that config record into info. Otherwise info stays a
 * new, empty ConfigInfo.
 */
using System;
using System.Web.UI;

namespace UI.Admin.Config
{
	public class ConfigAdd : BLL.BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
        {
            int id = Util.JobRequest.GetRequestInt("id");
            if (id != 0) { info= DAL.ConfigDAL.FindOneByID(id); }
        }
        public Model.ConfigInfo info = new Model.ConfigInfo();
	}
}
