/*
 * Loads the order record named by the id query value; when id is 0, info stays a new OrderInfo.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;

namespace UI.Admin.Order
{
    public class OrderAdd : BaseAdmin
    {
		public OrderInfo info = new OrderInfo();
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			if(id != 0) {
				info = OrderDAL.FindOneByID(id);
			}
		}
	}
}
