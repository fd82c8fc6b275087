/*
 * Builds the contact block for printed documents from the config row with ID 1. Only Name depends
 * on the department scope.
 */
using System.Dynamic;
using System.Linq;
using DAL;
using Model;

namespace BLL
{
    /// <summary>
    /// 站点配置
    /// </summary>
    public class ConfigBLL
    {
        /// <summary>
        /// 文书上的联系方式，按部门的可见范围（DepartIDs）：Name 为单位名称（"0" 或空为全局，取配置的 ComName，
        /// 否则为范围内各部门的名称），Contact、Phone、Address 取配置（ID 为 1）的联系人、电话、地址
        /// </summary>
        public static dynamic GetContact(string DepartIDs)
        {
            ConfigInfo config = ConfigDAL.FindOneByID(1);
            string scope = (DepartIDs ?? "").Trim();
            dynamic contact = new ExpandoObject();
            // "0" or "" gives ComName. "3,5" gives the names of departments 3 and 5, joined with
            // "、" in the order DepartDAL returns them.
            contact.Name = scope == "" || scope == "0" ? config.ComName : string.Join("、", DepartDAL.FindListByIDs(scope).Select(x => x.Name));
            contact.Contact = config.Contact;
            contact.Phone = config.Phone;
            contact.Address = config.Address;
            return contact;
        }
    }
}
