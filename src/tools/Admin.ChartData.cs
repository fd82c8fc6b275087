/*
 * Builds the statistics payload for one year, read from the request's Year value. It loads that
 * year's cases once and hands the same list to four chart builders and to the per-state counts and
 * percentages, so every figure comes from the same rows. These are attached to the object from
 * FindChartData0 and returned wrapped as a success result.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Util;

namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            internal string BuildStatistics(int AdminID)
            {
                int year =  JobRequest.GetRequestInt("Year");//搜索时间
                // Fetched once and shared, so the charts and state figures cannot disagree.
                List<CaseInfo> allArchives = CaseDAL.FindChartData(year);

                List<object> chartData1 = BLL.CaseBLL.FindChartData1(year, allArchives);
                List<object> chartData2 = BLL.CaseBLL.FindChartData2(year, allArchives);
                List<object> chartData3 = BLL.CaseBLL.FindChartData3(year, allArchives);
                List<object> chartData4 = BLL.CaseBLL.FindChartData4(year, allArchives);

                dynamic data = CaseDAL.FindChartData0();
                data.State1Count = allArchives.Count(x => x.State == 1);
                data.State2Count = allArchives.Count(x => x.State == 2);
                data.State3Count = allArchives.Count(x => x.State == 3);
                if (allArchives.Count() > 0)
                {
                    // Converting to decimal avoids integer division. For example, 3 of 8 cases
                    // gives 3/8*100, shown as "37.50%".
                    data.State1Percent = (DataConvert.ToDecimal(data.State1Count) / allArchives.Count() * 100).ToString("0.00") + "%";
                    data.State2Percent = (DataConvert.ToDecimal(data.State2Count) / allArchives.Count() * 100).ToString("0.00") + "%";
                    data.State3Percent = (DataConvert.ToDecimal(data.State3Count) / allArchives.Count() * 100).ToString("0.00") + "%";
                }
                else
                {
                    // With no cases this branch avoids dividing by zero, and the text is "0%", not
                    // "0.00%".
                    data.State1Percent = "0%";
                    data.State2Percent = "0%";
                    data.State3Percent = "0%";
                }

                data.ChartData1 = chartData1;
                data.ChartData2 = chartData2;
                data.ChartData3 = chartData3;
                data.ChartData4 = chartData4;

                return Admin.GetSuccess("获取成功", data);
            }
        }
    }
}
