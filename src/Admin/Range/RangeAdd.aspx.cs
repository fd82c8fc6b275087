/*
 * Loads the range record named by id, or for a new range takes its Sort from CommonDAL.MaxSort on
 * m_range.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;

namespace UI.Admin.Range
{
    public class RangeAdd : BaseAdmin
    {
		public RangeInfo info = new RangeInfo();
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			if(id != 0) {
				info = RangeDAL.FindOneByID(id);
			} else {
				info.Sort = CommonDAL.MaxSort("m_range");
			}
		}
	}
}
