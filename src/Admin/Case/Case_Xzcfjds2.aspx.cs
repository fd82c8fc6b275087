/*
 * Loads the penalty decision and the records it draws on for a nonzero query-string id: the case,
 * the filing form, the prior notice, the investigation report and the cause action. It splits the
 * decision's evidence into lines and loads the decision's images. Contact details are resolved on
 * every request, from the case's department or, with id 0, the current admin's.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web;

namespace UI.Admin.Case {


    public class Case_Xzcfjds2:BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {
            config = ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = CaseBLL.FindOneByID( id );
                entity = CaseXzcfjdsDAL.FindOneByCaseID( id );
                laspb = CaseLaspbDAL.FindOneByCaseID( id );
                PriorNotice = CaseXzcfsxgzsDAL.FindOneByCaseID( id );
                InvestigationReport = InvestigationReportDAL.FindOneByCaseID( id );
                causeaction = CauseActionDAL.FindOneByID( info.CauseActionID );
                // Every "\n" is turned into "&" and the text is split on "&", so a literal "&" in
                // the evidence splits too. "a\nb&c" gives three entries, and empty evidence gives
                // one empty entry.
                Evidences = entity.Evidence.Replace( "\n","&" ).Split( '&' ).ToList();
                // Uses the fixed key "Case_Xzcfjds" rather than this class's name, so the images
                // are those attached under that key.
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod( id,"Case_Xzcfjds" ).ImgList;
            }
            int DepartID = id == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            string DepartIDs = DepartDAL.FindOneByID( DepartID ).DepartIDs;
            contact = ConfigBLL.GetContact( DepartIDs );
        }

        public CaseInfo info = new CaseInfo();//案件
        public CaseXzcfjdsInfo entity = new CaseXzcfjdsInfo();
        public CaseLaspbInfo laspb = new CaseLaspbInfo();
        public CaseXzcfsxgzsInfo PriorNotice = new CaseXzcfsxgzsInfo();
        public CaseAjdczjbgInfo InvestigationReport = new CaseAjdczjbgInfo();
        public ConfigInfo config = new ConfigInfo();
        public CauseActionInfo causeaction = new CauseActionInfo();
        public dynamic contact = new ExpandoObject();

        public List<string> Evidences = new List<string>();
        public List<string> Imgs = new List<string>();
    }
}
