/*
 * Loads all cause actions for a picker and chooses which one is shown as selected: the one named
 * by a non-zero id, otherwise one built from the first entry in the list.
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
using System.Linq;

namespace UI.Admin.Case
{
    public partial class CauseActionSelect : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            causeactionlist = CauseActionDAL.FindAll();
            var ID = JobRequest.GetRequestInt("id");
            if (ID != 0)
            {
                info = CauseActionDAL.FindOneByID(ID);
            }
            else {
                // FirstOrDefault gives null when there are no cause actions, and that null is what
                // BusinessHelper.Instance receives.
                info = BusinessHelper.Instance<CauseActionInfo>(causeactionlist.FirstOrDefault());
            }
        }
        public string causeactions = "";
        public CauseActionInfo info = new CauseActionInfo();
        public List<CauseActionInfo> causeactionlist = new List<CauseActionInfo>();
    }
}
