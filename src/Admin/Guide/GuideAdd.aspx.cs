/*
 * Loads the guide record named by the id query value; when id is 0, info stays a new GuideInfo.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;

namespace UI.Admin.Guide
{
    public class GuideAdd : BaseAdmin
    {
		public GuideInfo info = new GuideInfo();
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			if(id != 0) {
				info = GuideDAL.FindOneByID(id);
			}
		}
	}
}
