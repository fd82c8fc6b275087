using System;
using Model;

namespace Util
{
    /// <summary>
    /// 日期帮助类
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// 未填写的日期（1900-01-01）
        /// </summary>
        public static DateTime DefaultDate
        {
            get { return BaseInfo.DefaultDate; }
        }
    }
}
