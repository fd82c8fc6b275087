/*
 * Request handlers for case paperwork: two save actions that insert or update a form record from
 * posted fields and then advance the case stage, two exports that flatten a filtered case list
 * into a DataTable for ExcelHelper, and four cancel actions that reset an approval sheet to its
 * first audit level. Every handler reads its inputs through JobRequest, works only through the DAL
 * and BLL layers, and answers through GetSuccess or GetFaild. The save actions share one order:
 * first write the record, and only on a positive id set the stage from the SheetMenu entry for the
 * form's method key, then save attachments under that same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.SessionState;
using DAL;
using Util;
using Model;
using BLL;
using System.Dynamic;
using Newtonsoft.Json;

namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
        #region 工作情况复查记录
        /// <summary>
        /// Upserts a recheck record: an ID of 0 inserts and any other ID updates. The returned id
        /// then decides whether the case-level follow-ups run.
        /// </summary>
        internal string SaveRecheck(int AdminID)
        {
            int id = JobRequest.GetRequestInt("ID");
            int CaseID = JobRequest.GetRequestInt("CaseID");
            string Back = JobRequest.GetRequestString("Back");
            DateTime RecheckDate = JobRequest.GetRequestDateTime("RecheckDate");
            string RecheckAddress = JobRequest.GetRequestString("RecheckAddress");
            string RecheckContext = JobRequest.GetRequestString("RecheckContext");
            string Photo = JobRequest.GetRequestString("Photo");
            string RealName = JobRequest.GetRequestString("RealName");
            string Witness = JobRequest.GetRequestString("Witness");
            string Bak = JobRequest.GetRequestString("Bak");

            // Photo goes through Common.ClearDomain before storage, so the record holds the
            // cleaned value rather than the raw posted one.
            Photo = Common.ClearDomain(Photo);

            CaseZlgzqkfcjlInfo info = new CaseZlgzqkfcjlInfo { ID = id, CaseID = CaseID, Back = Back, RecheckDate = RecheckDate, RecheckAddress = RecheckAddress, RecheckContext = RecheckContext, Photo = Photo, RealName = RealName, Witness = Witness, Bak = Bak };
            if (id == 0)
            {
                id = CaseZlgzqkfcjlDAL.Save(info);
            }
            else
            {
                id = CaseZlgzqkfcjlDAL.Update(info);
            }
            // Save and Update both report success as a positive id. Zero or less skips every
            // follow-up and returns a failure message, and the case stage stays unchanged.
            if (id > 0)
            {
                // The stage comes from the SheetMenu row whose method key matches the key AnnexBLL
                // uses below, so if the key changes, both calls must change together.
                SheetMenuInfo sheetMenu = SheetMenuDAL.FindOneByMethod("Case_Zlgzqkfcjl");

                CaseDAL.UpdateStage(CaseID, sheetMenu.Stage);
                // Back is written a second time through a case-level call keyed by CaseID rather
                // than the record id, after the record itself has been saved.
                CaseZlgzqkfcjlDAL.UpdateBack(CaseID, Back);
                AnnexBLL.Save(CaseID, "Case_Zlgzqkfcjl");
                // On success the record id is returned; for a new record this is the id that Save
                // produced.
                return GetSuccess("保存成功", id);
            }
            else
            {
                return GetFaild("保存失败");
            }
        }
        #endregion


        #region 法制审核意见
        /// <summary>
        /// Uses the same upsert-then-advance sequence as SaveRecheck, here for the review opinion
        /// form, with no domain-cleaning step and no separate Back update.
        /// </summary>
        internal string SaveReviewOpinion(int AdminID)
        {
            int id = JobRequest.GetRequestInt("ID");
            int CaseID = JobRequest.GetRequestInt("CaseID");
            string Back = JobRequest.GetRequestString("Back");
            string CheckMaterial = JobRequest.GetRequestString("CheckMaterial");
            string OtherMaterial = JobRequest.GetRequestString("OtherMaterial");
            string CBJGBLYJ = JobRequest.GetRequestString("CBJGBLYJ");
            string AuditContext = JobRequest.GetRequestString("AuditContext");
            string OtherContext = JobRequest.GetRequestString("OtherContext");
            string SHYJ = JobRequest.GetRequestString("SHYJ");

            CaseFzshyjsInfo info = new CaseFzshyjsInfo { ID = id, CaseID = CaseID, Back = Back, CheckMaterial = CheckMaterial, OtherMaterial = OtherMaterial, CBJGBLYJ = CBJGBLYJ, AuditContext = AuditContext, OtherContext = OtherContext, SHYJ = SHYJ };
            if (id == 0)
            {
                id = CaseFzshyjsDAL.Save(info);
            }
            else
            {
                id = CaseFzshyjsDAL.Update(info);
            }
            if (id > 0)
            {
                SheetMenuInfo sheetMenu = SheetMenuDAL.FindOneByMethod("Case_Fzshyjs");

                CaseDAL.UpdateStage(CaseID, sheetMenu.Stage);
                AnnexBLL.Save(CaseID, "Case_Fzshyjs");
                return GetSuccess("保存成功", id);
            }
            else
            {
                return GetFaild("保存失败");
            }
        }
        #endregion

        /// <summary>
        /// Builds an eleven-column sheet from the filtered case list and hands it to ExcelHelper.
        /// The JSON reply carries no data, so the generated file is the actual result.
        /// </summary>
        internal string ExportCaseList(int AdminID)
        {
            int PersonType = JobRequest.GetRequestInt("PersonType");
            int State = JobRequest.GetRequestInt("State");
            int Year = JobRequest.GetRequestInt("Year");
            int DepartID = JobRequest.GetRequestInt("DepartID");
            int CauseActionID = JobRequest.GetRequestInt("CauseActionID");
            string ZBRRealName = JobRequest.GetRequestString("ZBRRealName");
            string XBRRealName = JobRequest.GetRequestString("XBRRealName");

            // The pager built from the request goes straight to FindExport, which decides how many
            // rows come back.
            PagerInfo PagerInfo = JobRequest.GetRequestPager();

            DataTable dt = new DataTable();
            dt.Columns.Add("年度");
            dt.Columns.Add("编号");
            dt.Columns.Add("当事人");
            dt.Columns.Add("案发时间");
            dt.Columns.Add("立案时间");
            dt.Columns.Add("决定日期");
            dt.Columns.Add("结案时间");
            dt.Columns.Add("执行部门");
            dt.Columns.Add("主办人");
            dt.Columns.Add("协办人");
            dt.Columns.Add("归档日期");

            // Zeros and empty strings fill the filters this export does not expose. AdminID is
            // passed as 0 here, whereas ExportCaseStatistics passes the caller's id.
            List<CaseInfo> caseInfoList = CaseDAL.FindExport(0, 0, Year, DepartID, CauseActionID, 0, 0, 0, 0, ZBRRealName, XBRRealName, "","", PersonType, State, "", "", "", "", PagerInfo);
            // Departments are fetched in one query from the cases' DepartIDs joined into a comma
            // list. For example, DepartIDs 3, 3 and 7 become "3,3,7", with the duplicate kept.
            List<DepartInfo> departInfoList = DepartDAL.FindListByIDs(string.Join(",", caseInfoList.Select(x => x.DepartID)));

            List<CaseLaspbInfo> caseLaspbInfoList = CaseLaspbDAL.FindListByCaseIDs(string.Join(",", caseInfoList.Select(x => x.DepartID)));
            foreach (CaseInfo info in caseInfoList)
            {
                // FirstOrDefault yields null when no department matches, and that result is passed
                // through BusinessHelper.Instance before Name is read.
                info.DepartName = BusinessHelper.Instance(departInfoList.FirstOrDefault(x => x.ID == info.DepartID)).Name;
                DataRow dr = dt.NewRow();
                dr["年度"] = info.CreateDate.Year;
                dr["编号"] = info.Num;
                dr["当事人"] = info.RealName;
                // A date equal to DateHelper.DefaultDate means "not set" and becomes a blank cell;
                // any other date prints as yyyy-MM-dd HH:mm.
                dr["案发时间"] = info.AFDate == DateHelper.DefaultDate ? "" : info.AFDate.ToString("yyyy-MM-dd HH:mm");
                dr["立案时间"] = info.LADate == DateHelper.DefaultDate ? "" : info.LADate.ToString("yyyy-MM-dd HH:mm");
                dr["决定日期"] = info.PunishDate == DateHelper.DefaultDate ? "" : info.PunishDate.ToString("yyyy-MM-dd HH:mm");
                dr["结案时间"] = info.JADate == DateHelper.DefaultDate ? "" : info.JADate.ToString("yyyy-MM-dd HH:mm");
                dr["执行部门"] = info.DepartName;
                dr["主办人"] = info.ZBRRealName;
                dr["协办人"] = info.XBRRealName;
                // This column receives the raw CreateDate value, not a formatted string like the
                // date columns above.
                dr["归档日期"] = info.CreateDate;

                dt.Rows.Add(dr);
            }
            // The file name ends with today's date in yyyy-MM-dd form.
            ExcelHelper.DataTableToExcel(dt, "案件审核列表-" + DateTime.Now.ToString("yyyy-MM-dd"));

            return GetSuccess("导出成功", "");
        }

        /// <summary>
        /// Exports the statistics sheet. The case filter adds source, type, money range, grade, and
        /// filing and closing date ranges to the list filters. Each case gets a formatted document
        /// number and a penalty amount taken from its investigation report, and a totals row closes
        /// the table.
        /// </summary>
        internal string ExportCaseStatistics(int AdminID)
        {
            int PersonType = JobRequest.GetRequestInt("PersonType");
            int State = JobRequest.GetRequestInt("State");
            int Year = JobRequest.GetRequestInt("Year");
            int DepartID = JobRequest.GetRequestInt("DepartID");
            int CauseActionID = JobRequest.GetRequestInt("CauseActionID");
            int CauseFromID = JobRequest.GetRequestInt("CauseFromID");
            int CauseTypeID = JobRequest.GetRequestInt("CauseTypeID");
            string ZBRRealName = JobRequest.GetRequestString("ZBRRealName");
            string XBRRealName = JobRequest.GetRequestString("XBRRealName");
            decimal MinMoney = JobRequest.GetRequestDecimal("MinMoney");
            decimal MaxMoney = JobRequest.GetRequestDecimal("MaxMoney");
            string Grade = JobRequest.GetRequestString("Grade");
            string LABeginDate = JobRequest.GetRequestString("LABeginDate");
            string LAEndDate = JobRequest.GetRequestString("LAEndDate");
            string JABeginDate = JobRequest.GetRequestString("JABeginDate");
            string JAEndDate = JobRequest.GetRequestString("JAEndDate");

            PagerInfo PagerInfo = JobRequest.GetRequestPager();

            DataTable dt = new DataTable();
            dt.Columns.Add("序号");
            dt.Columns.Add("当事人");
            dt.Columns.Add("身份证/统一信用代码");
            dt.Columns.Add("行政处罚事项名称");
            dt.Columns.Add("案件来源");
            dt.Columns.Add("文号");
            dt.Columns.Add("罚没数额");
            dt.Columns.Add("法人代表");
            dt.Columns.Add("电话");
            dt.Columns.Add("处罚种类");
            dt.Columns.Add("立案时间");
            dt.Columns.Add("决定日期");
            dt.Columns.Add("结案时间");
            dt.Columns.Add("执行部门");
            dt.Columns.Add("主办人");
            dt.Columns.Add("主办人执法证号");
            dt.Columns.Add("协办人");
            dt.Columns.Add("协办人执法证号");

            // Unlike ExportCaseList, this call passes the caller's AdminID and every filter the
            // request supplies.
            List<CaseInfo> caseInfoList = CaseDAL.FindExport(AdminID, 0, Year, DepartID, CauseActionID, CauseFromID, CauseTypeID, MinMoney, MaxMoney, ZBRRealName, XBRRealName, "",Grade, PersonType, State, LABeginDate, LAEndDate, JABeginDate, JAEndDate, PagerInfo);
            List<DepartInfo> departInfoList = DepartDAL.FindListByIDs(string.Join(",", caseInfoList.Select(x => x.DepartID)));

            // Investigation reports for all listed cases are fetched at once, using the case IDs
            // joined into a comma list.
            List<CaseAjdczjbgInfo> caseAjdczjbgInfoList = InvestigationReportDAL.FindListByCaseIDs(string.Join(",", caseInfoList.Select(x => x.ID)));

            ConfigInfo config = ConfigDAL.FindOneByID(1);

            // The first loop fills DepartName and NumText on every case; the second loop reads
            // those values to build the rows.
            foreach (CaseInfo info in caseInfoList)
            {
                info.DepartName = BusinessHelper.Instance(departInfoList.FirstOrDefault(x => x.ID == info.DepartID)).Name;
                // For example, DocNum "A", an OrderDate in year Y and Num 12 produce
                // "A综罚决字〔Y〕第12号".
                info.NumText = info.DocNum + "综罚决字〔" + info.OrderDate.Year + "〕第" + info.Num + "号";
            }

            foreach (CaseInfo info in caseInfoList)
            {
                // A case with no report still gets a row, with the amount read from what
                // BusinessHelper.Instance returns for a null match. When several reports share a
                // CaseID, only the first is used.
                decimal Money = BusinessHelper.Instance(caseAjdczjbgInfoList.FirstOrDefault(x => x.CaseID == info.ID)).Lower;
                DataRow dr = dt.NewRow();
                dr["序号"] = info.RowNumber;
                dr["当事人"] = info.RealName;
                // The leading apostrophe makes a spreadsheet keep long ID and credit codes as
                // text. PersonType 1 selects IDCard; any other value selects CreditCode.
                dr["身份证/统一信用代码"] = "'" + (info.PersonType == 1 ? info.IDCard : info.CreditCode);
                dr["行政处罚事项名称"] = info.CauseActionName;
                dr["案件来源"] = info.CauseFromName;
                dr["文号"] = info.NumText;
                dr["罚没数额"] = Money.ToString("0.00");
                dr["法人代表"] = info.LegalName;
                dr["电话"] = info.Mobile;
                // The penalty type column always gets the same fixed fine text, whatever the case
                // data says.
                dr["处罚种类"] = "罚款";
                dr["立案时间"] = info.LADate == DateHelper.DefaultDate ? "" : info.LADate.ToString("yyyy-MM-dd HH:mm");
                dr["决定日期"] = info.PunishDate == DateHelper.DefaultDate ? "" : info.PunishDate.ToString("yyyy-MM-dd HH:mm");
                dr["结案时间"] = info.JADate == DateHelper.DefaultDate ? "" : info.JADate.ToString("yyyy-MM-dd HH:mm");
                dr["执行部门"] = info.DepartName;
                dr["主办人"] = info.ZBRRealName;
                dr["主办人执法证号"] = info.ZBRLawNum;
                // The second co-organizer is appended after 、 only when XBRRealName2 is non-empty,
                // so names A and B give "A、B". The law-number column below uses the same name
                // test, so a second law number appears only alongside a second name.
                dr["协办人"] = info.XBRRealName + (info.XBRRealName2 == "" ? "" : "、" + info.XBRRealName2);
                dr["协办人执法证号"] = info.XBRLawNum + (info.XBRRealName2 == "" ? "" : "、" + info.XBRLawNum2);

                dt.Rows.Add(dr);
            }
            // The totals row puts the case count in the party column and the sum of Lower over
            // every fetched report, unformatted, in the amount column. All other cells stay empty.
            DataRow drTotal = dt.NewRow();
            drTotal["序号"] = "合计";
            drTotal["当事人"] = caseInfoList.Count;
            drTotal["罚没数额"] = caseAjdczjbgInfoList.Sum(x => x.Lower);
            dt.Rows.Add(drTotal);
            ExcelHelper.DataTableToExcel(dt, "案件统计列表-" + DateTime.Now.ToString("yyyy-MM-dd"));

            return GetSuccess("导出成功", "");
        }
        /// <summary>
        /// Resets a filing approval sheet to AuditNum.One and clears the three upper-level opinion
        /// and date pairs. Only a caller whose role has AuditNum Five or higher may do this; anyone
        /// else gets a failure and nothing is written.
        /// </summary>
        internal string CancelLaspbAudit(int AdminID)
        {
            int id = JobRequest.GetRequestInt("ID");
            int CaseID = JobRequest.GetRequestInt("CaseID");

            // The caller's audit level comes from their role, found through their admin record, so
            // the request cannot supply it.
            AdminInfo adminInfo = AdminDAL.FindOneByID(AdminID);
            RoleInfo roleInfo = RoleDAL.FindOneByID(adminInfo.RoleID);

            CaseLaspbInfo info = CaseLaspbDAL.FindOneByID(id);
            if (roleInfo.AuditNum >= AuditNum.Five)
            {
                // Only the DWLD, FZJG and XZJG opinions are cleared. The CBJG and FGLD opinions
                // and all other fields stay as loaded, and Update receives the whole loaded
                // record.
                info.AuditNum = AuditNum.One;
                info.DWLDSHYJ_IsAgree = "";
                info.DWLDSHYJ_Date = DateHelper.DefaultDate;
                info.FZJGSHYJ_IsAgree = "";
                info.FZJGSHYJ_Date = DateHelper.DefaultDate;
                info.XZJGSHYJ_IsAgree = "";
                info.XZJGSHYJ_Date = DateHelper.DefaultDate;
            }
            else
            {
                return GetFaild("取消失败");
            }
            id = CaseLaspbDAL.Update(info);
            if (id > 0)
            {
                // An empty ExpandoObject is returned as data, so on success the client receives an
                // empty object.
                dynamic m = new ExpandoObject();
                return GetSuccess("取消成功", m);
            }
            else
            {
                return GetFaild("取消失败");
            }
        }
        /// <summary>
        /// Performs the same level check and reset as CancelLaspbAudit, applied to the CaseAjysspb
        /// sheet.
        /// </summary>
        internal string CancelAjysspbAudit(int AdminID)
        {
            int id = JobRequest.GetRequestInt("ID");
            int CaseID = JobRequest.GetRequestInt("CaseID");

            AdminInfo adminInfo = AdminDAL.FindOneByID(AdminID);
            RoleInfo roleInfo = RoleDAL.FindOneByID(adminInfo.RoleID);

            CaseAjysspbInfo info = CaseAjysspbDAL.FindOneByID(id);
            if (roleInfo.AuditNum >= AuditNum.Five)
            {
                info.AuditNum = AuditNum.One;
                info.DWLDSHYJ_IsAgree = "";
                info.DWLDSHYJ_Date = DateHelper.DefaultDate;
                info.FZJGSHYJ_IsAgree = "";
                info.FZJGSHYJ_Date = DateHelper.DefaultDate;
                info.XZJGSHYJ_IsAgree = "";
                info.XZJGSHYJ_Date = DateHelper.DefaultDate;
            }
            else
            {
                return GetFaild("取消失败");
            }
            id = CaseAjysspbDAL.Update(info);
            if (id > 0)
            {
                dynamic m = new ExpandoObject();
                return GetSuccess("取消成功", m);
            }
            else
            {
                return GetFaild("取消失败");
            }
        }
        /// <summary>
        /// Performs the same level check and reset as CancelLaspbAudit, applied to the
        /// CaseXzcfgzspb sheet that SaveCaseXzcfgzspb moves through its audit levels.
        /// </summary>
        internal string CancelXzcfgzspbAudit(int AdminID)
        {
            int id = JobRequest.GetRequestInt("ID");
            int CaseID = JobRequest.GetRequestInt("CaseID");

            AdminInfo adminInfo = AdminDAL.FindOneByID(AdminID);
            RoleInfo roleInfo = RoleDAL.FindOneByID(adminInfo.RoleID);

            CaseXzcfgzspbInfo info = CaseXzcfgzspbDAL.FindOneByID(id);
            if (roleInfo.AuditNum >= AuditNum.Five)
            {
                info.AuditNum = AuditNum.One;
                info.DWLDSHYJ_IsAgree = "";
                info.DWLDSHYJ_Date = DateHelper.DefaultDate;
                info.FZJGSHYJ_IsAgree = "";
                info.FZJGSHYJ_Date = DateHelper.DefaultDate;
                info.XZJGSHYJ_IsAgree = "";
                info.XZJGSHYJ_Date = DateHelper.DefaultDate;
            }
            else
            {
                return GetFaild("取消失败");
            }
            id = CaseXzcfgzspbDAL.Update(info);
            if (id > 0)
            {
                dynamic m = new ExpandoObject();
                return GetSuccess("取消成功", m);
            }
            else
            {
                return GetFaild("取消失败");
            }
        }
        /// <summary>
        /// Performs the same level check and reset as CancelLaspbAudit, applied to the
        /// CaseXzcfjdspb sheet.
        /// </summary>
        internal string CancelXzcfjdspbAudit(int AdminID)
        {
            int id = JobRequest.GetRequestInt("ID");
            int CaseID = JobRequest.GetRequestInt("CaseID");

            AdminInfo adminInfo = AdminDAL.FindOneByID(AdminID);
            RoleInfo roleInfo = RoleDAL.FindOneByID(adminInfo.RoleID);

            CaseXzcfjdspbInfo info = CaseXzcfjdspbDAL.FindOneByID(id);
            if (roleInfo.AuditNum >= AuditNum.Five)
            {
                info.AuditNum = AuditNum.One;
                info.DWLDSHYJ_IsAgree = "";
                info.DWLDSHYJ_Date = DateHelper.DefaultDate;
                info.FZJGSHYJ_IsAgree = "";
                info.FZJGSHYJ_Date = DateHelper.DefaultDate;
                info.XZJGSHYJ_IsAgree = "";
                info.XZJGSHYJ_Date = DateHelper.DefaultDate;
            }
            else
            {
                return GetFaild("取消失败");
            }
            id = CaseXzcfjdspbDAL.Update(info);
            if (id > 0)
            {
                dynamic m = new ExpandoObject();
                return GetSuccess("取消成功", m);
            }
            else
            {
                return GetFaild("取消失败");
            }
        }     
        }
    }
}
