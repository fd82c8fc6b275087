/*
 * Loads every news type into newstypelist for the news list page; no other field is set.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Collections.Generic;


namespace UI.Admin.News
{
    public class NewsList : BaseAdmin
    {
		public List<NewsTypeInfo> newstypelist = new List<NewsTypeInfo>();
		protected void Page_Load(object sender, EventArgs e)
		{
			newstypelist = NewsTypeDAL.FindAll();
		}
	}
}
