using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;

namespace UI.Admin.Case {
    /// <summary>
    /// Code-behind for the demand notice page: builds the demand text from the penalty decision
    /// date, case numbers, offence and fine, and the agency's bank and contact settings.
    /// </summary>
    public class DemandNoticePage:BLL.BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {

            config = DAL.ConfigDAL.FindOneByID( 1 );
            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = BLL.CaseBLL.FindOneByID( id );
                // This is a list, unlike the other documents, because a case can hold several
                // Xzjdlxcgs records.
                list = DAL.CaseXzjdlxcgsDAL.FindListByCaseID( id );

                PenaltyDecision = DAL.CaseXzcfjdsDAL.FindOneByCaseID( id );
                InvestigationReport = DAL.InvestigationReportDAL.FindOneByCaseID( id );
                // The offence is the case's cause of action and the amount the investigation
                // report's fine in words.
                auto_str1 += string.Format( "       本机关于" + Util.Common.TranDateStr( PenaltyDecision.SaveDate ) + "作出了《" + config.ComName + "行政处罚决定书》（" + info.DocNum + "执）罚决字﹝" + info.OrderDate.Year + "﹞第" + info.Num + "号，对你（单位）" + info.CauseActionName + "的违法行为作出罚款" + InvestigationReport.Upper + "的行政处罚决定，请你（单位）自接到该决定书之日起15日内，将罚款缴至" + config.BankName + "（账号：" + config.BankNum + "）。逾期不缴纳罚款的，每日按罚款数额的3％加处罚款,但加处罚款的数额不超出罚款的数额。你（单位）签收后，在规定期限内未申请行政复议或者提起行政诉讼，又不履行本机关作出的行政决定，依照《中华人民共和国行政强制法》第三十五条的规定，本机关现催告如下：\n" );
                auto_str1 += string.Format( "       一、请于收到本催告书之日起十日内，按照上述决定书中规定的方式依法履行义务，如对履行该义务有陈述、申辩意见，请在该期限内向本机关提出，逾期不陈述、申辩的视为放弃陈述和申辩的权利。\n" );
                auto_str1 += string.Format( "       二、如无正当理由，逾期仍不履行该义务的，本机关将依据《中华人民共和国行政强制法》第五十三条、第五十四条规定，申请人民法院强制执行。\n" );
                // auto_str1 has += applied five times in one load, once per paragraph, so it never
                // starts from anything but empty.
                auto_str1 += string.Format( "       联系电话：" + config.Phone + "\n" );
                auto_str1 += string.Format( "       地 址：" + config.Address );

                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod( id,"Case_Xzjdlxcgs" ).ImgList;
            }
        }

        public CaseInfo info = new CaseInfo();//案件
        public List<Model.CaseXzjdlxcgsInfo> list = new List<Model.CaseXzjdlxcgsInfo>();
        public CaseXzcfjdsInfo PenaltyDecision = new CaseXzcfjdsInfo();
        public CaseAjdczjbgInfo InvestigationReport = new CaseAjdczjbgInfo();
        public ConfigInfo config = new ConfigInfo();

        public List<string> List = new List<string>();
        public string auto_str1 = "";
        public List<string> Imgs = new List<string>();
    }
}
