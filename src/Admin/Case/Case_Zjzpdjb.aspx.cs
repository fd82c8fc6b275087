/*
 * For a nonzero "id" request value, loads the case, its list of records of this type and the annex
 * images keyed by this class's name. Config row 1 is always read.
 */
using BLL;
using System.Collections.Generic;
using System.Reflection;

namespace UI.Admin.Case
{
    public class Case_Zjzpdjb : BaseAdmin
    {
        public Model.CaseInfo info = new Model.CaseInfo();
        public List<Model.CaseZjzpdjbInfo> list = new List<Model.CaseZjzpdjbInfo>();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public List<string> Imgs = new List<string>();
		protected void Page_Load(object sender, System.EventArgs e)
        {
            config = DAL.ConfigDAL.FindOneByID(1);
            int id = Util.JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                list = DAL.CaseZjzpdjbDAL.FindListByCaseID(id);
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
    }
}
