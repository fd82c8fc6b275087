/*
 * Loads the lookup lists for the case audit list page: every cause action, the departments with
 * IsShow equal to 1, and every user. It then uses the department record of the signed-in admin to
 * decide whether that list is cut down to a fixed set of departments.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace UI.Admin.Case
{
    public class CaseAuditList : BaseAdmin
    {
        public List<CauseActionInfo> causeactionlist = new List<CauseActionInfo>();
        public List<DepartInfo> departlist = new List<DepartInfo>();
        public List<UserInfo> userlist = new List<UserInfo>();
        public DepartInfo depart = new DepartInfo();
        public int departid = 0;//各系部

        protected void Page_Load(object sender, EventArgs e)
        {
            causeactionlist = CauseActionDAL.FindAll();
            departlist = DepartDAL.FindAll().Where(x => x.IsShow == 1).ToList();
            userlist = UserDAL.FindAll();

            depart = DepartDAL.FindOneByID(BusinessHelper.MyAdmin.DepartID);
            // A DepartIDs value of "0" keeps every shown department and leaves departid at 0. Any
            // other value is read as a comma-separated id list. For example, "3,5" keeps
            // departments 3 and 5 only, and departid becomes the admin's own department.
            if (depart.DepartIDs != "0")
            {
                departid = BusinessHelper.MyAdmin.DepartID;
                // Matching compares each department ID in string form against the split entries.
                departlist = departlist.Where(x => depart.DepartIDs.Split(',').Contains(x.ID.ToString())).ToList();
            }
        }
    }
}
