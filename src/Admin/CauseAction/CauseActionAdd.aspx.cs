/*
 * Prepares the add or edit form for a cause action. The cause-type and range lists are always
 * loaded for the form's selectors. A nonzero "id" request value loads the existing record.
 * Otherwise the new record defaults to the first range and the next number.
 */
using BLL;
using System.Linq;
using Util;

namespace UI.Admin.CauseAction
{
    public class CauseActionAdd : BaseAdmin
    {
		protected void Page_Load(object sender, System.EventArgs e)
        {
            causetypelist = DAL.CauseTypeDAL.FindAll();
            rangelist = DAL.RangeDAL.FindAll();
            int id = JobRequest.GetRequestInt("id");
            if (id != 0) { info = DAL.CauseActionDAL.FindOneByID(id); }
            else {
                info.RangeID = BusinessHelper.Instance<Model.RangeInfo>(rangelist.FirstOrDefault()).ID;
                // The number is one above the current maximum, so a maximum of 12 gives 13.
                info.Num = DAL.CauseActionDAL.FindMaxNum() + 1;
            }
        }
        public Model.CauseActionInfo info = new Model.CauseActionInfo();
        public System.Collections.Generic.List<Model.CauseTypeInfo> causetypelist = new System.Collections.Generic.List<Model.CauseTypeInfo>();
        public System.Collections.Generic.List<Model.RangeInfo> rangelist = new System.Collections.Generic.List<Model.RangeInfo>();
    }
}
