/*
 * An admin page class on BaseAdmin whose Page_Load is empty, so it loads nothing itself.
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
    namespace Admin.Btns
    {
        public class BtnsList : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
            }
        }
    }
}
