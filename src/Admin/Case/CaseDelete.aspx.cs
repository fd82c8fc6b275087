/*
 * Prepares the case deletion form. It loads the case named by the "ID" request key, with an
 * uppercase key, and a department list without departments 1 and 2.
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
        public class CaseDelete : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                departlist = DepartDAL.FindAll();
                departlist.Remove(departlist.FirstOrDefault(x => x.ID == 1));
                departlist.Remove(departlist.FirstOrDefault(x => x.ID == 2));
                int id = JobRequest.GetRequestInt("ID");
                if (id != 0)
                {
                    info = CaseBLL.FindOneByID(id);
                    // A DeleteType of 0 counts as unset and is shown as 1, so the form always
                    // opens with a type selected.
                    if (info.DeleteType == 0)
                    {
                        info.DeleteType = 1;
                    }
                }
            }

            public CaseInfo info = new CaseInfo();
            public List<DepartInfo> departlist = new List<DepartInfo>();
        }
    }
}
