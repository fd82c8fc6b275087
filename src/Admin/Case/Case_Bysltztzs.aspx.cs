/*
 * Holds two document pages for a case; each loads the case, its document record and its images
 * from the request id. Images are looked up by case ID together with the page's own class name,
 * through MethodBase.GetCurrentMethod().DeclaringType.Name, so each document type reads its own
 * annex set. With id 0 the fields keep their empty defaults.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Dynamic;
using Model;
using DAL;
using BLL;
using Util;

namespace UI
{
    namespace Admin.Case
    {
        public class Case_Bysltztzs : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                causefromlist = CauseFromDAL.FindAll();
                config = ConfigDAL.FindOneByID(1);
                int id = JobRequest.GetRequestInt("id");
                if (id != 0)
                {
                    info = CaseBLL.FindOneByID(id);
                    entity = NonAcceptanceNoticeDAL.FindOneByCaseID(id);
                    InvestigationReport = InvestigationReportDAL.FindOneByCaseID(id);
                    Imgs = AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
                }
                // Contact data is loaded whether or not a case id was given.
                contact = ConfigBLL.GetContact("");
            }

            public CaseInfo info = new CaseInfo();
            public CaseBysltztzsInfo entity = new CaseBysltztzsInfo();
            public CaseAjdczjbgInfo InvestigationReport = new CaseAjdczjbgInfo();
            public ConfigInfo config = new ConfigInfo();
            public dynamic contact = new ExpandoObject();
            public List<string> Imgs = new List<string>();
            public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        }

        /// <summary>
        /// A second document page for a case. It reads its document entity through CaseQzzxsqsDAL
        /// and also loads the case's cause action.
        /// </summary>
        public class Case_Qzzxsqs : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                causefromlist = CauseFromDAL.FindAll();
                config = ConfigDAL.FindOneByID(1);
                int id = JobRequest.GetRequestInt("id");
                if (id != 0)
                {
                    info = CaseBLL.FindOneByID(id);
                    entity = CaseQzzxsqsDAL.FindOneByCaseID(id);
                    causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
                    Imgs = AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
                    // Builds the document number text from DocNum, the year of OrderDate and Num.
                    // For example, D, year Y and number N give "D罚决字〔Y〕第 N 号".
                    auto_str2 = info.DocNum + "罚决字〔" + info.OrderDate.Year + "〕第 " + info.Num + " 号";
                }
            }
            public CaseInfo info = new CaseInfo();
            public ConfigInfo config = new ConfigInfo();
            public CaseQzzxsqsInfo entity = new CaseQzzxsqsInfo();
            public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
            public CauseActionInfo causeaction = new CauseActionInfo();
            public List<string> Imgs = new List<string>();
            public string auto_str1 = "";
            public string auto_str2 = "";
        }
    }
}
