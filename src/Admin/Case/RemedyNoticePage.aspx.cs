/*
 * Config record 1 loads on every request. With a nonzero query-string id, the page loads the case,
 * this notice's record, the investigation report, the penalty decision and the images filed under
 * "Case_Zyfqjntzs". It always resolves contact details through ConfigBLL.GetContact for the
 * markup.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;

namespace UI.Admin.Case {
    public class RemedyNoticePage:BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {

            config = ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = CaseBLL.FindOneByID( id );
                entity = CaseZyfqjntzsDAL.FindOneByCaseID( id );
                InvestigationReport = InvestigationReportDAL.FindOneByCaseID( id );
                PenaltyDecision = CaseXzcfjdsDAL.FindOneByCaseID( id );


                // The annex key is the fixed string "Case_Zyfqjntzs", not this class's name
                // "RemedyNoticePage".
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod( id,"Case_Zyfqjntzs" ).ImgList;
            }

            // Uses the case's department when a case is loaded, otherwise the current admin's. Its
            // DepartIDs string selects the contact record.
            int DepartID = id == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            string DepartIDs = DepartDAL.FindOneByID( DepartID ).DepartIDs;
            contact = ConfigBLL.GetContact( DepartIDs );
        }

        public CaseInfo info = new CaseInfo();//案件
        public CaseZyfqjntzsInfo entity = new CaseZyfqjntzsInfo();
        public CaseAjdczjbgInfo InvestigationReport = new CaseAjdczjbgInfo();
        public CaseXzcfjdsInfo PenaltyDecision = new CaseXzcfjdsInfo();
        public ConfigInfo config = new ConfigInfo();

        public List<string> List = new List<string>();

        public dynamic contact = new ExpandoObject();
        public List<string> Imgs = new List<string>();
    }
}
