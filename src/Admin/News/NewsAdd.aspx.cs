/*
 * Loads all news types for the form, then the news item by id, or for a new item a Sort from
 * CommonDAL.MaxSort on m_news.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Collections.Generic;

namespace UI.Admin.News
{
    public class NewsAdd : BaseAdmin
    {
		public NewsInfo info = new NewsInfo();
		public List<NewsTypeInfo> newstypelist = new List<NewsTypeInfo>();
		protected void Page_Load(object sender, EventArgs e)
		{
			newstypelist = NewsTypeDAL.FindAll();
			int id = JobRequest.GetRequestInt("id");
			if(id != 0) {
				info = NewsDAL.FindOneByID(id);
			} else {
				info.Sort = CommonDAL.MaxSort("m_news");
			}
		}
	}
}
