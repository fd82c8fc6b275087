/*
 * Gathers what a client needs to show or print a parking notice or penalty form. It loads the
 * parking record, the calling admin, the admin's role, config row 1 and a user list, and adds
 * fixed choice lists for car color and vehicle type. Type 1 adds the notice text and Type 2 the
 * three penalty texts, with creation time and address filled into the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using System.Web;
using System.Web.SessionState;
using System.Text.RegularExpressions;

using Util;
using Model;
using BLL;
using DAL;

namespace UI.Tools
{
    /// <summary>
    /// API 的摘要说明
    /// </summary>
    public partial class API : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class ApiActions
        {
            internal string BuildParkNotice(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                int Type = Util.JobRequest.GetRequestInt("Type");
                ParkInfo Info = ParkDAL.FindOneByID(ID);
                AdminInfo Admin = AdminDAL.FindOneByID(AdminID);
                RoleInfo AdminRole = RoleDAL.FindOneByID(Admin.RoleID);
                ConfigInfo Config = ConfigDAL.FindOneByID(1);
                List<UserInfo> UserList = new List<UserInfo>();
                // A new form (ID 0) takes its department from the admin, otherwise from the
                // record.
                int DepartID = ID == 0 ? Admin.DepartID : Info.DepartID;

                // A new form defaults the main handler to the caller and presets a color and a
                // vehicle type.
                if (ID == 0)
                {
                    Info.ZBRRealName = Admin.RealName;
                    Info.ZBRLawNum = Admin.LawNum;
                    Info.CarColor = "黑";
                    Info.CarType = "小型汽车";
                }

                // When neither a name nor a signature is on record, the name is taken from
                // FindParkByCarNumAsc for the same plate.
                if (Info.RealName == "" && Info.SignName == "")
                {
                    Info.RealName = ParkDAL.FindParkByCarNumAsc(Info.CarNum).RealName;
                }

                // A zero PayMoney is shown as 200 for PenaltyType 1 and 20 otherwise; nonzero
                // amounts are kept.
                Info.PayMoney = Info.PayMoney == 0 ? (Info.PenaltyType == 1 ? 200 : 20) : Info.PayMoney;

                // The department's users are taken unfiltered; only the fallback list keeps just
                // users with IsShow 1.
                UserList = UserDAL.FindListByDepartID(DepartID);
                if (UserList.Count() == 0)
                {
                    UserList = UserDAL.FindAll().Where(x => x.IsShow == 1).ToList();
                }

                dynamic Result = new ExpandoObject();
                Result.Info = Info;
                Result.IsOutTime = 1;
                Result.Phone = Config.ParkPhone;
                Result.Address = Config.ParkAddress;
                Result.ComName = Config.ComName;
                // IsAdmin is 1 only for the Role.ZDZ role, which is the role CancelPark exempts
                // from its age limit.
                Result.IsAdmin = Admin.RoleID == Util.Role.ZDZ ? 1 : 0;
                Result.UserList = UserList;
                Result.CarColorList = new string[] { "黑", "白", "红", "蓝", "银", "金", "黄", "绿", "紫", "其他" };
                Result.CarTypeList = new string[] { "小型汽车", "大型客车", "小型货车", "摩托车", "其他" };
                Result.ParkWhich = Config.ParkWhich;

                if (Type == 1)
                {
                    Result.ParkGaoZhi = Config.ParkGaoZhi;
                }

                if (Type == 2)
                {
                    Result.ParkChuFa1 = Config.ParkChuFa1.Replace("{{CreateDate}}", Info.CreateDate.ToString("yyyy年MM月dd日HH时mm分")).Replace("{{Address}}", Info.Address);
                    Result.ParkChuFa2 = Config.ParkChuFa2;
                    Result.ParkChuFa3 = Config.ParkChuFa3;
                }

                // IsOutTime becomes 0 while Common.DateDiff stays at or below 20, the same limit
                // DeletePark and CancelPark check.
                if (!(Util.Common.DateDiff(Info.CreateDate, DateTime.Now, "M") > 20))
                {
                    Result.IsOutTime = 0;
                }

                Result.Chapter = Util.Common.Domain + "/img/zhang2.png?v=1";
                Result.ParkPrint = Config.ParkPrint;
                Result.Domain = Util.Common.Domain;
                // IsPay holds what MenuBLL.Power returns for the Pay key with this admin and role.
                Result.IsPay = BLL.MenuBLL.Power("Pay", Admin, AdminRole);

                return API.GetSuccess("获取成功", Result);
            }
        }
    }
}
