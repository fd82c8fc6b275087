/*
 * Supplies the park list page with all users, only the departments whose IsShow is 1, and the
 * dynamic result of ParkDAL.FindCount for the signed-in admin's ID.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Dynamic;


namespace UI.Admin.Park
{
    public class ParkList : BaseAdmin
    {
		public List<UserInfo> userlist = new List<UserInfo>();
		public List<DepartInfo> departlist = new List<DepartInfo>();
		public dynamic ParkCount = new ExpandoObject();
		protected void Page_Load(object sender, EventArgs e)
		{
			userlist = UserDAL.FindAll();
			departlist = DepartDAL.FindAll().Where(x => x.IsShow == 1).ToList();//只绑定显示的地方
			ParkCount = ParkDAL.FindCount(BusinessHelper.MyAdmin.ID);
		}
	}
}
