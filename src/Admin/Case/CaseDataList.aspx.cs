/*
 * Its Page_Load is empty, so this page sets no data for its markup.
 */
using System;
using System.Web.UI;

namespace UI.Admin.Case
{
    public class CaseDataList : Page
    {
		protected void Page_Load(object sender, EventArgs e)
        {

        }
	}
}
