/*
 * Prepares the approval form for a case, filling each blank text field with a default sentence.
 * The defaults are built from the case, its investigation report and its cause action. Only a
 * nonzero "id" request value triggers loading. The report's penalty, deal and amounts feed both
 * Base and CBRYJ, so the report must be loaded before those defaults are built.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Xqccgzspb : BaseAdmin
    {
        public Model.CaseInfo info = new Model.CaseInfo();
        public Model.CaseXqccgzspbInfo entity = new Model.CaseXqccgzspbInfo();
        public Model.CaseAjdczjbgInfo ajdczjbg = new Model.CaseAjdczjbgInfo();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public Model.CauseActionInfo causeaction = new Model.CauseActionInfo();
        public List<Model.CauseFromInfo> causefromlist = new List<Model.CauseFromInfo>();
        public string auto_str1 = ""; public string auto_str2 = ""; public string auto_str3 = ""; public string auto_str4 = "";
        public List<string> Imgs = new List<string>();
		protected void Page_Load(object sender, EventArgs e)
        {
            config = DAL.ConfigDAL.FindOneByID(1);
            int id = JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                entity = DAL.CaseXqccgzspbDAL.FindOneByCaseID(id);
                ajdczjbg = DAL.InvestigationReportDAL.FindOneByCaseID(id);
                var admin = DAL.AdminDAL.FindOneByID(info.AdminID);
                // Overwrites DepartName on the shared BusinessHelper.MyAdmin object with the
                // department of the admin who owns the case (info.AdminID).
                BusinessHelper.MyAdmin.DepartName = DAL.DepartDAL.FindOneByID(admin.DepartID).Name;
                DAL.HasReadDAL.HasRead(id, BusinessHelper.MyAdmin.ID, MethodBase.GetCurrentMethod().DeclaringType.Name);
                causeaction = DAL.CauseActionDAL.FindOneByID(info.CauseActionID);
                // The default fact combines the discovery time (formatted to the minute), the lead
                // and assisting enforcers, the address and WFQK, followed by a fixed evidence
                // sentence.
                entity.Fact = entity.Fact==""? Common.FilterChar(Util.Common.TranMinuteStr(info.AFDate) + "，执法人员" + info.ZBRRealName + "、" + info.XBRRealNames + "巡查至" + info.AFAddress + "时，" + info.WFQK + "。"
                    + "证据一：现场勘验笔录、现场照片、现场勘验图；证据二：询问笔录。") : entity.Fact;
                entity.Opinion = entity.Opinion == "" ? Common.FilterChar("当事人对查证核实的违法行为表示认定，愿意接受行政机关的处罚。") : entity.Opinion;
                // The default basis is three numbered sections separated by "\n" and indented with
                // spaces. They are the violated rule, the legal basis, and the discretion measure
                // for the range with the case grade and report penalty.
                entity.Base = entity.Base == "" ? "       1、法律依据\n       当事人" + info.CauseActionName + "的行为违反了" + causeaction.Violated + "。"
                    + "\n       2、处罚依据\n       根据" + (causeaction.LegalBasis) + "。" +
                    "\n       3、适用的行政处罚裁量等次\n       参照" + RangeBLL.GetMeasure(causeaction.RangeID) + "该违法行为属于" + info.Grade + "等次："+ ajdczjbg.Penalty : entity.Base;
                // Lower is printed with two decimals (200 becomes "200.00"), and Upper fills the
                // written-amount slot in parentheses.
                entity.CBRYJ = entity.CBRYJ == "" ? Common.FilterChar("拟对" + info.RealName + "作出："+ajdczjbg.Deal+"罚款"+ajdczjbg.Lower.ToString("0.00")+"元（大写："+ajdczjbg.Upper+ "）的处罚（处理）决定，建议下达告知文书。") : entity.CBRYJ;
                Imgs = DAL.AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
    }
}
