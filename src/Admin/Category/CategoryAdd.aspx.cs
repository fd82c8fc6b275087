/*
 * Prepares the add or edit form for a category. It loads the category by id, and a positive
 * "parentid" request value overrides the stored parent. It also loads the parent. For a new
 * category it proposes the next sort value among its siblings.
 */
using BLL;
using System;
using System.Web.UI;
using Util;

namespace UI.Admin.Category
{
	public class CategoryAdd : BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
        {
            int id = JobRequest.GetRequestInt("id"); int parentid = JobRequest.GetRequestInt("parentid");
            info = DAL.CategoryDAL.FindOneByID(id);
            // For example, id 0 with parentid 3 gives ParentID 3, while parentid 0 keeps the
            // loaded record's parent.
            info.ParentID = parentid > 0 ? parentid : info.ParentID;
            parent = DAL.CategoryDAL.FindOneByID(info.ParentID);
            // ParentID 0 means top level, so the parent name is shown as "无上级".
            if (info.ParentID == 0) { parent.Name = "无上级"; }
            // Only new categories get a sort value, computed within the same parent.
            if (id == 0) { info.Sort = DAL.CommonDAL.MaxSort("m_category", info.ParentID); }
        }
        public Model.CategoryInfo info = new Model.CategoryInfo();
        public Model.CategoryInfo parent = new Model.CategoryInfo();
    }
}
