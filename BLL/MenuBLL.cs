/*
 * Checks a button permission against the admin's own Power list and then the role's; either list
 * can grant it.
 */
using System.Linq;
using Model;

namespace BLL
{
    /// <summary>
    /// 菜单与权限
    /// </summary>
    public class MenuBLL
    {
        /// <summary>
        /// 管理员或其角色是否有某个按钮权限：Power 是逗号分隔的权限，按钮权限为 code 本身或以 "-" + code 结尾（如 "btn-3-Pay"）
        /// </summary>
        public static bool Power(string code, AdminInfo admin, RoleInfo role)
        {
            return Has(admin.Power, code) || Has(role.Power, code);
        }

        private static bool Has(string power, string code)
        {
            if (string.IsNullOrEmpty(power) || string.IsNullOrEmpty(code))
            {
                return false;
            }
            // Code "Pay" matches the entries "Pay" and "btn-3-Pay" but not "btn-3-Payx"; empty
            // entries left by ",," never match.
            return power.Split(',').Select(x => x.Trim()).Any(x => x == code || x.EndsWith("-" + code));
        }
    }
}
