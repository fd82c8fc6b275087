/*
 * Builds success replies for the mobile API: one wraps the config record with ID 1 under Info, the
 * other wraps the area list under List with its Count, both via GetSuccess.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;
using System.Web.SessionState;
using DAL;
using Model;

namespace UI.Tools
{
    /// <summary>
    ///     手机通用接口
    /// </summary>
    public partial class API : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class ApiActions
        {
            internal string BuildConfigResponse(int AdminID)
            {
                dynamic info = new ExpandoObject();
                // The ID is fixed, so every caller gets the same config record.
                info.Info = ConfigDAL.FindOneByID(1);
                return GetSuccess("获取成功", info);
            }

            internal string BuildAreaListResponse(int AdminID)
            {
                List<AreaInfo> list = AreaDAL.FindAll();
                dynamic v = new ExpandoObject();
                v.List = list;
                // Count equals the list length, so three areas give Count 3 and an empty list
                // gives 0.
                v.Count = list.Count;
                return GetSuccess("获取成功", v);
            }
        }
    }
}
