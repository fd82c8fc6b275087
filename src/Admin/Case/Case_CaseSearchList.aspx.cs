/*
 * Supplies the case search page with cause actions, users and the departments it may filter by.
 * Only departments with IsShow equal to 1 are offered. A signed-in admin whose department carries
 * a DepartIDs list other than "0" is restricted to those departments, and departid is preset to
 * the admin's department.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Linq;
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
    public partial class CaseSearchList : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            causeactionlist = CauseActionDAL.FindAll();
            departlist = DepartDAL.FindAll().Where(x => x.IsShow == 1).ToList();
            userlist = UserDAL.FindAll();
            depart = DepartDAL.FindOneByID(BusinessHelper.MyAdmin.DepartID);
            // "0" leaves every visible department and departid at 0. Any other value is read as a
            // comma-separated ID list: "3,7" keeps only departments 3 and 7, matched by exact
            // string comparison of each piece against ID.ToString().
            if (depart.DepartIDs != "0")
            {
                departid = BusinessHelper.MyAdmin.DepartID;
                departlist = departlist.Where(x => depart.DepartIDs.Split(',').Contains(x.ID.ToString())).ToList();
            }
        }
        public List<CauseActionInfo> causeactionlist = new List<CauseActionInfo>();
        public List<DepartInfo> departlist = new List<DepartInfo>();
        public List<UserInfo> userlist = new List<UserInfo>();
        public DepartInfo depart = new DepartInfo();
        public int departid = 0;
    }
}
