/*
 * Loads the record named by id and, when its EBill value is non-empty, puts it as the src of an
 * img tag in EBillContext for the page to render.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;

namespace UI.Admin.Easy
{
    public class EBill : BaseAdmin
    {
		public EasyInfo info = new EasyInfo();
		public string EBillContext = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			info = EasyDAL.FindOneByID(id);
			if (info.EBill != "")
			{
				EBillContext = string.Format("<img src=\"{0}\"/>", info.EBill);
			}
		}
	}
}
