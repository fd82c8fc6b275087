/*
 * Loads every cause action for the easy case list page to use as a filter source, on every
 * request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using Util;
using BLL;
using DAL;
using Model;

namespace UI.Admin.Case
{
    public partial class EasyList : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            causeactionlist = CauseActionDAL.FindAll();
        }
        public List<CauseActionInfo> causeactionlist = new List<CauseActionInfo>();
    }
}
