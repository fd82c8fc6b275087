/*
 * Generic CRUD for an entity type. The table name and its column set come from DbHelper,
 * properties are matched to columns by name, and values are bound as @p0, @p1, … in argument
 * order. Single-row reads give an empty object instead of null, and Page runs a count and a
 * LIMIT/OFFSET query from one condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;

namespace DAL
{
    /// <summary>
    /// 通用增删改查：表名由实体类名得出，只读写表里有的列（实体上仅用于显示的属性不入库）
    /// </summary>
    public class BaseDAL<T> where T : new()
    {
        protected static readonly string Table = DbHelper.TableOf(typeof(T));

        /// <summary>实体上同时是表列的属性（不含 ID）</summary>
        private static List<System.Reflection.PropertyInfo> Stored()
        {
            HashSet<string> cols = DbHelper.Columns(Table);
            // Filtering by the table's columns lets entities carry display-only properties. ID is
            // left out because Insert returns it and Update uses it only in WHERE.
            return typeof(T).GetProperties().Where(p => p.Name != "ID" && p.CanWrite && cols.Contains(p.Name)).ToList();
        }

        private static object Value(System.Reflection.PropertyInfo p, T info)
        {
            return p.GetValue(info, null) ?? (p.PropertyType == typeof(string) ? "" : null);
        }

        public static T FindOneByID(int id)
        {
            return QueryOne("SELECT * FROM [" + Table + "] WHERE ID=@p0", id);
        }

        public static List<T> FindAll()
        {
            // Tables with a Sort column come back in Sort order, with ties broken by ID.
            return Query("SELECT * FROM [" + Table + "] ORDER BY " + (DbHelper.Columns(Table).Contains("Sort") ? "Sort, ID" : "ID"));
        }

        /// <summary>新增，返回新 ID</summary>
        public static int Save(T info)
        {
            var props = Stored();
            string sql = "INSERT INTO [" + Table + "] (" + string.Join(",", props.Select(p => "[" + p.Name + "]")) + ") VALUES ("
                + string.Join(",", props.Select((p, i) => "@p" + i)) + ")";
            return DbHelper.Insert(sql, props.Select(p => Value(p, info)).ToArray());
        }

        /// <summary>按 ID 修改全部列，返回该行 ID，失败为 0</summary>
        public static int Update(T info)
        {
            var props = Stored();
            int id = Convert.ToInt32(typeof(T).GetProperty("ID").GetValue(info, null));
            // The ID parameter takes the index after the last column: three stored columns use
            // @p0..@p2 and then WHERE ID=@p3.
            string sql = "UPDATE [" + Table + "] SET " + string.Join(",", props.Select((p, i) => "[" + p.Name + "]=@p" + i))
                + " WHERE ID=@p" + props.Count;
            return DbHelper.Execute(sql, props.Select(p => Value(p, info)).Concat(new object[] { id }).ToArray()) > 0 ? id : 0;
        }

        public static int Edit(T info)
        {
            return Update(info);
        }

        protected static List<T> Query(string sql, params object[] ps)
        {
            return DbHelper.Query<T>(sql, ps);
        }

        /// <summary>取一行，没有时为空对象</summary>
        protected static T QueryOne(string sql, params object[] ps)
        {
            // Callers test the result's ID for 0 instead of checking for null.
            return DbHelper.Query<T>(sql, ps).FirstOrDefault() ?? new T();
        }

        protected static int Scalar(string sql, params object[] ps)
        {
            object v = DbHelper.Scalar(sql, ps);
            // No row and NULL both map to 0, as with MAX(ID) over an empty table.
            return v == null || v is DBNull ? 0 : Convert.ToInt32(v);
        }

        protected static int Execute(string sql, params object[] ps)
        {
            return DbHelper.Execute(sql, ps);
        }

        /// <summary>分页：where 为条件（可带参数），order 为排序，total 为总数；PageIndex 从 1 开始</summary>
        protected static List<T> Page(string where, string order, PagerInfo pager, out int total, params object[] ps)
        {
            total = Scalar("SELECT COUNT(*) FROM [" + Table + "] WHERE " + where, ps);
            int size = pager.PageSize > 0 ? pager.PageSize : 10;
            int index = pager.PageIndex > 0 ? pager.PageIndex : 1;
            // LIMIT and OFFSET take the next two parameter numbers after the caller's. With two
            // filter parameters and a page size of 10, page 3 binds @p2=10 and @p3=20.
            return Query("SELECT * FROM [" + Table + "] WHERE " + where + " ORDER BY " + order + " LIMIT @p" + ps.Length + " OFFSET @p" + (ps.Length + 1), ps.Concat(new object[] { size, (index - 1) * size }).ToArray());
        }
    }
}
