/*
 * Fills every public writable string and DateTime property of the constructed subclass through
 * reflection, so entities start with "" and a fixed unset date instead of null and
 * DateTime.MinValue.
 */
using System;
using System.Reflection;

namespace Model
{
    /// <summary>
    /// 实体基类：字符串属性默认为空串，日期属性默认为 1900-01-01
    /// </summary>
    public class BaseInfo
    {
        public static readonly DateTime DefaultDate = new DateTime(1900, 1, 1);

        public BaseInfo()
        {
            // GetType() returns the runtime subclass, so the derived type's properties are the
            // ones filled.
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanWrite || p.GetIndexParameters().Length > 0 || p.GetSetMethod() == null)
                {
                    continue;
                }
                if (p.PropertyType == typeof(string))
                {
                    p.SetValue(this, "", null);
                }
                else if (p.PropertyType == typeof(DateTime))
                {
                    // Any other type, such as int or decimal, keeps its ordinary default of 0.
                    p.SetValue(this, DefaultDate, null);
                }
            }
        }
    }
}
