/*
 * Prepares the decision approval form for a case. It loads the case, its approval record, the
 * filing record, the investigation report and the earlier notice approval (xqccgzspb). It marks
 * the document as read and fills blank Fact, Inform and CBRYJ fields with defaults. Loading runs
 * only for a nonzero "id" request value. The cause action is read before Fact is built because
 * Fact quotes its texts.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Xqccjdspb : BaseAdmin
    {
        public Model.CaseInfo info = new Model.CaseInfo();
        public Model.CaseXqccjdspbInfo entity = new Model.CaseXqccjdspbInfo();
        public Model.CaseLaspbInfo laspb = new Model.CaseLaspbInfo();
        public Model.CaseAjdczjbgInfo ajdczjbg = new Model.CaseAjdczjbgInfo();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public Model.CauseActionInfo causeaction = new Model.CauseActionInfo();
        public List<string> Imgs = new List<string>();
		protected void Page_Load(object sender, EventArgs e)
        {
            config = DAL.ConfigDAL.FindOneByID(1);
            int id = JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                entity = DAL.CaseXqccjdspbDAL.FindOneByCaseID(id);
                laspb = DAL.CaseLaspbDAL.FindOneByCaseID(id);
                ajdczjbg = DAL.InvestigationReportDAL.FindOneByCaseID(id);
                var ajdczjbg2 = DAL.InvestigationReportDAL.FindOneByCaseID(id);
                var xqccgzspb = DAL.CaseXqccgzspbDAL.FindOneByCaseID(id);
                var admin = DAL.AdminDAL.FindOneByID(info.AdminID);
                // Overwrites DepartName on the shared BusinessHelper.MyAdmin object with the
                // department of the case's owning admin.
                BusinessHelper.MyAdmin.DepartName = DAL.DepartDAL.FindOneByID(admin.DepartID).Name;
                DAL.HasReadDAL.HasRead(id, BusinessHelper.MyAdmin.ID, MethodBase.GetCurrentMethod().DeclaringType.Name);
                causeaction = DAL.CauseActionDAL.FindOneByID(info.CauseActionID);
                // The default fact runs in order through the facts, the violated rule, the legal
                // basis, the range measure with the report penalty wrapped by SetQuotation, the
                // deal, and the written amount (Upper).
                entity.Fact = entity.Fact == "" ? Common.FilterChar(Util.Common.TranMinuteStr(info.AFDate) + "，执法人员" + info.ZBRRealName + "，"+info.XBRRealNames+"巡查至" + info.AFAddress + "时，" + info.WFQK + "。该行为违反了" + causeaction.Violated + "的规定。"
                    + "依据" + causeaction.LegalBasis + "的规定进行处罚。参照" + RangeBLL.GetMeasure(causeaction.RangeID) + Common.SetQuotation(ajdczjbg.Penalty) + "的规定，建议给予当事人" + ajdczjbg.Deal + "处以罚款人民币" + ajdczjbg.Upper + "的行政处罚。") : entity.Fact;
                // The notice reference is built from DocNum, OrderDate's year and Num. With Num 5
                // it ends "〔<year>〕第5号".
                entity.Inform = entity.Inform == "" ? Common.FilterChar("执法人员已经履行行政处罚告知的义务，并向当事人发放了《行政处罚事先告知书》" + info.DocNum + "罚先告字〔" + info.OrderDate.Year + "〕第" + info.Num + "号，当事人在规定期限内未提出陈述、申辩要求。") : entity.Inform;
                // A blank opinion is copied from the earlier notice approval's CBRYJ.
                entity.CBRYJ = entity.CBRYJ == "" ? xqccgzspb.CBRYJ : entity.CBRYJ;
                // The annex key is this class's name.
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
		}
    }
}
