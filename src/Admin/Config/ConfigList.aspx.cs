/*
 * Its Page_Load is empty, so this page sets no data for its markup.
 */
using System;

namespace UI.Admin.Config
{
	public class ConfigList : BLL.BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
        {

        }
	}
}
