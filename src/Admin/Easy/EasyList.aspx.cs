using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace UI.Admin.Easy
{
    public class EasyList : BaseAdmin
    {
		public int Type = 0;
		public List<DepartInfo> departlist = new List<DepartInfo>();
		protected void Page_Load(object sender, EventArgs e)
		{
			// Only the first character of Type is used, so "1abc" reads as 1; a missing or empty Type reads as 0.
			Type = DataConvert.ToInt((Request["Type"] ?? "").PadRight(1).Substring(0, 1));
			// Hidden departments are left out of the filter choices.
			departlist = DepartDAL.FindAll().Where(x => x.IsShow == 1).ToList();//只绑定显示的地方
		}
	}
}
