/*
 * Builds a case's document sidebar on a plain Page rather than BaseAdmin. It loads the visible
 * sheet menu with its top-level parents, the case's annexes and the signed-in admin's read marks
 * for the case. maxnum is derived from the menu entry whose NoteNum is one past the case's
 * NoteNum, and GetClass and GetName format each menu name for the markup.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;
using System.Linq;
using Model;
using DAL;
using BLL;
using Util;

namespace UI
{
    namespace Admin.Case
    {
        public class DataInfo : Page
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                ID = JobRequest.GetRequestInt("ID");
                menulist = SheetMenuDAL.FindAll().Where(x => x.IsShow == 1).ToList();
                parentlist = menulist.Where(x => x.ParentID == 0).ToList();
                annexlist = AnnexDAL.FindListByCaseID(ID);
                hasreadlist = HasReadDAL.FindListByCaseID(BusinessHelper.MyAdmin.ID, ID);
                if (ID != 0)
                {
                    info = CaseBLL.FindOneByID(ID);
                    // Both lookups are passed through BusinessHelper.Instance before Sort and
                    // ParentID are read.
                    var menu = BusinessHelper.Instance(menulist.FirstOrDefault(x => x.NoteNum == info.NoteNum + 1));
                    var parent = BusinessHelper.Instance(menulist.FirstOrDefault(x => x.ID == menu.ParentID));
                    // maxnum combines the two Sort values. For example, parent Sort 3 and menu
                    // Sort 5 give 305.
                    maxnum = parent.Sort * 100 + menu.Sort;
                    // A result of 0 is replaced with 1000000.
                    if (maxnum == 0)
                    {
                        maxnum = 1000000;
                    }
                }
            }

            /// <summary>
            /// A name ending in "－送达回证" gets "line2". A name with a matching "－送达回证" entry in
            /// menulist gets "line1", so "X" gets "line1" when "X－送达回证" exists. All other names get
            /// "line0".
            /// </summary>
            public string GetClass(string Name)
            {
                string line = "line0";

                if (menulist.Where(x => x.Name.Contains(Name) && x.Name.Contains("－送达回证")).Count() > 0 && !Name.Contains("－送达回证"))
                {
                    line = "line1";
                }

                if (Name.Contains("－送达回证"))
                {
                    line = "line2";
                }

                return line;
            }
            
            /// <summary>
            /// Any name containing "－送达回证" is shown as just "送达回证".
            /// </summary>
            public string GetName(string Name)
            {
                if (Name.Contains("－送达回证"))
                {
                    Name = "送达回证";
                }

                return Name;
            }

            public CaseInfo info = new CaseInfo();
            public List<SheetMenuInfo> menulist = new List<SheetMenuInfo>();
            public List<SheetMenuInfo> parentlist = new List<SheetMenuInfo>();
            public List<AnnexInfo> annexlist = new List<AnnexInfo>();
            public List<HasReadInfo> hasreadlist = new List<HasReadInfo>();
            public string[] power = new string[] { };
            public int maxnum = 0;
            public int ID = 0;
        }
    }
}
