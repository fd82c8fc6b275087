/*
 * Its Page_Load is empty, so this page sets no data for its markup.
 */
using System;
using System.Web.UI;
using BLL;

namespace UI.Admin.CauseType
{
    public class CauseTypeList : BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
        {

        }
	}
}
