/*
 * Loads the role named by the id query value; when id is 0, info stays a new RoleInfo.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;

namespace UI.Admin.Role
{
    public class RoleAdd : BaseAdmin
    {
		public RoleInfo info = new RoleInfo();
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			if(id != 0) {
				info = RoleDAL.FindOneByID(id);
			}
		}
	}
}
