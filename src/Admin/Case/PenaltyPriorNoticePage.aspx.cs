/*
 * For a nonzero query-string id, loads the case, this prior notice, the filing form, the
 * investigation report, the prior-notice approval and the cause action. It fills the notice's Type
 * and the findings and evidence texts, then loads the images kept under "Case_Xzcfsxgzs". Contact
 * details are resolved on every request, from the case's department or, with id 0, the current
 * admin's.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;

namespace UI.Admin.Case {
    public class PenaltyPriorNoticePage:BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {
            config = DAL.ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = BLL.CaseBLL.FindOneByID( id );
                entity = DAL.CaseXzcfsxgzsDAL.FindOneByCaseID( id );
                laspb = DAL.CaseLaspbDAL.FindOneByCaseID( id );
                InvestigationReport = DAL.InvestigationReportDAL.FindOneByCaseID( id );
                PriorNoticeApproval = DAL.CaseXzcfgzspbDAL.FindOneByCaseID( id );
                causeaction = DAL.CauseActionDAL.FindOneByID( info.CauseActionID );
                // When no Type is stored, it comes from the approval's Type with "陈述申辩" replaced
                // by "1" and "听证" by "2". So "听证" gives "2", and text matching neither passes
                // through unchanged.
                if( entity.Type == "" ) {
                   entity.Type = PriorNoticeApproval.Type.Replace( "陈述申辩",   "1" ).Replace( "听证",   "2" );
                }
                auto_str1 = InvestigationReport.Find;
                // Evidence falls back in order: this notice's own Evidence, then the report's
                // Evidence, then a fixed two-item text. Only an exact empty string moves to the
                // next choice.
                auto_str2 = entity.Evidence == "" ? ( InvestigationReport.Evidence == "" ? "证据一：现场勘验笔录和照片、现场勘验图，证明：违法地点和违法事实；\n证据二：询问笔录，证明：案件违法事实；" : InvestigationReport.Evidence ) : entity.Evidence;
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod( id,"Case_Xzcfsxgzs" ).ImgList;

            }
            // With id 0, info has no loaded department, so the current admin's DepartID selects
            // the contact details.
            int DepartID = id == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            string DepartIDs = DAL.DepartDAL.FindOneByID( DepartID ).DepartIDs;
            contact = ConfigBLL.GetContact( DepartIDs );
        }

        public Model.CaseInfo info = new Model.CaseInfo();//案件
        public Model.CaseXzcfsxgzsInfo entity = new Model.CaseXzcfsxgzsInfo();
        public Model.CaseLaspbInfo laspb = new Model.CaseLaspbInfo();
        public Model.CaseAjdczjbgInfo InvestigationReport = new Model.CaseAjdczjbgInfo();
        public Model.CaseXzcfgzspbInfo PriorNoticeApproval = new Model.CaseXzcfgzspbInfo();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public Model.CauseActionInfo causeaction = new Model.CauseActionInfo();
        public dynamic contact = new ExpandoObject();
        public string auto_str1 = "";
        public string auto_str2 = "";
        public List<string> Imgs = new List<string>();
    }
}
