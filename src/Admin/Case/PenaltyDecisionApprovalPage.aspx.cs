/*
 * For a nonzero query-string id, loads the case, this approval record, the filing form, the
 * investigation report, the prior notice and the cause action, and marks the approval read. It
 * then fills the record's Fact, Inform and CBRYJ, each only when it is empty, from those records.
 * Images and read tracking both use the key "Case_Xzcfjdspb". Config record 1 loads on every
 * request.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Web;

namespace UI.Admin.Case {
    public class PenaltyDecisionApprovalPage:BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {
            config = ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = CaseBLL.FindOneByID( id );
                entity = CaseXzcfjdspbDAL.FindOneByCaseID( id );
                laspb = CaseLaspbDAL.FindOneByCaseID( id );
                InvestigationReport = InvestigationReportDAL.FindOneByCaseID( id );
                // Loads the same investigation report a second time. The defaults below read this
                // local copy, and the page exposes the InvestigationReport field.
                CaseAjdczjbgInfo ajdczjbg = InvestigationReportDAL.FindOneByCaseID( id );
                CaseXzcfgzspbInfo xzcfgzspb = CaseXzcfgzspbDAL.FindOneByCaseID( id );
                CaseXzcfsxgzsInfo xzcfsxgzs = CaseXzcfsxgzsDAL.FindOneByCaseID( id );

                AdminInfo admin = AdminDAL.FindOneByID( info.AdminID );
                // Replaces the current admin's DepartName with the department name of the admin
                // who recorded the case.
                BLL.BusinessHelper.MyAdmin.DepartName = DepartDAL.FindOneByID( admin.DepartID ).Name;
                // Read tracking and the annex lookup below use the fixed key "Case_Xzcfjdspb", not
                // this class's name.
                HasReadDAL.HasRead( id,BLL.BusinessHelper.MyAdmin.ID,"Case_Xzcfjdspb" );
                causeaction = CauseActionDAL.FindOneByID( info.CauseActionID );
                // Fact is built from the filing date (LADate), the party and cause action, and the
                // prior notice's BasicCase with its end trimmed. It adds the cause action's
                // Violated and LegalBasis, the measure RangeBLL returns for its RangeID, the
                // report's Penalty wrapped by SetQuotation, and the report's Deal and Upper. The
                // whole text passes through FilterChar.
                entity.Fact = entity.Fact == "" ? Util.Common.FilterChar( "本机关于" + Util.Common.TranDateStr( info.LADate ) + "对" + info.RealName + info.CauseActionName + "立案调查。经调查，你（单位）" + Util.Common.TrimEndChar( xzcfsxgzs.BasicCase ) + "。该行为违反了" + causeaction.Violated + "的规定。依据" + causeaction.LegalBasis + "的规定进行处罚。参照" + RangeBLL.GetMeasure( causeaction.RangeID ) + Util.Common.SetQuotation( ajdczjbg.Penalty ) + "的规定，建议给予当事人" + ajdczjbg.Deal + "处以罚款人民币" + ajdczjbg.Upper + "的行政处罚。" ) : entity.Fact;
                // The prior-notice document number joins DocNum, the year of OrderDate and Num.
                entity.Inform = entity.Inform == "" ? Util.Common.FilterChar( "执法人员已经履行行政处罚告知的义务，并向当事人发放了《行政处罚事先告知书》" + info.DocNum + "罚先告字〔" + info.OrderDate.Year + "〕第" + info.Num + "号，当事人在规定期限内未提出陈述、申辩要求。" ) : entity.Inform;
                // The suggested decision repeats Deal and shows the fine as Lower with two
                // decimals plus Upper, so 300 gives 300.00.
                entity.CBRYJ = entity.CBRYJ == "" ? Util.Common.FilterChar( "拟对" + info.RealName + "作出：" + ajdczjbg.Deal + "罚款" + ajdczjbg.Lower.ToString( "0.00" ) + "元（大写：" + ajdczjbg.Upper + "）的处罚（处理）决定，建议下达决定文书。" ) : entity.CBRYJ;
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod( id,"Case_Xzcfjdspb" ).ImgList;

            }
        }

        public CaseInfo info = new CaseInfo();//案件
        public CaseXzcfjdspbInfo entity = new CaseXzcfjdspbInfo();
        public CaseLaspbInfo laspb = new CaseLaspbInfo();
        public CaseAjdczjbgInfo InvestigationReport = new CaseAjdczjbgInfo();
        public ConfigInfo config = new ConfigInfo();
        public CauseActionInfo causeaction = new CauseActionInfo();
        public List<string> Imgs = new List<string>();
    }
}
