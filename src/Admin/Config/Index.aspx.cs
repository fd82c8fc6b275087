/*
 * Loads config row 1 into info for the page's markup on every request.
 */
using BLL;
using System;
using System.Web.UI;
using Util;

namespace UI.Admin.Config
{
    public class Index : BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
        {
            info = DAL.ConfigDAL.FindOneByID(1);
		}
        public Model.ConfigInfo info = new Model.ConfigInfo();
    }
}
