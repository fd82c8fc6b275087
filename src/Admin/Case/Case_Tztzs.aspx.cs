/*
 * Every request loads the cause-from list and config record 1. With a nonzero query-string id, the
 * page loads the case, this form's record and its annex images. It always resolves contact details
 * for the markup through ConfigBLL.GetContact.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;

namespace UI.Admin.Case {
    public class Case_Tztzs:BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {
            causefromlist = CauseFromDAL.FindAll();
            config = ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = CaseBLL.FindOneByID( id );
                entity = CaseTztzsDAL.FindOneByCaseID( id );
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod( id,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name ).ImgList;
            }
            // Uses the case's DepartID once a case is loaded. With id 0, info is the empty
            // CaseInfo, so the current admin's department is used. That department's DepartIDs
            // string selects the contact details.
            int DepartID = id == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            string DepartIDs = DepartDAL.FindOneByID( DepartID ).DepartIDs;
            contact = ConfigBLL.GetContact( DepartIDs );

        }
        public CaseInfo info = new CaseInfo();//案件
        public CaseTztzsInfo entity = new CaseTztzsInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();

        public List<string> List = new List<string>();

        public dynamic contact = new ExpandoObject();
        public List<string> Imgs = new List<string>();
    }
}
