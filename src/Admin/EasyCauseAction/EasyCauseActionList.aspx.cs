/*
 * Cause action list page; its Page_Load is empty, so it sets no fields.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace UI.Admin.EasyCauseAction
{
    public class EasyCauseActionList : BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
