/*
 * Makes a code image for the VideoPlayer.aspx address on Common.Domain, with the request's Path
 * appended, through Common.CreateEwm, and keeps the result in QrCode.
 */
using System;
using System.Web.UI;

using Util;

namespace UI
{
    namespace Admin.Case
    {
        public class VideoEwm : Page
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                string Path = JobRequest.GetRequestString("Path");
                QrCode = Common.CreateEwm(Common.Domain + "/Admin/Case/VideoPlayer.aspx?Path=" + Path);
            }

            public string QrCode = "";
        }
    }
}
