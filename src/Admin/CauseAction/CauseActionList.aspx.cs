/*
 * Loads all cause types into causetypelist for the list page's markup.
 */
using BLL;
using System.Collections.Generic;

namespace UI.Admin.CauseAction
{
    public class CauseActionList : BaseAdmin
    {
        public List<Model.CauseTypeInfo> causetypelist = new List<Model.CauseTypeInfo>();
        protected void Page_Load(object sender, System.EventArgs e)
        {
            causetypelist = DAL.CauseTypeDAL.FindAll();
        }
    }
}
