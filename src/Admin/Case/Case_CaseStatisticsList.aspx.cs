/*
 * Supplies the case statistics page with the lookup lists it filters by: cause actions, cause
 * sources, cause types, users and visible departments, meaning those with IsShow equal to 1. The
 * department list and the preset departid follow the same restriction as the search page. The
 * restriction keys off the signed-in admin's department record.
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
    public partial class CaseStatisticsList : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            causeactionlist = CauseActionDAL.FindAll();
            causefromlist = CauseFromDAL.FindAll();
            causetypelist = CauseTypeDAL.FindAll();
            departlist = DepartDAL.FindAll().Where(x => x.IsShow == 1).ToList();
            userlist = UserDAL.FindAll();
            depart = DepartDAL.FindOneByID(BusinessHelper.MyAdmin.DepartID);//当前登录用户的数据单位
            // A DepartIDs of "0" leaves all visible departments and departid at 0.
            if (depart.DepartIDs != "0")
            {
                departid = BusinessHelper.MyAdmin.DepartID;
                // Otherwise only departments whose ID string equals one piece of the
                // comma-separated DepartIDs stay. For example, "2,5" keeps IDs 2 and 5.
                departlist = departlist.Where(x => depart.DepartIDs.Split(',').Contains(x.ID.ToString())).ToList();
            }
        }
        public List<CauseActionInfo> causeactionlist = new List<CauseActionInfo>();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        public List<CauseTypeInfo> causetypelist = new List<CauseTypeInfo>();
        public List<DepartInfo> departlist = new List<DepartInfo>();
        public List<UserInfo> userlist = new List<UserInfo>();
        public DepartInfo depart = new DepartInfo();
        public int departid = 0;
    }
}
