/*
 * Prepares the case form. It loads cause actions, roles and users, finds the role ID for each
 * AuditNum level from Two to Six, then loads an existing case or fills defaults for a new one.
 * From the same user list it builds the pickers zxbrlist and cbjglist. FZJG fields are filled by
 * rotation whenever they are empty, for new and existing cases alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using DAL;
using BLL;
using Util;

namespace UI
{
    namespace Admin.Case
    {
        public class CaseAdd : BaseAdmin
        {
            protected void Page_Load(object sender, EventArgs e)
            {
                causeactionlist = CauseActionDAL.FindAll();
                rolelist = RoleDAL.FindAll();
                userlist = UserDAL.FindAll();
                // Each AuditNum level maps to the first role with that level. The role found is
                // passed through BusinessHelper.Instance before its ID is read.
                AuditTwoRoleID = BusinessHelper.Instance(rolelist.FirstOrDefault(m => m.AuditNum == Util.AuditNum.Two)).ID;
                AuditThreeRoleID = BusinessHelper.Instance(rolelist.FirstOrDefault(m => m.AuditNum == Util.AuditNum.Three)).ID;
                AuditFourRoleID = BusinessHelper.Instance(rolelist.FirstOrDefault(m => m.AuditNum == Util.AuditNum.Four)).ID;
                AuditFiveRoleID = BusinessHelper.Instance(rolelist.FirstOrDefault(m => m.AuditNum == Util.AuditNum.Five)).ID;
                AuditSixRoleID = BusinessHelper.Instance(rolelist.FirstOrDefault(m => m.AuditNum == Util.AuditNum.Six)).ID;

                int id = JobRequest.GetRequestInt("id");
                if (id != 0)
                {
                    info = CaseBLL.FindOneByID(id);
                    DepartID = info.DepartID;
                    // DepartIDs is the comma-separated DepartIDs string of the case's department,
                    // split into a list. Later steps use it to narrow users to those departments.
                    DepartIDs = DepartDAL.FindOneByID(DepartID).DepartIDs.Split(',').ToList();
                    causeaction = CauseActionDAL.FindOneByID(info.CauseActionID);
                }
                else
                {
                    DepartID = BusinessHelper.MyAdmin.DepartID;
                    DepartIDs = DepartDAL.FindOneByID(DepartID).DepartIDs.Split(',').ToList();
                    // These are the users holding the AuditTwo role, used to pick a default
                    // CBJGLawNum.
                    var cbjglist = userlist.Where(x => x.RoleID == AuditTwoRoleID).ToList();

                    info.PersonType = 1;

                    // With more than one candidate, the one in the admin's own department is
                    // preferred. With one or none, the first entry is taken.
                    if (cbjglist.Count > 1)
                    {
                        info.CBJGLawNum = BusinessHelper.Instance(cbjglist.FirstOrDefault(x => x.DepartID == DepartID)).LawNum;
                    }
                    else
                    {
                        info.CBJGLawNum = BusinessHelper.Instance(cbjglist.FirstOrDefault()).LawNum;
                    }

                    // Each default law number comes from the first user holding the matching audit
                    // role: Three, Four and Six respectively.
                    info.FGLDLawNum = BusinessHelper.Instance(userlist.FirstOrDefault(x => x.RoleID == AuditThreeRoleID)).LawNum;
                    info.DWLDLawNum = BusinessHelper.Instance(userlist.FirstOrDefault(x => x.RoleID == AuditFourRoleID)).LawNum;
                    info.XZJGLawNum = BusinessHelper.Instance(userlist.FirstOrDefault(x => x.RoleID == AuditSixRoleID)).LawNum;
                }

                if (info.FZJGRealName == "")
                {
                    // The person is chosen by rotation after the person named on the case that
                    // CaseDAL.FindOneByPrev returns. next is one past that person's index, or 0
                    // when the name is not found.
                    var prevInfo = CaseDAL.FindOneByPrev();
                    var fzjglist = UserDAL.FindListByAudit();
                    var next = 0;
                    for (int i = 0; i < fzjglist.Count; i++)
                    {
                        if (fzjglist[i].RealName == prevInfo.FZJGRealName)
                        {
                            next = i + 1;
                            break;
                        }
                    }
                    if (fzjglist.Count > 0)
                    {
                        // The rotation covers only the first four users. With 6 users: a match at
                        // index 2 gives next 3 and index 3 (3 % 4); a match at index 3 gives next
                        // 4 and wraps to index 0; no match gives index 0.
                        info.FZJGRealName = fzjglist[next % Math.Min(4, fzjglist.Count)].RealName;
                        info.FZJGLawNum = fzjglist[next % Math.Min(4, fzjglist.Count)].LawNum;
                    }
                }

                // zxbrlist holds the visible users in the case's departments. If there are none,
                // it falls back to every user whose IsShow is 1.
                if (userlist.Count(x => DepartIDs.Contains(x.DepartID.ToString()) && x.IsShow == 1) > 0)
                {
                    zxbrlist = userlist.Where(x => DepartIDs.Contains(x.DepartID.ToString()) && x.IsShow == 1).ToList();
                }
                else
                {
                    zxbrlist = userlist.Where(x => x.IsShow == 1).ToList();
                }

                // If no user holds the AuditTwo role, cbjglist holds every user rather than being
                // left empty.
                if (userlist.Count(x => x.RoleID == AuditTwoRoleID) == 0)
                {
                    cbjglist = userlist.ToList();
                }
                else
                {
                    cbjglist = userlist.Where(x => x.RoleID == AuditTwoRoleID).ToList();
                }
            }

            /// <summary>
            /// Picks the label for the name field: 1 gives "真实姓名", 2 gives "企业名称", and any other
            /// value gives "名称".
            /// </summary>
            public string FindRealName(int PersonType)
            {
                if (PersonType == 1)
                {
                    return "真实姓名";
                }
                else if (PersonType == 2)
                {
                    return "企业名称";
                }
                else
                {
                    return "名称";
                }
            }

            /// <summary>
            /// PersonType 2 gives "法人代表"; every other value, including 1, gives "经营者".
            /// </summary>
            public string FindLegalName(int PersonType)
            {
                if (PersonType == 2)
                {
                    return "法人代表";
                }
                else
                {
                    return "经营者";
                }
            }

            public CaseInfo info = new CaseInfo();
            public CauseActionInfo causeaction = new CauseActionInfo();
            public List<UserInfo> userlist = new List<UserInfo>();
            public List<UserInfo> zxbrlist = new List<UserInfo>();
            public List<UserInfo> cbjglist = new List<UserInfo>();
            public List<CauseActionInfo> causeactionlist = new List<CauseActionInfo>();
            public List<RoleInfo> rolelist = new List<RoleInfo>();
            public int DepartID = 0;
            public List<string> DepartIDs = new List<string>();
            public int AuditTwoRoleID = 0;
            public int AuditThreeRoleID = 0;
            public int AuditFourRoleID = 0;
            public int AuditFiveRoleID = 0;
            public int AuditSixRoleID = 0;
        }
    }
}
