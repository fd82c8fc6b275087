/*
 * Loads all cause types for the form and either the existing cause action by id or a new one
 * numbered one past EasyCauseActionDAL.FindMaxNum.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Collections.Generic;

namespace UI.Admin.EasyCauseAction
{
    public class EasyCauseActionAdd : BaseAdmin
    {
		public EasyCauseActionInfo info = new EasyCauseActionInfo();
		public List<CauseTypeInfo> causetypelist = new List<CauseTypeInfo>();
		protected void Page_Load(object sender, EventArgs e)
		{
			causetypelist = CauseTypeDAL.FindAll();
			int id = JobRequest.GetRequestInt("id");
			if (id != 0) {
				info = EasyCauseActionDAL.FindOneByID(id);
			} else {
				// If the highest stored Num is 12, the new record is offered Num 13.
				info.Num = EasyCauseActionDAL.FindMaxNum() + 1;
			}
		}
	}
}
