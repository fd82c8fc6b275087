/*
 * Caches all [m_btns] rows in a static list loaded on first read; assigning null forces a reload
 * on the next read.
 */
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 按钮 [m_btns]
    /// </summary>
    public class BtnsDAL : BaseDAL<BtnsInfo>
    {
        private static List<BtnsInfo> list;

        /// <summary>全部按钮的缓存；首次读取时加载，写入后由调用方重新赋值</summary>
        public static List<BtnsInfo> List
        {
            get { return list ?? (list = FindAll()); }
            set { list = value; }
        }
    }
}
