/*
 * Loads config row 1 into config for the page's markup on every request.
 */
using BLL;
using System;
using System.Web.UI;

namespace UI.Admin.Config
{
    public class MemberProtocol : BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
        {
            config = DAL.ConfigDAL.FindOneByID(1);
		}
        public Model.ConfigInfo config = new Model.ConfigInfo();
    }
}
