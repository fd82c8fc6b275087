using System.Linq;
using Util;

namespace DAL
{
    /// <summary>
    /// 审批表（有 AuditNum 列）共用的审批流转；三级审批表（App 有承办机构、法制机构、行政机关三步）直接继承它
    /// </summary>
    public class AuditDAL<T> : CaseDocDAL<T> where T : new()
    {
        /// <summary>审批已结束，没有哪一级待审（不等于任何角色的 AuditNum；API.SheetMenu.cs 的结案审批表按它提醒结案）</summary>
        public const int Closed = 100;

        private static readonly int[] AllLevels = { AuditNum.One, AuditNum.Two, AuditNum.Three, AuditNum.Four, AuditNum.Five, AuditNum.Six };

        /// <summary>
        /// 记下表单接下来待哪一级审批（存入 AuditNum 列；侧边栏提醒 AuditNum == 角色 AuditNum 的人）。
        /// 规则只看参数，不看表里原来的值，同一请求里最后一次调用为准：
        /// 一张表单依次经过的级别是 One 承办人（网页）→ Two 承办机构、Three 法制机构、Four 行政机关负责人（App）
        /// → Five、Six（网页）；两级审批表没有 Three 这一步（见 TwoStepAuditDAL）。
        /// "Next"：存 level 之后的下一级；level 是最后一级（Six）或更高时存 Closed（100，审批结束）。
        /// "Prev"：存 level 之前的上一级，最低退到 One（承办人修改）。
        /// 于是网页承办人提交 (Four,"Next") 为 Five，(Five,"Next") 为 Six，(Six,"Next") 为 100，网页的退回 (Two,"Prev") 为 One
        /// （与取消审核直接写的 One 相同）；App 的 Two/Three/Four 同意交给下一级，Four 同意后交给网页的 Five，不同意退回上一级。
        /// 级别值取 Util.AuditNum（One..Six 依次增大）。
        /// </summary>
        public static int Audit(int id, int level, string dir)
        {
            return Audit(id, level, dir, AllLevels);
        }

        protected static int Audit(int id, int level, string dir, int[] levels)
        {
            int num = dir == "Prev"
                ? levels.Where(x => x < level).DefaultIfEmpty(levels[0]).Max()
                : levels.Where(x => x > level).DefaultIfEmpty(Closed).Min();
            return Execute("UPDATE [" + Table + "] SET AuditNum=@p0 WHERE ID=@p1", num, id);
        }
    }

    /// <summary>
    /// 两级审批表：App 只有承办机构（Two）和行政机关（Four）两步，没有 Three，流转时跳过它
    /// </summary>
    public class TwoStepAuditDAL<T> : AuditDAL<T> where T : new()
    {
        private static readonly int[] Levels = { AuditNum.One, AuditNum.Two, AuditNum.Four, AuditNum.Five, AuditNum.Six };

        /// <summary>同 AuditDAL.Audit 的规则，只是级别里没有 Three：(Two,"Next") 为 Four，(Four,"Prev") 为 Two</summary>
        public static new int Audit(int id, int level, string dir)
        {
            return Audit(id, level, dir, Levels);
        }
    }
}
