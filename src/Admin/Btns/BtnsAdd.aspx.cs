/*
 * Fills the button edit form. It loads the BtnsInfo for a nonzero id, or, for a new button, sets
 * the colour "#34A8FF" and the Sort value that CommonDAL.MaxSort gives for "m_btns".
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
    namespace Admin.Btns
    {
        public class BtnsAdd : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                var id = JobRequest.GetRequestInt("id");
                if (id != 0)
                {
                    info = BtnsDAL.FindOneByID(id);
                }
                else
                {
                    info.Color = "#34A8FF";
                    info.Sort = CommonDAL.MaxSort("m_btns");
                }
            }

            public BtnsInfo info = new BtnsInfo();
        }
    }
}
