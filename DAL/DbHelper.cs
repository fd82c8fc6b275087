/*
 * Runs SQLite statements on a new connection for each call. Every public method goes through Run,
 * which opens a connection from ConnectionString and builds the command with Command, binding each
 * argument to @p0, @p1 ... by position. Run disposes both once the callback returns, so results
 * must be read fully inside the callback. Query maps result columns onto properties of T by name.
 * Columns caches each table's column names, which CommonDAL uses to check names before putting
 * them into SQL, and TableOf derives a table name from an entity type.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace DAL
{
    /// <summary>
    /// SQLite 访问：连接串取 Web.config 的 conn，|DataDirectory| 指向站点的 App_Data；参数依次命名为 @p0, @p1 ...
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// Built on first read and kept for the life of the process; the setter replaces it,
        /// including before first use.
        /// </summary>
        private static string connectionString;

        public static string ConnectionString
        {
            get
            {
                if (connectionString == null)
                {
                    // Uses the AppDomain's DataDirectory value when it is set, otherwise App_Data
                    // under the base directory.
                    string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
                    connectionString = ConfigurationManager.ConnectionStrings["conn"].ConnectionString.Replace("|DataDirectory|", dir);
                }
                return connectionString;
            }
            set { connectionString = value; }
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] ps)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < ps.Length; i++)
            {
                // Null arguments are bound as SQL NULL.
                object v = ps[i] ?? DBNull.Value;
                if (v is DateTime)
                {
                    // Dates are stored as sortable text, so substr(OrderDate,1,4) yields the year
                    // and text comparisons with >= order dates correctly.
                    v = ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss");
                }
                else if (v is decimal)
                {
                    v = Convert.ToDouble(v);
                }
                // ps[0] binds to @p0 and ps[1] to @p1, so the placeholder numbers in SQL must
                // match argument positions.
                cmd.Parameters.AddWithValue("@p" + i, v);
            }
            return cmd;
        }

        private static TResult Run<TResult>(string sql, object[] ps, Func<SqliteCommand, TResult> action)
        {
            using (SqliteConnection conn = new SqliteConnection(ConnectionString))
            {
                conn.Open();
                using (SqliteCommand cmd = Command(conn, sql, ps))
                {
                    return action(cmd);
                }
            }
        }

        public static int Execute(string sql, params object[] ps)
        {
            return Run(sql, ps, cmd => cmd.ExecuteNonQuery());
        }

        public static object Scalar(string sql, params object[] ps)
        {
            return Run(sql, ps, cmd => cmd.ExecuteScalar());
        }

        /// <summary>插入一行并返回新 ID</summary>
        public static int Insert(string sql, params object[] ps)
        {
            return Run(sql, ps, cmd =>
            {
                // last_insert_rowid is per connection, so it is read on the same connection right
                // after the insert. Parameters are cleared because the second statement has none.
                cmd.ExecuteNonQuery();
                cmd.CommandText = "SELECT last_insert_rowid()";
                cmd.Parameters.Clear();
                return Convert.ToInt32(cmd.ExecuteScalar());
            });
        }

        public static DataTable Table(string sql, params object[] ps)
        {
            return Run(sql, ps, cmd =>
            {
                DataTable dt = new DataTable();
                using (IDataReader r = cmd.ExecuteReader())
                {
                    dt.Load(r);
                }
                return dt;
            });
        }

        public static List<T> Query<T>(string sql, params object[] ps) where T : new()
        {
            return Run(sql, ps, cmd =>
            {
                List<T> list = new List<T>();
                using (IDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        T info = new T();
                        for (int i = 0; i < r.FieldCount; i++)
                        {
                            // GetProperty matches the exact, case-sensitive column name. Columns
                            // without a writable property are ignored, and NULL columns leave the
                            // property at the value new T() gave it.
                            var p = typeof(T).GetProperty(r.GetName(i));
                            if (p != null && p.CanWrite && !r.IsDBNull(i))
                            {
                                p.SetValue(info, ToType(r.GetValue(i), p.PropertyType), null);
                            }
                        }
                        list.Add(info);
                    }
                }
                return list;
            });
        }

        private static object ToType(object v, Type type)
        {
            // Dates come back as stored text and are parsed here. Other values are converted, so
            // an Int64 5 from SQLite becomes an Int32 for an int property.
            if (type == typeof(DateTime) && !(v is DateTime))
            {
                return DateTime.Parse(v.ToString());
            }
            return type.IsInstanceOfType(v) ? v : Convert.ChangeType(v, type);
        }

        /// <summary>
        /// Keyed by table name without regard to case, so "M_Menu" and "m_menu" share one entry.
        /// </summary>
        private static readonly Dictionary<string, HashSet<string>> columns = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>表的列名（表不存在时为空集），用来核对调用方传入的表名和列名</summary>
        public static HashSet<string> Columns(string table)
        {
            table = table.Trim('[', ']');
            // The lock covers both the lookup and the schema read, so concurrent callers asking
            // for a new table read it only once.
            lock (columns)
            {
                HashSet<string> set;
                if (!columns.TryGetValue(table, out set))
                {
                    set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    if (Regex.IsMatch(table, @"^\w+$"))
                    {
                        foreach (DataRow row in Table("PRAGMA table_info([" + table + "])").Rows)
                        {
                            set.Add(row["name"].ToString());
                        }
                    }
                    // The set is cached even when empty, so later lookups of that name never query
                    // the schema again.
                    columns[table] = set;
                }
                return set;
            }
        }

        /// <summary>实体类对应的表名：m_ + 去掉 Info 的类名（蛇形）；ServiceInfo 为 m_kf</summary>
        public static string TableOf(Type type)
        {
            if (type.Name == "ServiceInfo")
            {
                return "m_kf";
            }
            // EasyCauseActionInfo becomes EasyCauseAction, then Easy_Cause_Action, then
            // m_easy_cause_action. The lookbehind keeps the first capital from getting an
            // underscore.
            string name = Regex.Replace(type.Name, "Info$", "");
            return "m_" + Regex.Replace(name, "(?<!^)([A-Z])", "_$1").ToLower();
        }
    }
}
