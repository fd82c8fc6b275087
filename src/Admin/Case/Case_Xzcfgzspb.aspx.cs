/*
 * Builds the Xzcfgzspb approval page from the case, its Xzcfgzspb record, its investigation report
 * and its cause action. Four text fields of the record — Fact, Opinion, Base and CBRYJ — are
 * replaced with drafts only when they equal the empty string. Saved text is shown unchanged.
 * Nothing is loaded beyond config record 1 when the id is 0.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Xzcfgzspb : BaseAdmin
    {
        public CaseInfo info = new CaseInfo();
        public CaseXzcfgzspbInfo entity = new CaseXzcfgzspbInfo();
        public CaseAjdczjbgInfo ajdczjbg = new CaseAjdczjbgInfo();
        public ConfigInfo config = new ConfigInfo();
        public CauseActionInfo causeaction = new CauseActionInfo();
        public System.Collections.Generic.List<CauseFromInfo> causefromlist = new System.Collections.Generic.List<CauseFromInfo>();

        public string auto_str1 = "";
        public string auto_str2 = "";
        public string auto_str3 = "";
        public string auto_str4 = "";

        public System.Collections.Generic.List<string> Imgs = new System.Collections.Generic.List<string>();//图片链接列表
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);
            var id = Util.JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                entity = CaseXzcfgzspbDAL.FindOneByCaseID(id);
                ajdczjbg = InvestigationReportDAL.FindOneByCaseID(id);
                var admin = AdminDAL.FindOneByID(info.AdminID);
                // This sets DepartName on the shared BusinessHelper.MyAdmin object. The name comes
                // from the department of the admin who owns the case (info.AdminID), not the
                // viewer's own department.
                BusinessHelper.MyAdmin.DepartName = DepartDAL.FindOneByID(admin.DepartID).Name;
                // The read mark uses the class name "Case_Xzcfgzspb" with the case id and the
                // viewer's ID.
                HasReadDAL.HasRead(id, BusinessHelper.MyAdmin.ID, MethodBase.GetCurrentMethod().DeclaringType.Name);
                causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
                // The draft has three paragraphs, each started by a newline and seven spaces: the
                // report's BasicCase, then Find after "经查明，", then Evidence after "相关证据：".
                entity.Fact = entity.Fact == "" ? "       " + Util.Common.FilterChar(ajdczjbg.BasicCase) + "\n       经查明，" + Util.Common.FilterChar(ajdczjbg.Find) + "\n       相关证据：" + Util.Common.FilterChar(ajdczjbg.Evidence) : entity.Fact;
                entity.Opinion = entity.Opinion == "" ? Util.Common.FilterChar("当事人对查证核实的违法行为表示认定，愿意接受行政机关的处罚。") : entity.Opinion;
                // The draft lists the violated provision, the penalty basis, and the discretion
                // level. That level is built from RangeBLL.GetMeasure for the cause action's
                // RangeID, the case Grade, and the report's Penalty.
                entity.Base = entity.Base == "" ? "       1、法律依据" + "\n       当事人" + info.CauseActionName + "的行为违反了" + causeaction.Violated + "。" + "\n       2、处罚依据" + "\n       根据" + causeaction.LegalBasis + "。" + "\n       3、适用的行政处罚裁量等次" + "\n       参照" + RangeBLL.GetMeasure(causeaction.RangeID) + "该违法行为属于" + info.Grade + "等次：" + ajdczjbg.Penalty : entity.Base;
                // Lower is formatted with two decimals, so 500 becomes "500.00". Upper is inserted
                // as stored after "大写：".
                entity.CBRYJ = entity.CBRYJ == "" ? Util.Common.FilterChar("拟对" + info.RealName + "作出：" + ajdczjbg.Deal + "罚款" + ajdczjbg.Lower.ToString("0.00") + "元（大写：" + ajdczjbg.Upper + "）的处罚（处理）决定，建议下达告知文书。") : entity.CBRYJ;
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
    }
}
