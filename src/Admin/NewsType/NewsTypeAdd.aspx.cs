/*
 * Loads the news type named by id, or for a new one takes its Sort from CommonDAL.MaxSort on
 * m_news_type.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;

namespace UI.Admin.NewsType
{
    public class NewsTypeAdd : BaseAdmin
    {
		public NewsTypeInfo info = new NewsTypeInfo();
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("id");
			if(id != 0) {
				info = NewsTypeDAL.FindOneByID(id);
			} else {
				info.Sort = CommonDAL.MaxSort("m_news_type");
			}
		}
	}
}
