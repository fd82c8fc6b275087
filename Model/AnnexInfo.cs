/*
 * Holds a case attachment. ImgList is rebuilt from Path on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Model
{
    /// <summary>
    /// 附件
    /// </summary>
    public class AnnexInfo : BaseInfo
    {
        public int ID { get; set; }
        public string Back { get; set; }
        public int CaseID { get; set; }
        public DateTime CreateDate { get; set; }
        public string Method { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public DateTime SendDate { get; set; }
        public int Type { get; set; }

        // 以下仅用于显示，不入库
        /// <summary>图片地址列表（由 Path 按逗号拆分）</summary>
        public List<string> ImgList
        {
            // Empty pieces are dropped, so "a.jpg,,b.jpg," gives two items and an empty Path gives
            // an empty list. No trimming is done, so " b.jpg" keeps its space.
            get { return (Path ?? "").Split(',').Where(x => x != "").ToList(); }
        }
    }
}
