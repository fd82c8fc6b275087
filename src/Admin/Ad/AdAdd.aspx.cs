/*
 * Prepares the AdInfo that an ad form shows. With a nonzero id in the request, it loads the stored
 * ad and the title of the item the ad points to. Otherwise it fills in defaults for a new ad.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using DAL;
using BLL;
using Util;

namespace UI
{
    namespace Admin.Ad
    {
        public class AdAdd : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                int id = JobRequest.GetRequestInt("id");
                if (id != 0)
                {
                    info = AdDAL.FindOneByID(id);
                    // SID is read as a news ID when Type is 1 and as a product ID when Type is 5.
                    // Any other Type leaves title as the empty string.
                    if (info.Type == 1)
                    {
                        title = NewsDAL.FindOneByID(info.SID).Title;
                    }
                    if (info.Type == 5)
                    {
                        title = ProductDAL.FindOneByID(info.SID).Name;
                    }
                }
                else
                {
                    // A new ad starts at position 1 and runs from now until the same moment one
                    // month later.
                    info.Position = 1;
                    info.BeginDate = DateTime.Now;
                    info.EndDate = DateTime.Now.AddMonths(1);
                }
            }

            public AdInfo info = new AdInfo();
            public string title = "";
        }
    }
}
