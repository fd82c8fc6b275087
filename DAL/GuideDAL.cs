/*
 * Stores administrative guidance records and their numbering. Scope limits numbers to one
 * department for NumType 1 to 3 and spans all rows for other types. FindDeleteNum finds a missing
 * number inside a year's sequence so it can be reused, and the MaxNum overloads give the highest
 * number in use. Edit writes the form columns without touching Num or OrderDate, and Update runs
 * Edit and then writes Num separately.
 */
using System;
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 行政指导 [m_guide]
    /// 删除是直接删行（CommonDAL.DeleteByIDs/DeleteByID），所以删掉的编号就是编号序列里的空缺，FindDeleteNum 找的就是它。
    /// </summary>
    public class GuideDAL : BaseDAL<GuideInfo>
    {
        public static List<GuideInfo> FindPage(PagerInfo pager, out int total)
        {
            return Page("1=1", pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total);
        }

        /// <summary>编号范围：NumType 1-3 按部门，4 为全部（与 SaveGuide 里 MaxNum 的用法一致）</summary>
        private static string Scope(string alias, int numType)
        {
            // departID is always bound as @p0, so types without a department scope leave it
            // unused.
            return numType <= 3 ? " AND " + alias + ".DepartID=@p0" : "";
        }

        /// <summary>
        /// 可重新使用的编号：同一范围、同一年（OrderDate）里，一个编号的下一个号没有了而后面还有更大的号，
        /// 这个空缺就是被删掉的编号；返回它（没有时为 0），date 为空缺前一条的 OrderDate（没有时为现在）
        /// </summary>
        public static int FindDeleteNum(int numType, int departID, out DateTime date)
        {
            string n = "CAST({0}.Num AS INTEGER)";
            // Row a qualifies when number a+1 is missing in a's year and a larger number exists in
            // that year. With numbers 1, 2, 4, 5 this returns 3 with row 2's OrderDate. With 1, 2,
            // 3 there is no gap, and a missing 1 before 2, 3 is not found because no row lies
            // below it.
            string sql = "SELECT " + string.Format(n, "a") + "+1 AS Num, a.OrderDate FROM [m_guide] a WHERE a.Num<>''" + Scope("a", numType)
                + " AND NOT EXISTS (SELECT 1 FROM [m_guide] b WHERE b.Num<>''" + Scope("b", numType)
                + " AND " + string.Format(n, "b") + "=" + string.Format(n, "a") + "+1 AND substr(b.OrderDate,1,4)=substr(a.OrderDate,1,4))"
                + " AND EXISTS (SELECT 1 FROM [m_guide] c WHERE c.Num<>''" + Scope("c", numType)
                + " AND " + string.Format(n, "c") + ">" + string.Format(n, "a") + "+1 AND substr(c.OrderDate,1,4)=substr(a.OrderDate,1,4))"
                + " ORDER BY a.OrderDate, " + string.Format(n, "a") + " LIMIT 1";
            GuideInfo gap = QueryOne(sql, departID);
            if (gap.Num == "")
            {
                date = DateTime.Now;
                return 0;
            }
            date = gap.OrderDate;
            // The computed Num comes back as text and is converted to the integer returned.
            return Convert.ToInt32(gap.Num);
        }

        /// <summary>本部门最大的编号（按数字），没有时为 0</summary>
        public static int MaxNum(int departID)
        {
            // There is no year filter here, unlike FindDeleteNum.
            return Scalar("SELECT MAX(CAST(Num AS INTEGER)) FROM [m_guide] WHERE Num<>'' AND DepartID=@p0", departID);
        }

        /// <summary>全部最大的编号（按数字），没有时为 0</summary>
        public static int MaxNum()
        {
            return Scalar("SELECT MAX(CAST(Num AS INTEGER)) FROM [m_guide] WHERE Num<>''");
        }

        /// <summary>网页修改：编号和 OrderDate 不改（SaveGuide 修改时送来的 Num 为空），返回 ID，失败为 0</summary>
        public static new int Edit(GuideInfo info)
        {
            int n = Execute("UPDATE [m_guide] SET AdminID=@p0,DepartID=@p1,DocNum=@p2,RealName=@p3,LegalName=@p4,Address=@p5,PersonName=@p6,"
                + "Mobile=@p7,Purpose=@p8,Type=@p9,IsAgree=@p10,SignName=@p11,SignDate=@p12,ContactName=@p13,ContactPhone=@p14,ContactDate=@p15,"
                + "Context=@p16,GuardDate=@p17,ZBRRealName=@p18,XBRRealName=@p19 WHERE ID=@p20",
                info.AdminID, info.DepartID, info.DocNum, info.RealName, info.LegalName, info.Address, info.PersonName,
                info.Mobile, info.Purpose, info.Type, info.IsAgree, info.SignName, info.SignDate, info.ContactName, info.ContactPhone, info.ContactDate,
                info.Context, info.GuardDate, info.ZBRRealName, info.XBRRealName, info.ID);
            return n > 0 ? info.ID : 0;
        }

        /// <summary>App 修改：编号由 App 送来，OrderDate 不改（App 不送），返回 ID，失败为 0</summary>
        public static new int Update(GuideInfo info)
        {
            // Num is written only when Edit matched a row; the two updates run as separate
            // statements.
            int id = Edit(info);
            if (id > 0)
            {
                Execute("UPDATE [m_guide] SET Num=@p0 WHERE ID=@p1", info.Num, id);
            }
            return id;
        }
    }
}
