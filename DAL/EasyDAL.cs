/*
 * Stores simple-procedure records and handles their numbering, visibility and soft deletion.
 * Listing and IsVisible share the Visible SQL fragment, which needs the admin ID bound as @p1, so
 * both pass that argument second. Numbering combines FindDeleteNum, which offers the number of a
 * soft-deleted record that no normal record of the same year uses, with the MaxNum overloads for
 * the next new number. Other methods update single columns or mark state, and Delete and Settle
 * act only on records not yet deleted.
 */
using System;
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// 简易程序（责改、当场处罚）[m_easy]
    /// 删除只做标记：DeleteType 为 0 是正常记录，Delete 置 1，行和编号都保留，编号由 FindDeleteNum 重新分配；
    /// 已删除的不出现在列表和查重里。State：0 办理中，1 已结案（Settle）。
    /// </summary>
    public class EasyDAL : BaseDAL<EasyInfo>
    {
        /// <summary>管理员 @p1 能看到的部门（所在部门的 DepartIDs 为 "0" 时全部，否则为其中的部门和本部门）</summary>
        private const string Visible = " AND EXISTS (SELECT 1 FROM [m_admin] a LEFT JOIN [m_depart] d ON d.ID=a.DepartID WHERE a.ID=@p1 AND (a.DepartID=[m_easy].DepartID"
            + " OR IFNULL(d.DepartIDs,'')='0' OR ','||REPLACE(IFNULL(d.DepartIDs,''),' ','')||',' LIKE '%,'||[m_easy].DepartID||',%'))";

        /// <summary>
        /// 分页：departID、type 为 0、state 小于 0 时不筛选；只列管理员可见的部门
        /// （所在部门的 DepartIDs 为 "0" 时全部，否则为其中的部门和本部门）
        /// </summary>
        public static List<EasyInfo> FindPage(int departID, int adminID, int type, int state, PagerInfo pager, out int total)
        {
            // Arguments bind as departID @p0, adminID @p1, type @p2 and state @p3.
            string where = "DeleteType=0 AND (@p0=0 OR DepartID=@p0) AND (@p2=0 OR Type=@p2) AND (@p3<0 OR State=@p3)" + Visible;
            // Only the exact value "desc" sorts newest first; anything else sorts by ID ascending.
            return Page(where, pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total, departID, adminID, type, state);
        }

        /// <summary>该身份证号 7 天之内的责改（Type 1），没有时为空对象</summary>
        public static EasyInfo FindOneByIDCard(string idCard)
        {
            // The cutoff binds as "yyyy-MM-dd HH:mm:ss" text, so the text comparison keeps records
            // created at or after that moment.
            return QueryOne("SELECT * FROM [m_easy] WHERE DeleteType=0 AND Type=1 AND IDCard=@p0 AND CreateDate>=@p1 ORDER BY ID DESC LIMIT 1",
                idCard ?? "", DateTime.Now.AddDays(-7));
        }

        /// <summary>
        /// 可重新使用的编号：同一类型（NumType 1、4 还要同一部门）已删除记录的编号，且同一年（OrderDate）里没有正常记录在用；
        /// 没有时为 ""。找到时 date 为那条记录的 OrderDate
        /// </summary>
        public static string FindDeleteNum(int numType, int departID, int type, ref DateTime date)
        {
            // For these number types, a number is reused only within the same department.
            bool byDepart = numType == 1 || numType == 4;
            // departID is always passed so that type stays @p1, even when the department condition
            // is left out. The year compared is the deleted record's own OrderDate year, and the
            // record with the lowest ID is chosen.
            EasyInfo info = QueryOne("SELECT Num, OrderDate FROM [m_easy] e WHERE DeleteType<>0 AND Num<>'' AND Type=@p1" + (byDepart ? " AND DepartID=@p0" : "")
                + " AND NOT EXISTS (SELECT 1 FROM [m_easy] l WHERE l.DeleteType=0 AND l.Num=e.Num AND l.Type=e.Type"
                + (byDepart ? " AND l.DepartID=e.DepartID" : "") + " AND substr(l.OrderDate,1,4)=substr(e.OrderDate,1,4))"
                + " ORDER BY ID LIMIT 1", departID, type);
            // date is left unchanged when no number is found.
            if (info.Num != "")
            {
                date = info.OrderDate;
            }
            return info.Num;
        }

        /// <summary>本部门该类型今年（OrderDate）最大的编号（按数字，含已删除的），没有时为 0</summary>
        public static int MaxNum(int departID, int type)
        {
            // CAST makes "10" rank above "9". The current year as text is compared with the first
            // four characters of the stored date.
            return Scalar("SELECT MAX(CAST(Num AS INTEGER)) FROM [m_easy] WHERE Num<>'' AND Type=@p0 AND DepartID=@p1 AND substr(OrderDate,1,4)=@p2",
                type, departID, DateTime.Now.Year.ToString());
        }

        /// <summary>该类型今年（OrderDate）最大的编号（按数字，含已删除的），没有时为 0</summary>
        public static int MaxNum(int type)
        {
            return Scalar("SELECT MAX(CAST(Num AS INTEGER)) FROM [m_easy] WHERE Num<>'' AND Type=@p0 AND substr(OrderDate,1,4)=@p1",
                type, DateTime.Now.Year.ToString());
        }

        /// <summary>新增，CreateDate 为空时取现在（20 分钟内可删除按它算），返回新 ID</summary>
        public static new int Save(EasyInfo info)
        {
            // The default CreateDate is replaced by the current time before the base Save runs.
            if (info.CreateDate == BaseInfo.DefaultDate)
            {
                info.CreateDate = DateTime.Now;
            }
            return BaseDAL<EasyInfo>.Save(info);
        }

        /// <summary>网页修改：只写 SaveEasyInfo 送来的各列（开单人、签名、短信码、二维码、发票等不变），返回 ID，失败为 0</summary>
        public static int Modify(EasyInfo info)
        {
            // State and DeleteType are also written from info, so the caller must supply the
            // record's current values; ID is @p32.
            int n = Execute("UPDATE [m_easy] SET DepartID=@p0,EasyCauseActionID=@p1,Imgs=@p2,PersonType=@p3,Num=@p4,DocNum=@p5,RealName=@p6,Mobile=@p7,"
                + "IDCard=@p8,Lat=@p9,Lng=@p10,Address=@p11,AFLat=@p12,AFLng=@p13,AFAddress=@p14,AFDate=@p15,CorrectType=@p16,CorrectDate=@p17,"
                + "PunishType=@p18,PunishMoney=@p19,PerformType=@p20,ExtendDate=@p21,BillNum=@p22,ZBRRealName=@p23,ZBRLawNum=@p24,XBRRealName=@p25,"
                + "XBRLawNum=@p26,State=@p27,Type=@p28,DeleteType=@p29,OrderDate=@p30,JADate=@p31 WHERE ID=@p32",
                info.DepartID, info.EasyCauseActionID, info.Imgs, info.PersonType, info.Num, info.DocNum, info.RealName, info.Mobile,
                info.IDCard, info.Lat, info.Lng, info.Address, info.AFLat, info.AFLng, info.AFAddress, info.AFDate, info.CorrectType, info.CorrectDate,
                info.PunishType, info.PunishMoney, info.PerformType, info.ExtendDate, info.BillNum, info.ZBRRealName, info.ZBRLawNum, info.XBRRealName,
                info.XBRLawNum, info.State, info.Type, info.DeleteType, info.OrderDate, info.JADate, info.ID);
            return n > 0 ? info.ID : 0;
        }

        /// <summary>管理员能否看到这个未删除的记录（同列表的部门范围）</summary>
        public static bool IsVisible(int id, int adminID)
        {
            return Scalar("SELECT COUNT(*) FROM [m_easy] WHERE ID=@p0 AND DeleteType=0" + Visible, id, adminID) > 0;
        }

        /// <summary>删除（标记 DeleteType=1，编号留给 FindDeleteNum）</summary>
        public static bool Delete(int id)
        {
            // The DeleteType condition makes a second delete of the same record return false.
            return Execute("UPDATE [m_easy] SET DeleteType=1 WHERE ID=@p0 AND DeleteType=0", id) > 0;
        }

        /// <summary>缴费二维码图片地址</summary>
        public static bool PayEwm(int id, string payEwm)
        {
            return Execute("UPDATE [m_easy] SET PayEwm=@p0 WHERE ID=@p1", payEwm ?? "", id) > 0;
        }

        /// <summary>电子发票图片地址</summary>
        public static bool EBill(int id, string eBill)
        {
            return Execute("UPDATE [m_easy] SET EBill=@p0 WHERE ID=@p1", eBill ?? "", id) > 0;
        }

        public static bool SaveSignName(int id, string signName)
        {
            return Execute("UPDATE [m_easy] SET SignName=@p0 WHERE ID=@p1", signName ?? "", id) > 0;
        }

        /// <summary>结案：State 1，结案时间为现在</summary>
        public static bool Settle(int id)
        {
            // Deleted records are not settled, and settling again sets JADate to the new time.
            return Execute("UPDATE [m_easy] SET State=1,JADate=@p0 WHERE ID=@p1 AND DeleteType=0", DateTime.Now, id) > 0;
        }
    }
}
