/*
 * Prepares the department form: the existing record when id is nonzero, otherwise a new one whose
 * Sort comes from CommonDAL.MaxSort on m_depart.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;

namespace UI.Admin.Depart
{
    public class DepartAdd : BaseAdmin
    {
		public DepartInfo info = new DepartInfo();
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			if(id != 0) {
				info = DepartDAL.FindOneByID(id);
			} else {
				info.Sort = CommonDAL.MaxSort("m_depart");
			}
		}
	}
}
