/*
 * Sets up the case list filters: cause actions, visible departments, and the value
 * CaseDAL.FindMaxID returns for the signed-in admin and their department. Admins whose department
 * has a DepartIDs value other than "0" are narrowed to those departments.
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
    namespace Admin.Case
    {
        public class CaseList : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                depart = DepartDAL.FindOneByID(BusinessHelper.MyAdmin.DepartID);
                causeactionlist = CauseActionDAL.FindAll();
                departlist = DepartDAL.FindAll().Where(x => x.IsShow == 1).ToList();
                maxid = CaseDAL.FindMaxID(BusinessHelper.MyAdmin.DepartID, BusinessHelper.MyAdmin.ID);
                // A DepartIDs of "0" leaves departid at 0 and keeps every visible department. A
                // value such as "3,4" sets departid to the admin's own department and keeps only
                // departments 3 and 4.
                if (depart.DepartIDs != "0")
                {
                    departid = BusinessHelper.MyAdmin.DepartID;
                    departlist = departlist.Where(x => depart.DepartIDs.Split(',').Contains(x.ID.ToString())).ToList();
                }
            }

            public List<CauseActionInfo> causeactionlist = new List<CauseActionInfo>();
            public List<DepartInfo> departlist = new List<DepartInfo>();
            public DepartInfo depart = new DepartInfo();
            public int departid = 0;
            public int maxid = 0;
        }
    }
}
