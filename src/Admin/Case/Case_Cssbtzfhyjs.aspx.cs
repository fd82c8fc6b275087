/*
 * Every request loads the cause-from list and config record 1. With a nonzero query-string id, the
 * page also loads the case and this form's record, records that the current admin has read the
 * form, and loads its annex images.
 */
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Web;

namespace UI.Admin.Case {
    public class Case_Cssbtzfhyjs:BLL.BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {
            causefromlist = CauseFromDAL.FindAll();
            config = ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = BLL.CaseBLL.FindOneByID( id );
                entity = CaseCssbtzfhyjsDAL.FindOneByCaseID( id );
                AdminInfo admin = AdminDAL.FindOneByID( info.AdminID );
                // Sets the current admin's DepartName to the department of the admin who recorded
                // the case, before the read is recorded.
                BLL.BusinessHelper.MyAdmin.DepartName = DepartDAL.FindOneByID( admin.DepartID ).Name;
                // The form key for both read tracking and the annex lookup is the class name,
                // "Case_Cssbtzfhyjs".
                HasReadDAL.HasRead( id,BLL.BusinessHelper.MyAdmin.ID,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name );

                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod( id,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name ).ImgList;
            }
        }

        public CaseInfo info = new CaseInfo();//案件
        public CaseCssbtzfhyjsInfo entity = new CaseCssbtzfhyjsInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        public string auto_str1 = "";
        public string auto_str2 = "";
        public string auto_str3 = "";
        public List<string> Imgs = new List<string>();
    }
}
