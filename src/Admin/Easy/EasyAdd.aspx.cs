/*
 * Fills the form's lookup lists, all cause actions and all users for zxbrlist, and loads the
 * record when id is nonzero. DepartID comes from the loaded record, or for a new record from the
 * signed-in admin's department through BusinessHelper.MyAdmin.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Collections.Generic;

namespace UI.Admin.Easy
{
    public class EasyAdd : BaseAdmin
    {
		public EasyInfo info = new EasyInfo();
		public List<EasyCauseActionInfo> causeactionlist = new List<EasyCauseActionInfo>();
		public List<UserInfo> userlist = new List<UserInfo>();
		public List<UserInfo> zxbrlist = new List<UserInfo>();
		public int DepartID = 0;
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			causeactionlist = EasyCauseActionDAL.FindAll();
			zxbrlist = UserDAL.FindAll();
			if (id != 0) {
				info = EasyDAL.FindOneByID(id);
				DepartID = info.DepartID;
			}
			else {
				DepartID = BusinessHelper.MyAdmin.DepartID;
			}
		}
	}
}
