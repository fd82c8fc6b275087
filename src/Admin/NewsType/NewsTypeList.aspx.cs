/*
 * News type list page whose Page_Load is empty and sets no fields.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;


namespace UI.Admin.NewsType
{
    public class NewsTypeList : BaseAdmin
    {
		protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
