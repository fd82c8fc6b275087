/*
 * Map page; its Page_Load only reads the id query value and sets no fields.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;


namespace UI.Admin.Park
{
    public class Map : BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
		}
	}
}
