/*
 * Copies the Path value from the request into a public field so the player page can use it.
 */
using System;
using System.Web.UI;
using DAL;
using Model;
using BLL;
using Util;

namespace UI
{
    namespace Admin.Case
    {
        public class VideoPlayer : Page
        {

            protected void Page_Load(object sender, EventArgs e)
            {
                Path = JobRequest.GetRequestString("Path");
            }
            public string Path = "";
        }
    }
}
