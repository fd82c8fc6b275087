/*
 * An admin page class on BaseAdmin with an empty Page_Load, so it loads no page data of its own.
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
    namespace Admin.Ad
    {
        public class TeacherSelect : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
            }
        }
    }
}
