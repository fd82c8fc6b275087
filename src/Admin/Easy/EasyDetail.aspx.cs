/*
 * Builds the printable texts of one case record: it loads the record by ID, its cause action and
 * the config row with ID 1, then fills Config's templates by replacing {{...}} placeholders with
 * record fields. Results are added as members of the dynamic Texts, EasyZeGai1 to EasyZeGai3 or
 * EasyChuFa1 to EasyChuFa5. With ID 0 nothing loads and Texts stays empty.
 */
using BLL;
using DAL;
using Model;
using System;
using Util;
using System.Dynamic;

namespace UI.Admin.Easy
{
    public class EasyDetail : BaseAdmin
    {
		public EasyInfo Info = new EasyInfo();
		public ConfigInfo Config = new ConfigInfo();
		public EasyCauseActionInfo EasyCauseAction = new EasyCauseActionInfo();
		public dynamic Texts = new ExpandoObject();
		protected void Page_Load(object sender, EventArgs e)
		{
			int id = JobRequest.GetRequestInt("ID");
			if (id != 0)
			{
				Info = EasyDAL.FindOneByID(id);
				int departid = id == 0 ? BusinessHelper.MyAdmin.DepartID : Info.DepartID;
				string DepartIDs = DepartDAL.FindOneByID(departid).DepartIDs;
				EasyCauseAction = EasyCauseActionDAL.FindOneByID(Info.EasyCauseActionID);
				// The config row with ID 1 supplies every template, the authority names
				// (Government, Courthouse) and the bank details used below.
				Config = ConfigDAL.FindOneByID(1);
				// Type 1 fills the correction templates, and Type 2 fills the penalty-decision
				// templates. For any other type, Texts gets no members, and reading one would throw.
				if (Info.Type == 1)
				{
					// AFDate is written with Chinese year, month, day, hour and minute units; the
					// record's fields replace the placeholders one by one, so a placeholder
					// missing from the template is skipped.
					Texts.EasyZeGai1 = Config.EasyZeGai1.Replace("{{AFDate}}", Info.AFDate.ToString("yyyy年MM月dd日HH时mm分")).Replace("{{AFAddress}}", Info.AFAddress).Replace("{{EasyCauseActionName}}", Info.EasyCauseActionName).Replace("{{Violated}}", Info.Violated).Replace("{{LegalBasis}}", Info.LegalBasis);
					Texts.EasyZeGai2 = Common.GetCorrect(Info);
					Texts.EasyZeGai3 = Config.EasyZeGai2.Replace("{{Government}}", Config.Government).Replace("{{Courthouse}}", Config.Courthouse);
				}
				if (Info.Type == 2)
				{
					// The Measure placeholder is one joined string: RangeBLL.GetMeasure for the
					// cause action's RangeID, then RangeBLL.FindRegular on the legal basis, then
					// Info.Measure passed through Common.TrimEndChar.
					Texts.EasyChuFa1 = Config.EasyChuFa1.Replace("{{AFDate}}", Info.AFDate.ToString("yyyy年MM月dd日HH时mm分")).Replace("{{AFAddress}}", Info.AFAddress).Replace("{{EasyCauseActionName}}", Info.EasyCauseActionName).Replace("{{Violated}}", Info.Violated).Replace("{{Defense}}", Info.Defense).Replace("{{Measure}}", RangeBLL.GetMeasure(EasyCauseAction.RangeID) + RangeBLL.FindRegular(Info.LegalBasis) + Common.TrimEndChar(Info.Measure)).Replace("{{Grade}}", Info.Grade);
					Texts.EasyChuFa2 = Config.EasyChuFa2.Replace("{{LegalBasis}}", Info.LegalBasis);
					// PunishType 1 gives the warning sentence; any other value gives a fine line
					// with Common.MoneyToChinese of the amount followed by the digits, so
					// PunishMoney 200 ends with (¥200元).
					Texts.EasyChuFa3 = Info.PunishType == 1 ? "警告。" : "罚款人民币：" + Common.MoneyToChinese(Info.PunishMoney) + "（¥" + Info.PunishMoney + "元）。";
					// A warning has no payment line; for fines, PerformType 1 gives on-the-spot
					// collection and any other value gives payment within 15 days to the
					// configured bank name and account number. Both fine texts state a daily three
					// percent surcharge for late payment.
					Texts.EasyChuFa4 = Info.PunishType == 1 ? "" : Info.PerformType == 1 ? "缴纳罚款方式：当场收缴。逾期不缴纳罚款的，每日按罚款数额的百分之三加处罚款。" : "缴纳罚款方式：自收到本决定书之日起15日内将罚款缴纳至" + Config.BankName + "（账号：" + Config.BankNum + "）或者通过电子支付系统缴纳罚款。逾期不缴纳罚款的，每日按罚款数额的百分之三加处罚款。";
					Texts.EasyChuFa5 = Config.EasyChuFa3.Replace("{{Government}}", Config.Government).Replace("{{Courthouse}}", Config.Courthouse);
				}
			}
		}

	}
}
