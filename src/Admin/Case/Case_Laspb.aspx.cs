/*
 * For a nonzero query-string id, loads the case and this form's record and marks the form read for
 * the current admin. It also gets a number from CaseDAL.FindIllegalNumber and composes three text
 * blocks for the markup: the discovery account, the violated provision and the filing
 * recommendation. Each block passes through FilterChar. With id 0 the strings stay empty and
 * number stays 0.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;

namespace UI.Admin.Case {
    public class Case_Laspb:BLL.BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {
            causefromlist = DAL.CauseFromDAL.FindAll();
            config = DAL.ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = BLL.CaseBLL.FindOneByID( id );
                entity = DAL.CaseLaspbDAL.FindOneByCaseID( id );
                number = DAL.CaseDAL.FindIllegalNumber( info );
                Model.CauseActionInfo causeaction = DAL.CauseActionDAL.FindOneByID( info.CauseActionID );


                // Read tracking uses the class name "Case_Laspb" as the form key, the same key the
                // annex lookup uses below.
                DAL.HasReadDAL.HasRead( id,BLL.BusinessHelper.MyAdmin.ID,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name );


                // AFDate is formatted by TranDateStr. Every occurrence of "涉嫌" is removed from
                // WFQK before a full stop is appended, that part is filtered, and then the whole
                // sentence is filtered again.
                auto_str1 = Util.Common.FilterChar( Util.Common.TranDateStr( info.AFDate ) + "，示例区行政监管局执法人员" + info.ZBRRealName + "，" + info.XBRRealNames + "巡查至" + info.AFAddress + "时，" + Util.Common.FilterChar( info.WFQK.Replace( "涉嫌","" ) + "。" ) );
                // Trim removes full stops from both ends of Violated and exactly one is appended,
                // so "X。" and "X" both give "X。".
                auto_str2 = Util.Common.FilterChar( causeaction.Violated.Trim( '。' ) + "。" );
                auto_str3 = Util.Common.FilterChar( "当事人" + info.RealName + "涉嫌" + info.CauseActionName + "，经初查核实，符合立案条件，建议立案。" );
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod( id,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name ).ImgList;
            }
        }

        public Model.CaseInfo info = new Model.CaseInfo();//案件
        public Model.CaseLaspbInfo entity = new Model.CaseLaspbInfo();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public List<Model.CauseFromInfo> causefromlist = new List<Model.CauseFromInfo>();
        public string auto_str1 = "";
        public string auto_str2 = "";
        public string auto_str3 = "";
        public int number = 0;
        public List<string> Imgs = new List<string>();
    }
}
