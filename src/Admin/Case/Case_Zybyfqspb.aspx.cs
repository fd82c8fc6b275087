/*
 * For a nonzero query-string id, records that the current admin has read this form. It then loads
 * the filing form, the investigation report, the case and this form's record, rebuilds the
 * record's Brief from the first two, and loads its annex images. Config record 1 loads on every
 * request.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Web;

namespace UI.Admin.Case {
    public class Case_Zybyfqspb:BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {
            config = ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                // The read is recorded before any record is loaded, using the class name
                // "Case_Zybyfqspb" as the key.
                HasReadDAL.HasRead( id,BLL.BusinessHelper.MyAdmin.ID,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name );
                CaseLaspbInfo laspb = CaseLaspbDAL.FindOneByCaseID( id );
                CaseAjdczjbgInfo ajdczjbg = InvestigationReportDAL.FindOneByCaseID( id );
                info = CaseBLL.FindOneByID( id );
                entity = CaseZybyfqspbDAL.FindOneByCaseID( id );

                // Brief is rebuilt on every load and overwrites any stored value. It is the filing
                // form's AJJYQK with its ending trimmed by TrimEndChar, followed by the fine:
                // Lower with two decimals (1200 gives 1200.00) and Upper in the parenthesis.
                entity.Brief = Util.Common.TrimEndChar( laspb.AJJYQK ) + "。本机关决定对你（单位）作出以下行政处罚：罚款人民币：" + ajdczjbg.Lower.ToString( "0.00" ) + "元（大写：" + ajdczjbg.Upper + "）";
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod( id,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name ).ImgList;
            }
        }

        public CaseInfo info = new CaseInfo();//案件
        public CaseZybyfqspbInfo entity = new CaseZybyfqspbInfo();
        public ConfigInfo config = new ConfigInfo();

        public List<string> List = new List<string>();
        public string auto_str1 = "";
        public List<string> Imgs = new List<string>();
    }
}
