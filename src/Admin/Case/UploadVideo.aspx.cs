/*
 * Reads ID, CaseID and Method from the request on a plain Page, and loads the annex with that ID
 * for the video page.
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
        public class UploadVideo : Page
        {

            protected void Page_Load(object sender, EventArgs e)
            {
                ID = JobRequest.GetRequestInt("ID");
                CaseID = JobRequest.GetRequestInt("CaseID");
                Method = JobRequest.GetRequestString("Method");
                annex = AnnexDAL.FindOneByID(ID);
            }

            public int ID = 0;
            public int CaseID = 0;
            public string Method = "";
            public AnnexInfo annex = new AnnexInfo();
        }
    }
}
