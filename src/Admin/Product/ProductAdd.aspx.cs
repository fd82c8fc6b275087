/*
 * Loads all categories both as a list and as a JSON string in categorys, then the product by id,
 * or for a new product sets ContextType to 1.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Collections.Generic;

namespace UI.Admin.Product
{
    public class ProductAdd : BaseAdmin
    {
		public ProductInfo info = new ProductInfo();
		public List<CategoryInfo> categorylist = new List<CategoryInfo>();
		public string categorys = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			categorylist = CategoryDAL.FindAll();
			categorys = SerializeHelper.ToJson(categorylist);
			if(id != 0) {
				info = ProductDAL.FindOneByID(id);
			}else{
				info.ContextType = 1;
			}
		}
	}
}
