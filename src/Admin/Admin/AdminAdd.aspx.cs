/*
 * Fills the admin edit form. It loads every department and role for the pickers, then loads the
 * admin named by the request id, or sets defaults for a new admin when there is no id.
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
        public class AdminAdd : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                int id = JobRequest.GetRequestInt("id");
                departlist = DepartDAL.FindAll();
                rolelist = RoleDAL.FindAll();
                // Only the admin with ID 1 sees department 1. For everyone else that entry is
                // taken out of the picker list.
                if (BusinessHelper.MyAdmin.ID != 1)
                {
                    departlist.Remove(departlist.FirstOrDefault(x => x.ID == 1)); 
                }
                if (id != 0)
                {
                    info = AdminDAL.FindOneByID(id);
                    // The stored password is blanked before the form is built, so its value is not
                    // sent back to the page.
                    info.UserPwd = string.Empty;
                }
                else
                {
                    // A new admin starts with an empty Power string and Sex set to "男".
                    info.Power = "";
                    info.Sex = "男";
                }
            }

            public AdminInfo info = new AdminInfo();
            public List<DepartInfo> departlist = new List<DepartInfo>();
            public List<RoleInfo> rolelist = new List<RoleInfo>();
        }
    }
}
