/*
 * Passes the request's Path straight to Common.CreateEwm, with no domain or page added, and keeps
 * the result in QrCode.
 */
using System;
using System.Web.UI;

using Util;

namespace UI
{
    namespace Admin.Case
    {
        public class VoiceEwm : Page
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                string Path = JobRequest.GetRequestString("Path");
                QrCode = Common.CreateEwm(Path);
            }

            public string QrCode = "";
        }
    }
}
