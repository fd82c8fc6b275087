/*
 * Prepares the menu form with the top-level menus (ParentID 0) as parent choices and all buttons
 * for the button permission list. A new menu defaults to shown, takes the parentid query value as
 * its parent, and gets its Sort from MaxSort counted within that parent.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Collections.Generic;

namespace UI.Admin.Menu
{
    public class MenuAdd : BaseAdmin
    {
		public MenuInfo info = new MenuInfo();
		public List<MenuInfo> parentlist = new List<MenuInfo>();
		public List<BtnsInfo> btnslist = new List<BtnsInfo>();//用于保存按钮权限
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			int parentid = JobRequest.GetRequestInt("parentid");
			parentlist = MenuDAL.FindByParentID(0);
			btnslist = BtnsDAL.FindAll();
			if(id != 0) {
				info = MenuDAL.FindOneByID(id);
			} else {
				info.IsShow = 1;
				info.ParentID = parentid;
				info.Sort = CommonDAL.MaxSort("m_menu", parentid);
			}
		}
	}
}
