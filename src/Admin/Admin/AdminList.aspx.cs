/*
 * Supplies the admin list page with its filter lists: the departments whose IsShow is 1, and every
 * role.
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
        public class AdminList : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                departlist = DepartDAL.FindAll().Where(x => x.IsShow == 1).ToList();
                rolelist = RoleDAL.FindAll();
            }

            public List<DepartInfo> departlist = new List<DepartInfo>();
            public List<RoleInfo> rolelist = new List<RoleInfo>();
        }
    }
}
