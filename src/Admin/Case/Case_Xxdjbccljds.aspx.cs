/*
 * Every request loads the cause-from list and config record 1. With a nonzero query-string id, the
 * page loads the case, derives the violated-provision text from its cause action, and loads this
 * form's record, the matching approval record and the annex images.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Web;

namespace UI.Admin.Case {
    public class Case_Xxdjbccljds:BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {
            causefromlist = DAL.CauseFromDAL.FindAll();
            config = DAL.ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );

            if( id != 0 ) {
                info = CaseBLL.FindOneByID( id );
                Model.CauseActionInfo causeaction = DAL.CauseActionDAL.FindOneByID( info.CauseActionID );
                // The cause action's Violated text is filtered and then loses every trailing full
                // stop, so "X。。" becomes "X".
                auto_str1 = Util.Common.FilterChar( causeaction.Violated ).TrimEnd( '。' );


                entity = DAL.CaseXxdjbccljdsDAL.FindOneByCaseID( id );
                ApprovalRecord = DAL.CaseXxdjbczjspbDAL.FindOneByCaseID( id );
                // Annex images are found under the class name "Case_Xxdjbccljds".
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod( id,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name ).ImgList;

            }
        }

        public Model.CaseInfo info = new Model.CaseInfo();//案件
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public Model.CaseXxdjbccljdsInfo entity = new Model.CaseXxdjbccljdsInfo();
        public Model.CaseXxdjbczjspbInfo ApprovalRecord = new Model.CaseXxdjbczjspbInfo();
        public List<Model.CauseFromInfo> causefromlist = new List<Model.CauseFromInfo>();

        public string auto_str1 = "";
        public List<string> Imgs = new List<string>();
    }
}
