/*
 * Loads the park record for payment; when its stored PayMoney is 0, the amount shown defaults to
 * 200 for PenaltyType 1 and to 20 otherwise.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;

namespace UI.Admin.Park
{
    public class Pay : BaseAdmin
    {
		public ParkInfo info = new ParkInfo();
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			if(id != 0) {
				info = ParkDAL.FindOneByID(id);
				info.PayMoney = info.PayMoney == 0 ? (info.PenaltyType == 1 ? 200 : 20) : info.PayMoney;
			}
		}
	}
}
