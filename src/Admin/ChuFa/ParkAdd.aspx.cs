/*
 * Loads the park record named by the id query value for the form; when id is 0, info stays a new
 * empty ParkInfo.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;

namespace UI.Admin.ChuFa
{
    public class ParkAdd : BaseAdmin
    {
		public ParkInfo info = new ParkInfo();
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			if(id != 0) {
				info = ParkDAL.FindOneByID(id);
			}
		}
	}
}
