/*
 * Loads the park record by ID and prepares its printable parts: contact details from
 * ConfigBLL.GetContact on the department's DepartIDs string, and texts from the config row with ID
 * 1. Only ParkChuFa1 has placeholders filled, CreateDate in Chinese date units and Address;
 * ParkGaoZhi, ParkChuFa2 and ParkChuFa3 are copied as stored. With ID 0 every field keeps its
 * empty default.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Dynamic;

namespace UI.Admin.Park
{
    public class ParkDetail : BaseAdmin
    {
		public ParkInfo Info = new ParkInfo();
		public ConfigInfo Config = new ConfigInfo();
		public dynamic Contact = new ExpandoObject();
		public string ParkGaoZhi = "";
		public string ParkChuFa1 = "";
		public string ParkChuFa2 = "";
		public string ParkChuFa3 = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("ID");
			if (id != 0)
			{
				Info = ParkDAL.FindOneByID(id);
				int departid = id == 0 ? BusinessHelper.MyAdmin.DepartID : Info.DepartID;
				string DepartIDs = DepartDAL.FindOneByID(departid).DepartIDs;
				Contact = ConfigBLL.GetContact(DepartIDs);
				Config = ConfigDAL.FindOneByID(1);
				ParkGaoZhi = Config.ParkGaoZhi;
				ParkChuFa1 = Config.ParkChuFa1.Replace("{{CreateDate}}", Info.CreateDate.ToString("yyyy年MM月dd日HH时mm分")).Replace("{{Address}}", Info.Address);
				ParkChuFa2 = Config.ParkChuFa2;
				ParkChuFa3 = Config.ParkChuFa3;
			}
		}

	}
}
