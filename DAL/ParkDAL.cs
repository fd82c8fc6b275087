/*
 * Reads and writes parking tickets in [m_park] by passing SQL to BaseDAL's Page, Query, QueryOne,
 * Scalar and Execute. Each @pN is bound to the Nth trailing argument, counting from 0. Save
 * inserts a ticket. Update (web) and Edit (app) rewrite different column sets, ChuFa, Pay and
 * Cancel change one ticket's type or state, and Delete removes it. The per-plate Edit overloads
 * write owner details onto every ticket of a car. Most string arguments are turned from null into
 * "" before binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;

namespace DAL
{
    /// <summary>
    /// 违停 [m_park]
    /// State：0 未缴费（新开的单），1 已缴费（Pay），2 已撤销（Cancel）；查询的 state 小于 0 时不按状态筛选。
    /// Type：1 告知单（新开的单），2 处罚（ChuFa）。
    /// </summary>
    public class ParkDAL : BaseDAL<ParkInfo>
    {
        /// <summary>
        /// 分页：执法人、协办人按姓名包含筛选，departID 为 0、state 小于 0 时不筛选；
        /// 只列管理员可见的部门（所在部门的 DepartIDs 为 "0" 时全部，否则为其中的部门和本部门）
        /// </summary>
        public static List<ParkInfo> FindPage(string zbrRealName, string xbrRealName, int departID, int adminID, int state, PagerInfo pager, out int total)
        {
            // Each filter is switched off inside the SQL by its empty or sentinel value, so the
            // parameter list never changes. The EXISTS clause looks up admin @p3 and lets a ticket
            // through in three cases: it is in the admin's own department, the admin's department
            // has DepartIDs '0', or the ticket's DepartID appears in that list once spaces are
            // removed and commas are added at both ends. For example, "3, 12" becomes ",3,12,",
            // which matches DepartID 12 through '%,12,%' but not 1.
            string where = "(@p0='' OR ZBRRealName LIKE '%'||@p0||'%') AND (@p1='' OR XBRRealName LIKE '%'||@p1||'%')"
                + " AND (@p2=0 OR DepartID=@p2) AND (@p4<0 OR State=@p4)"
                + " AND EXISTS (SELECT 1 FROM [m_admin] a LEFT JOIN [m_depart] d ON d.ID=a.DepartID WHERE a.ID=@p3 AND (a.DepartID=[m_park].DepartID"
                + " OR IFNULL(d.DepartIDs,'')='0' OR ','||REPLACE(IFNULL(d.DepartIDs,''),' ','')||',' LIKE '%,'||[m_park].DepartID||',%'))";
            // The argument order follows the placeholder numbers, so adminID is @p3 and state is
            // @p4. Only the exact string "desc" sorts newest first.
            return Page(where, pager.Desc == "desc" ? "ID DESC" : "ID", pager, out total, zbrRealName ?? "", xbrRealName ?? "", departID, adminID, state);
        }

        /// <summary>这些车牌的全部记录；参数是调用方已把单引号双写、用 "','" 连起来的车牌</summary>
        public static List<ParkInfo> FindListByCarNums(string carNums)
        {
            // Splitting on "','" and undoing the doubled quotes recovers the raw plates so they
            // can be bound as parameters. For example, "A1','B''2" gives A1 and B'2. A null input
            // gives one empty plate.
            object[] nums = (carNums ?? "").Split(new[] { "','" }, StringSplitOptions.None).Select(x => (object)x.Replace("''", "'")).ToArray();
            // One placeholder is made per plate, for example "@p0,@p1" for two, and the
            // placeholders line up with nums by index.
            return Query("SELECT * FROM [m_park] WHERE CarNum IN (" + string.Join(",", nums.Select((x, i) => "@p" + i)) + ")", nums);
        }

        /// <summary>该管理员开出的违停单数</summary>
        public static int FindCount(int adminID)
        {
            return Scalar("SELECT COUNT(*) FROM [m_park] WHERE AdminID=@p0", adminID);
        }

        /// <summary>该车牌的记录（新的在前），state 小于 0 时为全部状态</summary>
        public static List<ParkInfo> FindParkByCarNum(int state, string carNum)
        {
            // A state below zero turns off the state test, so -1 returns every ticket for the
            // plate.
            return Query("SELECT * FROM [m_park] WHERE CarNum=@p0 AND (@p1<0 OR State=@p1) ORDER BY ID DESC", carNum ?? "", state);
        }

        /// <summary>该车牌最新的一条</summary>
        public static ParkInfo FindParkByCarNum(string carNum)
        {
            return QueryOne("SELECT * FROM [m_park] WHERE CarNum=@p0 ORDER BY ID DESC LIMIT 1", carNum ?? "");
        }

        /// <summary>该车牌最早的一条</summary>
        public static ParkInfo FindParkByCarNumAsc(string carNum)
        {
            return QueryOne("SELECT * FROM [m_park] WHERE CarNum=@p0 ORDER BY ID LIMIT 1", carNum ?? "");
        }

        /// <summary>该车牌一天之内开出、未撤销的一条（1天之内不能重复处罚）</summary>
        public static ParkInfo FindOneByCarNum(string carNum)
        {
            // The cutoff is 24 hours before now, not midnight. Rows in State 2 are ignored, so a
            // cancelled ticket never counts.
            return QueryOne("SELECT * FROM [m_park] WHERE CarNum=@p0 AND State<>2 AND CreateDate>=@p1 ORDER BY ID DESC LIMIT 1",
                carNum ?? "", DateTime.Now.AddDays(-1));
        }

        /// <summary>全部违停单里最大的编号（按数字），没有时为 0</summary>
        public static int MaxNum()
        {
            // Num is text, so it is cast to compare as a number, because as text "9" would rank
            // above "10". Empty Num values are skipped before the cast.
            return Scalar("SELECT MAX(CAST(Num AS INTEGER)) FROM [m_park] WHERE Num<>''");
        }

        /// <summary>新增，CreateDate 为空时取现在（也写回 info，发短信要用），返回新 ID</summary>
        public static new int Save(ParkInfo info)
        {
            // BaseInfo starts every DateTime at DefaultDate, so equality means the caller never
            // set CreateDate.
            if (info.CreateDate == BaseInfo.DefaultDate)
            {
                info.CreateDate = DateTime.Now;
            }
            // The base class is named because this method hides BaseDAL.Save with new. A plain
            // Save(info) here would call itself.
            return BaseDAL<ParkInfo>.Save(info);
        }

        /// <summary>网页修改（SavePark 送来的各列，开单人不变），返回 ID，失败为 0</summary>
        public static new int Update(ParkInfo info)
        {
            // AdminID, Num, Type, RealName, Mobile, the XBR columns, CreateDate, PayMoney and
            // SignName are left untouched. ID is last at @p13.
            int n = Execute("UPDATE [m_park] SET DepartID=@p0,CarNum=@p1,CarColor=@p2,CarType=@p3,Lat=@p4,Lng=@p5,Address=@p6,Imgs=@p7,"
                + "ZBRRealName=@p8,ZBRLawNum=@p9,State=@p10,HandleID=@p11,HandleDate=@p12 WHERE ID=@p13",
                info.DepartID, info.CarNum, info.CarColor, info.CarType, info.Lat, info.Lng, info.Address, info.Imgs,
                info.ZBRRealName, info.ZBRLawNum, info.State, info.HandleID, info.HandleDate, info.ID);
            // When no row is affected, for example because the ID no longer exists, the method
            // returns 0.
            return n > 0 ? info.ID : 0;
        }

        /// <summary>App 修改：不改编号、状态、类型、短信码、发送次数、处罚类型和开单人，返回 ID，失败为 0</summary>
        public static new int Edit(ParkInfo info)
        {
            // Unlike Update, this sets the owner and XBR columns but leaves DepartID, State,
            // HandleID and HandleDate alone.
            int n = Execute("UPDATE [m_park] SET RealName=@p0,Mobile=@p1,CarNum=@p2,CarColor=@p3,CarType=@p4,Lat=@p5,Lng=@p6,Address=@p7,Imgs=@p8,"
                + "ZBRRealName=@p9,ZBRLawNum=@p10,XBRRealName=@p11,XBRLawNum=@p12 WHERE ID=@p13",
                info.RealName, info.Mobile, info.CarNum, info.CarColor, info.CarType, info.Lat, info.Lng, info.Address, info.Imgs,
                info.ZBRRealName, info.ZBRLawNum, info.XBRRealName, info.XBRLawNum, info.ID);
            return n > 0 ? info.ID : 0;
        }

        /// <summary>把车主姓名、电话写到这个车牌的每一条记录上</summary>
        public static bool Edit(string carNum, string realName, string mobile)
        {
            // The match is on plate, not ID, so every ticket for the car changes. True means at
            // least one row changed.
            return Execute("UPDATE [m_park] SET RealName=@p0,Mobile=@p1 WHERE CarNum=@p2", realName ?? "", mobile ?? "", carNum ?? "") > 0;
        }

        /// <summary>把车主姓名、电话、身份证号和家庭住址写到这个车牌的每一条记录上</summary>
        public static bool Edit(string carNum, string realName, string mobile, string idCard, string homeAddress)
        {
            return Execute("UPDATE [m_park] SET RealName=@p0,Mobile=@p1,IDCard=@p2,HomeAddress=@p3 WHERE CarNum=@p4",
                realName ?? "", mobile ?? "", idCard ?? "", homeAddress ?? "", carNum ?? "") > 0;
        }

        /// <summary>处罚：改为处罚单（Type 2），记下被处罚人姓名和电话</summary>
        public static bool ChuFa(int id, string realName, string mobile)
        {
            // No State condition is checked, so this applies whatever state the ticket is in.
            return Execute("UPDATE [m_park] SET Type=2,RealName=@p0,Mobile=@p1 WHERE ID=@p2", realName ?? "", mobile ?? "", id) > 0;
        }

        /// <summary>缴费：已缴费（State 1），记下缴费人、金额和经办管理员、时间</summary>
        public static bool Pay(int id, int adminID, string realName, string mobile, decimal payMoney)
        {
            return Execute("UPDATE [m_park] SET State=1,RealName=@p0,Mobile=@p1,PayMoney=@p2,HandleID=@p3,HandleDate=@p4 WHERE ID=@p5",
                realName ?? "", mobile ?? "", payMoney, adminID, DateTime.Now, id) > 0;
        }

        /// <summary>撤销：已撤销（State 2），记下经办管理员和时间（20 分钟的限制由调用方判断）</summary>
        public static bool Cancel(int id, int adminID)
        {
            // State is not checked first, and HandleID and HandleDate overwrite any values Pay
            // stored.
            return Execute("UPDATE [m_park] SET State=2,HandleID=@p0,HandleDate=@p1 WHERE ID=@p2", adminID, DateTime.Now, id) > 0;
        }

        /// <summary>开单人删除自己开的单（20 分钟的限制由调用方判断）</summary>
        public static bool Delete(int id, int adminID)
        {
            // Because AdminID is in the WHERE, another admin's ticket returns false, the same
            // result as a missing ID.
            return Execute("DELETE FROM [m_park] WHERE ID=@p0 AND AdminID=@p1", id, adminID) > 0;
        }

        public static bool SaveSignName(int id, string signName)
        {
            return Execute("UPDATE [m_park] SET SignName=@p0 WHERE ID=@p1", signName ?? "", id) > 0;
        }
    }
}
