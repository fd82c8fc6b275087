/*
 * Every request loads the cause-from list and config record 1. With a nonzero query-string id, the
 * page loads the case and builds a two-paragraph reminder in auto_str1 from the case's dates and
 * numbers and the configured bank name and account.
 */
using System;

namespace UI.Admin.Case {


    public class ReminderNoticePage2:BLL.BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {
            causefromlist = DAL.CauseFromDAL.FindAll();
            config = DAL.ConfigDAL.FindOneByID( 1 );

            int id = Util.JobRequest.GetRequestInt( "id" );
            if( id != 0 ) {
                info = BLL.CaseBLL.FindOneByID( id );

                // The decision date and the document year both come from info.CreateDate, and the
                // same formatted date appears twice in this paragraph. Each paragraph is filtered
                // separately before it is appended, and only the first ends in a newline.
                auto_str1 += Util.Common.FilterChar( "       本机关于" + Util.Common.TranDateStr( info.CreateDate ) + "作出《行政处罚决定书》（" + info.DocNum + "执罚字﹝" + info.CreateDate.Year + "﹞第" + info.Num + "号），作出的行政处罚。并限你15日内履行行政处罚，将罚款缴至" + config.BankName + "（账号：" + config.BankNum + "）。" + Util.Common.TranDateStr( info.CreateDate ) + "，本机关送达该《行政处罚决定书》，但你未在期限内履行义务。依照《中华人民共和国行政处罚法》第五十一条第一款第一项之规定，对你逾期不缴纳罚款，将每日按罚款数额的3%加处罚款。依照《中华人民共和国行政强制法》第四十五条之规定，最高加处一倍的罚款，即加处罚款。\n" );
                // The second paragraph repeats config.BankName and config.BankNum from the first.
                auto_str1 += Util.Common.FilterChar( "       根据《中华人民共和国行政强制法》第五十四条之规定，现依法向你催告。请你自收到催告书之日起十日内将罚款缴至" + config.BankName + "（账号：" + config.BankNum + "）。经催告后，你仍逾期不履行义务，本机关将对罚款和加处罚款一并依法申请法院强制执行。" );
            }
        }

        public Model.CaseInfo info = new Model.CaseInfo();//案件
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public System.Collections.Generic.List<Model.CauseFromInfo> causefromlist = new System.Collections.Generic.List<Model.CauseFromInfo>();
        public System.Collections.Generic.List<string> List = new System.Collections.Generic.List<string>();
        public string auto_str1 = "";
    }
}
