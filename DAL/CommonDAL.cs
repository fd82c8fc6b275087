/*
 * Runs generic row operations on tables named at run time. Each public method first passes the
 * table name, and any column it touches, through CheckTable, which strips brackets and compares
 * them against the column set DbHelper.Columns reads from the schema. Only a name that passed this
 * check is pasted into SQL, while IDs and values are bound as @p parameters. ToIDs and InParams
 * are also used by other DAL classes to build parameterized IN lists. A failed check makes a
 * method return false, except the sort helpers, which throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;

namespace DAL
{
    /// <summary>
    /// 通用操作：表名、列名由调用方传入（可带方括号），使用前都对照数据库结构核对
    /// </summary>
    public static class CommonDAL
    {
        /// <summary>去掉方括号后的表名；表不存在或缺少所需的列时为 null</summary>
        private static string CheckTable(string table, params string[] columns)
        {
            // "[m_menu] " becomes "m_menu"; null becomes "", which matches no table.
            string name = (table ?? "").Trim().Trim('[', ']');
            HashSet<string> cols = DbHelper.Columns(name);
            // An empty set means the table does not exist. Column names compare
            // case-insensitively, and passing no columns checks only the table.
            if (cols.Count == 0 || columns.Any(c => string.IsNullOrEmpty(c) || !cols.Contains(c)))
            {
                return null;
            }
            return name;
        }

        /// <summary>把逗号分隔的 ID 串转为整数列表；含非数字的项时为 null</summary>
        internal static List<int> ToIDs(string ids)
        {
            List<int> list = new List<int>();
            foreach (string part in (ids ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                // RemoveEmptyEntries keeps whitespace-only parts such as the " " in "1, ,2", so
                // they are skipped here.
                if (part.Trim() == "")
                {
                    continue;
                }
                if (!int.TryParse(part.Trim(), out id))
                {
                    // One bad part rejects the whole string: "3,x,5" gives null, while "3, 5,3"
                    // gives [3, 5].
                    return null;
                }
                list.Add(id);
            }
            // Duplicates are removed so the IN list gets one parameter per ID; null or empty input
            // gives an empty list.
            return list.Distinct().ToList();
        }

        /// <summary>IN 子句的参数占位：@p{start}, @p{start+1} ...</summary>
        internal static string InParams(int count, int start = 0)
        {
            // InParams(3) gives "@p0,@p1,@p2" and InParams(2, 1) gives "@p1,@p2"; a count of 0
            // gives an empty string.
            return string.Join(",", Enumerable.Range(start, count).Select(i => "@p" + i));
        }

        /// <summary>按 ID 删除一行</summary>
        public static bool DeleteByID(int id, string table)
        {
            string name = CheckTable(table, "ID");
            if (name == null)
            {
                return false;
            }
            return DbHelper.Execute("DELETE FROM [" + name + "] WHERE ID=@p0", id) > 0;
        }

        /// <summary>按逗号分隔的 ID 串批量删除；空串不删除任何行</summary>
        public static bool DeleteByIDs(string ids, string table)
        {
            string name = CheckTable(table, "ID");
            List<int> list = ToIDs(ids);
            if (name == null || list == null || list.Count == 0)
            {
                return false;
            }
            // Each ID becomes its own parameter, matching the placeholders built from the same
            // count.
            return DbHelper.Execute("DELETE FROM [" + name + "] WHERE ID IN (" + InParams(list.Count) + ")", list.Cast<object>().ToArray()) > 0;
        }

        /// <summary>按 ID 修改一列</summary>
        public static bool UpdateColumnByID(int id, string column, object value, string table)
        {
            string name = CheckTable(table, column);
            // The ID column is refused even though it exists, so a row's key cannot be changed
            // through this method.
            if (name == null || string.Equals(column, "ID", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // A null value is written as an empty string. The column name keeps the caller's
            // spelling, which has already been checked to exist in the table.
            return DbHelper.Execute("UPDATE [" + name + "] SET [" + column + "]=@p0 WHERE ID=@p1", value ?? "", id) > 0;
        }

        /// <summary>下一个排序值（全表最大 Sort + 1）</summary>
        public static int MaxSort(string table)
        {
            // With Sort values 3 and 7 this returns 8; an empty table gives 0 + 1 = 1.
            return NextSort(table, "SELECT IFNULL(MAX(Sort),0)+1 FROM [{0}]");
        }

        /// <summary>下一个排序值（同一 ParentID 下最大 Sort + 1）</summary>
        public static int MaxSort(string table, int parentID)
        {
            return NextSort(table, "SELECT IFNULL(MAX(Sort),0)+1 FROM [{0}] WHERE ParentID=@p0", parentID);
        }

        /// <summary>下一个排序值（全表）</summary>
        public static int MaxFlagSort(string table)
        {
            return MaxSort(table);
        }

        /// <summary>下一个排序值（同一 ParentID 下）</summary>
        public static int MaxFlagSort(string table, int parentID)
        {
            return MaxSort(table, parentID);
        }

        private static int NextSort(string table, string sql, params object[] ps)
        {
            // The parentID overload passes one parameter, so its table must also have a ParentID
            // column. The checked name then replaces {0} in the SQL.
            string name = ps.Length == 0 ? CheckTable(table, "Sort") : CheckTable(table, "Sort", "ParentID");
            if (name == null)
            {
                // Unlike the other helpers, a failed check throws here instead of returning a
                // value.
                throw new ArgumentException("表【" + table + "】不存在或没有排序列");
            }
            return Convert.ToInt32(DbHelper.Scalar(string.Format(sql, name), ps));
        }

        /// <summary>修改一行的 Sort</summary>
        public static bool ReSort(int id, int sort, string table)
        {
            // Returns false when the table has no Sort column or no row has this ID.
            return UpdateColumnByID(id, "Sort", sort, table);
        }

        /// <summary>修改一行的 TotalSort</summary>
        public static bool ReTotalSort(int id, int totalSort, string table)
        {
            return UpdateColumnByID(id, "TotalSort", totalSort, table);
        }

        /// <summary>
        /// 文书表（Case_Xxx 对应 [m_case_xxx]）中该案件的记录：ID（字符串，无记录为 ""）、Back（退回说明，"" 为正常）、
        /// AuditNum（待审核级别，无记录或无此列为 -1）、IsExamine（无此列为 0）
        /// </summary>
        public static dynamic FindBack(string method, int caseID)
        {
            dynamic back = new ExpandoObject();
            back.ID = "";
            back.Back = "";
            back.AuditNum = -1;
            back.IsExamine = 0;
            // Method "Case_Xxx" maps to table "m_case_xxx". A table without ID and CaseID columns
            // leaves the defaults set above.
            string name = CheckTable("m_" + (method ?? "").ToLower(), "ID", "CaseID");
            if (name == null)
            {
                return back;
            }
            // Only the newest record of the case, by ID, is read.
            DataTable dt = DbHelper.Table("SELECT * FROM [" + name + "] WHERE CaseID=@p0 ORDER BY ID DESC LIMIT 1", caseID);
            if (dt.Rows.Count == 0)
            {
                return back;
            }
            DataRow row = dt.Rows[0];
            back.ID = row["ID"].ToString();
            // Back, AuditNum and IsExamine are optional columns; a missing one keeps its default.
            if (dt.Columns.Contains("Back"))
            {
                back.Back = row["Back"].ToString();
            }
            if (dt.Columns.Contains("AuditNum"))
            {
                back.AuditNum = Convert.ToInt32(row["AuditNum"]);
            }
            if (dt.Columns.Contains("IsExamine"))
            {
                back.IsExamine = Convert.ToInt32(row["IsExamine"]);
            }
            return back;
        }
    }
}
