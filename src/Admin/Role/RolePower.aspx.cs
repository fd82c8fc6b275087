/*
 * Prepares the permission editor for a role: the menus the signed-in admin may grant, their
 * top-level entries, all buttons, and the edited role's current permission tokens. Both Power
 * strings are split on commas into tokens such as menu-5.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace UI.Admin.Role
{
    public class RolePower : BaseAdmin
    {
		public RoleInfo info = new RoleInfo();
		public List<MenuInfo> menulist = new List<MenuInfo>();
		public List<MenuInfo> parentlist = new List<MenuInfo>();
		public List<BtnsInfo> btnslist = new List<BtnsInfo>();
		public string[] powerlist = new string[] { };
		public string[] power = new string[] { };
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			// The admin's own role sets what can be granted: a menu appears only if the admin
			// holds its menu-ID token.
			powerlist = RoleDAL.FindOneByID(BusinessHelper.MyAdmin.RoleID).Power.Split(new char[] { ',' });
			// Admin ID 1 skips the token check and sees every menu; for both branches the menu
			// named 菜单管理 is left out.
			if (BusinessHelper.MyAdmin.ID == 1)
			{
				menulist = MenuDAL.FindAll().Where(x => x.Name != "菜单管理").ToList();
			}
			else
			{
				menulist = MenuDAL.FindAll().Where(x => x.Name != "菜单管理" && powerlist.Contains("menu-" + x.ID)).ToList();
			}
			// Parents are taken from the already filtered list, so a top-level menu the admin
			// lacks is not shown.
			parentlist = menulist.Where(x => x.ParentID == 0).ToList();
			btnslist = BtnsDAL.FindAll();
			if (id != 0) {
				info = RoleDAL.FindOneByID(id);
				// Without an id, power stays an empty array and no entry counts as granted.
				power = info.Power.Split(new char[] { ',' });
			}
		}

	}
}
