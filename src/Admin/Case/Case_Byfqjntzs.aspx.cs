/*
 * Loads the case, this form's record, the investigation report, the penalty decision and the annex
 * images when the query string carries a nonzero id. Contact details are resolved on every
 * request. The contact department is the case's DepartID when an id is given, otherwise the
 * current admin's. Its DepartIDs string goes to ConfigBLL.GetContact, and the markup reads the
 * dynamic result.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;

namespace UI.Admin.Case {
    public class Case_Byfqjntzs:BLL.BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {

            causefromlist = DAL.CauseFromDAL.FindAll();
            config = DAL.ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = BLL.CaseBLL.FindOneByID( id );
                entity = DAL.CaseByfqjntzsDAL.FindOneByCaseID( id );
                InvestigationReport = DAL.InvestigationReportDAL.FindOneByCaseID( id );
                PenaltyDecision = DAL.CaseXzcfjdsDAL.FindOneByCaseID( id );
                // Annex images are looked up under this class's name, "Case_Byfqjntzs".
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod( id,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name ).ImgList;
            }
            // With id 0, info is still the empty CaseInfo and holds no loaded department, so the
            // current admin's DepartID is used instead.
            int DepartID = id == 0 ? BLL.BusinessHelper.MyAdmin.DepartID : info.DepartID;
            string DepartIDs = DAL.DepartDAL.FindOneByID( DepartID ).DepartIDs;
            contact = BLL.ConfigBLL.GetContact( DepartIDs );
        }

        public CaseInfo info = new CaseInfo();//案件
        public CaseByfqjntzsInfo entity = new CaseByfqjntzsInfo();
        public CaseAjdczjbgInfo InvestigationReport = new CaseAjdczjbgInfo();
        public CaseXzcfjdsInfo PenaltyDecision = new CaseXzcfjdsInfo();
        public ConfigInfo config = new ConfigInfo();

        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();

        public List<string> List = new List<string>();

        public dynamic contact = new ExpandoObject();
        public List<string> Imgs = new List<string>();
    }
}
