/*
 * Reads all categories once, serialises the full list to JSON in categorys, and keeps only the
 * top-level ones (ParentID 0) in category1list.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace UI.Admin.Product
{
    public class ProductList : BaseAdmin
    {
		public string categorys = "";
		public List<CategoryInfo> category1list = new List<CategoryInfo>();
		protected void Page_Load(object sender, EventArgs e)
		{
			List<CategoryInfo> allcategorylist = CategoryDAL.FindAll();
			categorys = SerializeHelper.ToJson(allcategorylist);
			category1list = allcategorylist.Where(x => x.ParentID == 0).ToList();
		}
	}
}
