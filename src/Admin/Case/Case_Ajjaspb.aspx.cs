/*
 * Loads a case and its linked records by the query-string id and fills the page's public fields
 * for the markup to read. Every request loads the cause-from list and config record 1. With a
 * nonzero id, Page_Load also fetches the case, this form's record, the decision approval, the
 * penalty decision and the investigation report. It then marks the form read for the current admin
 * and fills each blank text field of the form record from the case and report data. With id 0
 * every field keeps its empty new instance.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;

namespace UI.Admin.Case {
    public class Case_Ajjaspb:BLL.BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {
            causefromlist = DAL.CauseFromDAL.FindAll();
            config = DAL.ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = BLL.CaseBLL.FindOneByID( id );
                entity = DAL.CaseAjjaspbDAL.FindOneByCaseID( id );
                DecisionApproval = DAL.CaseXzcfjdspbDAL.FindOneByCaseID( id );
                PenaltyDecision = DAL.CaseXzcfjdsDAL.FindOneByCaseID( id );
                InvestigationReport = DAL.InvestigationReportDAL.FindOneByCaseID( id );

                AdminInfo admin = DAL.AdminDAL.FindOneByID( info.AdminID );
                // Replaces the current admin's DepartName with the name of the department of the
                // admin who recorded the case (info.AdminID), not the viewer's own department.
                BLL.BusinessHelper.MyAdmin.DepartName = DAL.DepartDAL.FindOneByID( admin.DepartID ).Name;
                // The declaring class name is the form key, so read tracking here and the annex
                // lookup below both use "Case_Ajjaspb".
                DAL.HasReadDAL.HasRead( id,BLL.BusinessHelper.MyAdmin.ID,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name );
                causeaction = DAL.CauseActionDAL.FindOneByID( info.CauseActionID );

                DepartInfo depart = DAL.DepartDAL.FindOneByID( BLL.BusinessHelper.MyAdmin.DepartID );

                // Each default below applies only when the stored field is exactly the empty
                // string, so any saved value is kept. The abstract joins the report's BasicCase
                // and Find, the party name and the fine, and the whole text goes through
                // FilterChar. Lower is formatted with two decimals (500 gives 500.00) and Upper is
                // inserted as stored.
                entity.Abstract = entity.Abstract == "" ? Util.Common.FilterChar( "       " + InvestigationReport.BasicCase + "\n       经查明，" + InvestigationReport.Find + "结合本案，决定对" + info.RealName + "作出如下行政处罚：罚款" + InvestigationReport.Lower.ToString( "0.00" ) + "元（大写" + InvestigationReport.Upper + "）" ) : entity.Abstract;
                entity.OpenSituation = entity.OpenSituation == "" ? "在示例市政务公开网公示" : entity.OpenSituation;
                entity.Reconsider = entity.Reconsider == "" ? "无行政诉讼或行政复议情况。" : entity.Reconsider;
                // The payment date comes from the case's PayDate, formatted by TranDateStr.
                entity.ExeResult = entity.ExeResult == "" ? "当事人已于" + Util.Common.TranDateStr( info.PayDate ) + "通过银行缴纳全部罚款，该行政处罚已执行完毕。" : entity.ExeResult;
                entity.Correct = entity.Correct == "" ? "已纠正。" : entity.Correct;
                entity.CBRYJ = entity.CBRYJ == "" ? "当事人" + info.CauseActionName + "，已处理完毕，建议结案。" : entity.CBRYJ;
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod( id,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name ).ImgList;
            }
        }

        public CaseInfo info = new CaseInfo();//案件
        public CaseAjjaspbInfo entity = new CaseAjjaspbInfo();
        public CaseXzcfjdspbInfo DecisionApproval = new CaseXzcfjdspbInfo();
        public CaseXzcfjdsInfo PenaltyDecision = new CaseXzcfjdsInfo();
        public CaseAjdczjbgInfo InvestigationReport = new CaseAjdczjbgInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();

        public CauseActionInfo causeaction = new CauseActionInfo();
        public string auto_str1 = "";
        public string auto_str2 = "";
        public string[] power = new string[] { };
        public List<string> Imgs = new List<string>();
    }
}
