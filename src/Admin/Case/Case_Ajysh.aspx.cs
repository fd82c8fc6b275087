/*
 * Prepares the Ajysh page. With a non-zero id, it loads the case, its Ajysh and Laspb records, its
 * cause action and its pictures. In every case it looks up a contact through the department's
 * DepartIDs string. It then parses the Ajysh record's Sheet string into rows for a table of at
 * least ten lines. Rows in Sheet are separated by '&' and fields by '@'.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Ajysh : BaseAdmin
    {
        public CaseInfo info = new CaseInfo();
        public CaseAjyshInfo entity = new CaseAjyshInfo();
        public CaseLaspbInfo laspb = new CaseLaspbInfo();
        public ConfigInfo config = new ConfigInfo();
        public List<CauseFromInfo> causefromlist = new List<CauseFromInfo>();
        public CauseActionInfo causeaction = new CauseActionInfo();
        /// <summary>
        /// Each entry is an ExpandoObject with string members Name, Count, From and Bak, read
        /// dynamically by the page.
        /// </summary>
        public List<object> SheetList = new List<object>();
        public object contact = new ExpandoObject();
        public List<string> Imgs = new List<string>();//图片链接列表
        protected void Page_Load(object sender, EventArgs e)
        {
            causefromlist = CauseFromDAL.FindAll();
            config = ConfigDAL.FindOneByID(1);
            var id = Util.JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                entity = CaseAjyshDAL.FindOneByCaseID(id);
                laspb = CaseLaspbDAL.FindOneByCaseID(id);
                causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
            // Without an id, the contact comes from the signed-in admin's department. Otherwise it
            // comes from the case's department.
            var DepartID = id == 0 ? BusinessHelper.MyAdmin.DepartID : info.DepartID;
            var DepartIDs = DepartDAL.FindOneByID(DepartID).DepartIDs;
            contact = ConfigBLL.GetContact(DepartIDs);
            // For example, "A@2@B@C&D@1@E@F" gives two rows. An empty Sheet gives a single empty
            // entry, which is dropped below because it does not split into four fields.
            var entries = entity.Sheet.Split('&');
            if (entries.Length > 0)
            {
                foreach (var item in entries)
                {
                    dynamic row = new ExpandoObject();
                    var fields = item.Split('@');
                    // Entries with any other field count are skipped without notice. Examples are
                    // "A@2@B", or a value that itself contains '@'.
                    if (fields.Length == 4)
                    {
                        row.Name = fields[0];
                        row.Count = fields[1];
                        row.From = fields[2];
                        row.Bak = fields[3];
                        SheetList.Add(row);
                    }
                }
            }
            // Blank rows are added up to ten, so 3 parsed rows get 7 blanks. Lists of ten or more
            // rows are left as they are.
            if (SheetList.Count < 10)
            {
                // The count is captured first because SheetList.Count grows inside the loop.
                // Testing i against 10 minus the live count would add only 4 blanks to 3 rows
                // instead of 7.
                var parsedCount = SheetList.Count;
                for (int i = 0; i < 10 - parsedCount; i++)
                {
                    dynamic row = new ExpandoObject();
                    row.Name = "";
                    row.Count = "";
                    row.From = "";
                    row.Bak = "";
                    SheetList.Add(row);
                }
            }
        }
    }
}
