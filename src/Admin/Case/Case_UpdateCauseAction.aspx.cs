/*
 * Loads the case whose cause action is to be changed, leaving an empty CaseInfo when the ID is 0.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using Util;
using BLL;
using DAL;
using Model;

namespace UI.Admin.Case
{
    public partial class UpdateCauseAction : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Reads the "ID" parameter, while the other case pages here read "id".
            var ID = JobRequest.GetRequestInt("ID");
            if (ID != 0)
            {
                info = CaseBLL.FindOneByID(ID);
            }
        }
        public CaseInfo info = new CaseInfo();
    }
}
