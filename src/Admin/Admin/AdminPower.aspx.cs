/*
 * Builds the permission editor for one admin. It works out which menus the signed-in admin may
 * grant, then which permissions the target admin already holds. The grantable set comes from the
 * signed-in admin's own Power string, or from their role's Power string when their own is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using DAL;
using BLL;
using Util;

namespace UI
{
    namespace Admin.Admin
    {
        public class AdminPower : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                int id = JobRequest.GetRequestInt("id");
                powerlist = RoleDAL.FindOneByID(BusinessHelper.MyAdmin.RoleID).Power.Split(',');
                string adminpower = AdminDAL.FindOneByID(BusinessHelper.MyAdmin.ID).Power;
                // An admin's own non-empty Power string replaces the role-based list. For example,
                // "menu-3,menu-7" gives powerlist {"menu-3","menu-7"}.
                if (adminpower != "")
                {
                    powerlist = adminpower.Split(',');
                }

                // Admin 1 may grant every menu except the one named "菜单管理". Others are limited to
                // menus whose "menu-"+ID appears in powerlist, so with the example above only
                // menus 3 and 7 remain.
                if (BusinessHelper.MyAdmin.ID == 1)
                {
                    menulist = MenuDAL.FindAll().Where(x => x.Name != "菜单管理").ToList();
                }
                else
                {
                    menulist = MenuDAL.FindAll().Where(x => x.Name != "菜单管理" && powerlist.Contains("menu-" + x.ID)).ToList();
                }
                parentlist = menulist.Where(x => x.ParentID == 0).ToList();
                btnslist = BtnsDAL.FindAll();
                info = AdminDAL.FindOneByID(id);
                if (id != 0)
                {
                    power = info.Power.Split(',');
                }
                // When the target admin has no Power string of their own, the checked items fall
                // back to their role's Power string.
                if (info.Power == "")
                {
                    var role = RoleDAL.FindOneByID(info.RoleID);
                    power = role.Power.Split(',');
                }
            }

            public AdminInfo info = new AdminInfo();
            public List<MenuInfo> menulist = new List<MenuInfo>();
            public List<MenuInfo> parentlist = new List<MenuInfo>();
            public List<BtnsInfo> btnslist = new List<BtnsInfo>();
            public string[] powerlist = new string[] { };
            public string[] power = new string[] { };
        }
    }
}
