/*
 * Handlers for cause-action maintenance and parking-record queries. Two save and delete cause
 * actions. FindParkPage pages the caller's parking records and counts records per plate, and
 * GetParksByCarNum lists one plate's records with counts by state. LoadParkTemplate returns an
 * earlier record for a plate, reset so that saving it through SavePark inserts a new record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using DAL;
using Model;
using Util;
using BLL;
using Newtonsoft.Json;
using System.Web.Security;
using System.Collections.Concurrent;
using System.Dynamic;
using System.Data;
namespace UI.Tools
{
    public partial class API : IHttpHandler, IRequiresSessionState
    {
        #region 停车管理
        private sealed partial class ApiActions
        {
            internal string SaveEasyCauseAction(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int Num = JobRequest.GetRequestInt("Num");
                string Name = JobRequest.GetRequestString("Name");
                string WhichOne = JobRequest.GetRequestString("WhichOne");
                int Sort = JobRequest.GetRequestInt("Sort");
                int Result = 0;
                // ID 0 inserts and other IDs update; the response echoes the model as built from
                // the request.
                EasyCauseActionInfo mod = new EasyCauseActionInfo { ID = ID, Num = Num, Name = Name, WhichOne = WhichOne, Sort = Sort };
                if (ID == 0)
                {
                    Result = EasyCauseActionDAL.Save(mod);
                }
                else
                {
                    Result = EasyCauseActionDAL.Update(mod);
                }
                if (Result > 0)
                {

                    dynamic param = new ExpandoObject();
                    param.Info = mod;
                    return GetSuccess("保存成功", param);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }


            internal string DeleteEasyCauseAction(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");

                // Deletes from the m_easy_cause_action table through the generic helper.
                bool Result = CommonDAL.DeleteByID(ID, "[m_easy_cause_action]");

                if (Result)
                {
                    dynamic param = new ExpandoObject();
                    return GetSuccess("删除成功", param);
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }

            internal string FindParkPage(int AdminID)
            {
                int State = JobRequest.GetRequestInt("State");
                PagerInfo pager = JobRequest.GetRequestPager();
                // Descending order is forced whatever the request asked for.
                pager.Desc = "desc";
                int totalCount = 0;
                // Filters by the caller's AdminID and the request's State, with empty strings and
                // 0 for the other filters; totalCount receives the unpaged total.
                List<Model.ParkInfo> list = ParkDAL.FindPage("", "", 0, AdminID, State, pager, out totalCount);
                // Builds one quoted-list body for all plates on the page. A null plate becomes
                // empty and each single quote is doubled, so plates A1 and B'2 give A1','B''2,
                // with no outer quotes.
                List<Model.ParkInfo> carNumParks = ParkDAL.FindListByCarNums(string.Join("','", list.Select(x => (x.CarNum ?? "").Replace("'", "''"))));
                foreach (var info in list)
                {
                    // ParkCount is the number of records from that one query that share this row's
                    // plate, counted in memory.
                    info.ParkCount = carNumParks.Count(x => x.CarNum == info.CarNum);
                }
                int Count = ParkDAL.FindCount(AdminID);
                dynamic param = new ExpandoObject();
                param.List = list;
                param.Count = totalCount;
                return GetSuccess("获取成功", param);
            }

            internal string GetParksByCarNum(int AdminID)
            {
                int State = JobRequest.GetRequestInt("State");
                string CarNum = JobRequest.GetRequestString("CarNum");
                int totalCount = 0;
                // Count0 and Count1 split the result by State 0 and State 1; records in any other
                // state are in List but in neither count.
                List<Model.ParkInfo> list = ParkDAL.FindParkByCarNum(State, CarNum);
                dynamic param = new ExpandoObject();
                param.List = list;
                param.Count0 = list.Count(x => x.State == 0);
                param.Count1 = list.Count(x => x.State == 1);
                return GetSuccess("获取成功", param);
            }

            internal string LoadParkTemplate(int AdminID)
            {
                string CarNum = JobRequest.GetRequestString("CarNum");
                // The found record gets ID 0 and loses its position and address, so the client
                // fills in a fresh location and a save inserts a new record.
                var park = ParkDAL.FindParkByCarNum(CarNum);
                park.ID = 0;
                park.Lat = 0;
                park.Lng = 0;
                park.Address = "";
                dynamic param = new ExpandoObject();
                param.Info = park;
                return GetSuccess("获取成功", param);
            }
        }
        #endregion
    }

}
