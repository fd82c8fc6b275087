/*
 * Loads the admin named by the request id for a model-permission form. When that admin's
 * ModelPower is empty, the form shows the role's ModelPower instead, so an unset value inherits
 * from the role.
 */
using System;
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
        public class ModelPower : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                int id = JobRequest.GetRequestInt("id");
                if (id != 0)
                {
                    info = AdminDAL.FindOneByID(id);
                }
                if (info.ModelPower == "")
                {
                    var role = RoleDAL.FindOneByID(info.RoleID);
                    info.ModelPower = role.ModelPower;
                }
            }

            public AdminInfo info = new AdminInfo();
        }
    }
}
