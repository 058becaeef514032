// Replacement for TN.ComLib (QualeRix common library): CommonHelper<T>, the table helper, run on the
// SQLite database of the connection string "ADMISSION" through Mono.Data.Sqlite. The table is T's
// class name; a condition object's set properties make the WHERE clause (see SqlCondition); values
// always go in as parameters. GetList/GetOne answer null when no row matches.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace TN.ComLib
{
	public static class CommonHelper<T> where T : new()
	{
		static readonly string Table = typeof(T).Name;

		/// <summary>At most top rows matching the condition, in its ORDER_BY order; null when none.</summary>
		public static List<T> GetList(object condition, int top)
		{
			return Select(condition, top, 0);
		}

		/// <summary>The first row matching the condition, or null.</summary>
		public static T GetOne(object condition)
		{
			List<T> list = GetList(condition, 1);
			return list == null ? default(T) : list[0];
		}

		/// <summary>Inserts the item's values into the table's columns (an INTEGER PRIMARY KEY is left to SQLite); answers the rows added.</summary>
		public static int Insert(T item)
		{
			var names = new List<string>();
			var args = new List<object>();
			foreach (string column in AdmissionDb.Columns(Table))
			{
				PropertyInfo p = typeof(T).GetProperty(column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (p == null)
					continue;
				names.Add("[" + column + "]");
				SqlCondition.Param(args, p.GetValue(item, null));
			}
			string sql = "INSERT INTO [" + Table + "] (" + string.Join(", ", names) + ") VALUES ("
				+ string.Join(", ", Enumerable.Range(0, args.Count).Select(i => "@p" + i)) + ")";
			return AdmissionDb.Execute(sql, args);
		}

		/// <summary>The table's last identity value (its AUTOINCREMENT counter, 0 before the first row) plus increment.</summary>
		public static decimal CurrentIdentity(int increment)
		{
			object seq = AdmissionDb.Scalar("SELECT seq FROM sqlite_sequence WHERE name = @p0", new List<object> { Table });
			return (seq == null || seq is DBNull ? 0 : Convert.ToDecimal(seq, CultureInfo.InvariantCulture)) + increment;
		}

		/// <summary>Every row matching the condition, in its ORDER_BY order; null when none.</summary>
		public static List<T> GetList(object condition)
		{
			return Select(condition, -1, 0);
		}

		/// <summary>One page (1-based) of the rows matching the condition; null when the page has none.</summary>
		public static List<T> GetList(object condition, int page, int itemPerPage)
		{
			return Select(condition, itemPerPage, (page - 1) * itemPerPage);
		}

		/// <summary>The matching rows in ORDER_BY order, limit of them (-1: all) from offset on; null when none.</summary>
		static List<T> Select(object condition, int limit, int offset)
		{
			var args = new List<object>();
			string sql = "SELECT * FROM [" + Table + "]" + SqlCondition.Where(condition, args) + SqlCondition.OrderBy(condition)
				+ " LIMIT " + SqlCondition.Param(args, limit) + " OFFSET " + SqlCondition.Param(args, offset);
			return AdmissionDb.Query<T>(sql, args);
		}

		/// <summary>How many rows match the condition.</summary>
		public static int Count(object condition)
		{
			var args = new List<object>();
			return Convert.ToInt32(AdmissionDb.Scalar("SELECT COUNT(*) FROM [" + Table + "]" + SqlCondition.Where(condition, args), args));
		}

		/// <summary>How many pages of itemPerPage rows the matching rows fill; count gets the number of rows.</summary>
		public static int GetTotalPages(object condition, int itemPerPage, ref int count)
		{
			count = Count(condition);
			return (count + itemPerPage - 1) / itemPerPage;
		}

		/// <summary>
		/// The pager of a list screen: a submit button per page, named by fieldName and valued with
		/// the page number, so the screen's form posts its filters with the page; the current page
		/// is plain text.
		/// </summary>
		public static string PaginationEx(int currentPage, int totalPages, string fieldName)
		{
			var html = new System.Text.StringBuilder("<div class=\"pagination\">");
			for (int i = 1; i <= totalPages; i++)
			{
				html.Append(i == currentPage
					? "<b>" + i + "</b> "
					: "<button type=\"submit\" name=\"" + System.Net.WebUtility.HtmlEncode(fieldName) + "\" value=\"" + i + "\">" + i + "</button> ");
			}
			return html.Append("</div>").ToString();
		}

		/// <summary>Writes all the item's column values to the rows whose keyColumn is keyValue; answers the rows changed.</summary>
		public static int Update(T item, string keyColumn, string keyValue)
		{
			var args = new List<object>();
			string set = Set(item, AdmissionDb.Columns(Table), args);
			string sql = "UPDATE [" + Table + "] SET " + set + " WHERE [" + keyColumn + "] = " + SqlCondition.Param(args, keyValue);
			return AdmissionDb.Execute(sql, args);
		}

		/// <summary>
		/// Writes the item's values of the named columns to the rows matching the condition; answers
		/// the rows changed. (The flag is false at every call and is not read.)
		/// </summary>
		public static int Update(T item, string[] columns, bool flag, object condition)
		{
			var args = new List<object>();
			string set = Set(item, columns, args);
			return AdmissionDb.Execute("UPDATE [" + Table + "] SET " + set + SqlCondition.Where(condition, args), args);
		}

		/// <summary>Deletes the rows whose column is value; answers the rows deleted.</summary>
		public static int Delete(string column, string value)
		{
			var args = new List<object>();
			return AdmissionDb.Execute("DELETE FROM [" + Table + "] WHERE [" + column + "] = " + SqlCondition.Param(args, value), args);
		}

		/// <summary>Deletes the rows matching the condition; answers the rows deleted.</summary>
		public static int Delete(object condition)
		{
			var args = new List<object>();
			return AdmissionDb.Execute("DELETE FROM [" + Table + "]" + SqlCondition.Where(condition, args), args);
		}

		static string Set(T item, IEnumerable<string> columns, List<object> args)
		{
			var terms = new List<string>();
			foreach (string column in columns)
			{
				PropertyInfo p = typeof(T).GetProperty(column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (p != null)
					terms.Add("[" + p.Name + "] = " + SqlCondition.Param(args, p.GetValue(item, null)));
			}
			return string.Join(", ", terms);
		}
	}

	/// <summary>
	/// Turns a condition object into SQL. Each property holding a value (not null, not "") is one
	/// term joined by AND: NAME_IN (comma list) -> [NAME] IN (...); NAME_FR0 / NAME_MORE_EQUAL ->
	/// [NAME] &gt;= value; NAME_TO0 / NAME_LESS_EQUAL -> [NAME] &lt;= value; VALUE_BW0 with VALUE_BW1,
	/// VALUE_BW2 (column names) -> value BETWEEN [VALUE_BW1] AND [VALUE_BW2]; any other NAME ->
	/// [NAME] = value. ORDER_BY (a column) and ORDER_TYPE (ASC/DESC) make the ORDER BY.
	/// </summary>
	internal static class SqlCondition
	{
		static readonly string[] NotTerms = { "ORDER_BY", "ORDER_TYPE", "VALUE_BW1", "VALUE_BW2" };
		static readonly string[][] Suffixes =
		{
			new[] { "_FR0", ">=" }, new[] { "_MORE_EQUAL", ">=" }, new[] { "_TO0", "<=" }, new[] { "_LESS_EQUAL", "<=" },
		};

		public static string Where(object condition, List<object> args)
		{
			var terms = new List<string>();
			foreach (KeyValuePair<string, object> v in Values(condition))
			{
				string name = v.Key;
				if (NotTerms.Contains(name))
					continue;
				if (name == "VALUE_BW0")
				{
					Dictionary<string, object> all = Values(condition).ToDictionary(x => x.Key, x => x.Value);
					terms.Add(Param(args, v.Value) + " BETWEEN " + Column(all["VALUE_BW1"]) + " AND " + Column(all["VALUE_BW2"]));
					continue;
				}
				if (name.EndsWith("_IN"))
				{
					var items = Convert.ToString(v.Value, CultureInfo.InvariantCulture).Split(',').Select(s => Param(args, s.Trim()));
					terms.Add(Column(name.Substring(0, name.Length - 3)) + " IN (" + string.Join(", ", items) + ")");
					continue;
				}
				string[] suffix = Suffixes.FirstOrDefault(s => name.EndsWith(s[0]));
				if (suffix != null)
					terms.Add(Column(name.Substring(0, name.Length - suffix[0].Length)) + " " + suffix[1] + " " + Param(args, v.Value));
				else
					terms.Add(Column(name) + " = " + Param(args, v.Value));
			}
			return terms.Count == 0 ? "" : " WHERE " + string.Join(" AND ", terms);
		}

		public static string OrderBy(object condition)
		{
			Dictionary<string, object> all = Values(condition).ToDictionary(x => x.Key, x => x.Value);
			object by, type;
			if (!all.TryGetValue("ORDER_BY", out by))
				return "";
			string direction = all.TryGetValue("ORDER_TYPE", out type) && "DESC".Equals(type as string, StringComparison.OrdinalIgnoreCase) ? " DESC" : " ASC";
			return " ORDER BY " + Column(by) + direction;
		}

		/// <summary>Adds a value as the next parameter and answers its name.</summary>
		public static string Param(List<object> args, object value)
		{
			args.Add(value);
			return "@p" + (args.Count - 1);
		}

		static string Column(object name)
		{
			return "[" + name + "]";
		}

		static IEnumerable<KeyValuePair<string, object>> Values(object condition)
		{
			if (condition == null)
				yield break;
			foreach (PropertyInfo p in condition.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!p.CanRead || p.GetIndexParameters().Length > 0)
					continue;
				object value = p.GetValue(condition, null);
				if (value != null && !"".Equals(value))
					yield return new KeyValuePair<string, object>(p.Name, value);
			}
		}
	}

	/// <summary>The admission database: connection string "ADMISSION" (Mono.Data.Sqlite expands |DataDirectory| to App_Data).</summary>
	internal static class AdmissionDb
	{

		static SqliteCommand Command(SqliteConnection conn, string sql, List<object> args)
		{
			SqliteCommand cmd = conn.CreateCommand();
			cmd.CommandText = sql;
			for (int i = 0; i < args.Count; i++)
				cmd.Parameters.Add(new SqliteParameter("@p" + i, args[i] ?? DBNull.Value));
			return cmd;
		}

		static SqliteConnection Open()
		{
			var conn = new SqliteConnection(ConfigurationManager.ConnectionStrings["ADMISSION"].ConnectionString);
			conn.Open();
			return conn;
		}

		public static int Execute(string sql, List<object> args)
		{
			using (SqliteConnection conn = Open())
			using (SqliteCommand cmd = Command(conn, sql, args))
				return cmd.ExecuteNonQuery();
		}

		public static object Scalar(string sql, List<object> args)
		{
			using (SqliteConnection conn = Open())
			using (SqliteCommand cmd = Command(conn, sql, args))
				return cmd.ExecuteScalar();
		}

		/// <summary>Reads the rows into new T objects (columns to properties by name, any case); null when there is none.</summary>
		public static List<T> Query<T>(string sql, List<object> args) where T : new()
		{
			var list = new List<T>();
			using (SqliteConnection conn = Open())
			using (SqliteCommand cmd = Command(conn, sql, args))
			using (IDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					var item = new T();
					for (int i = 0; i < reader.FieldCount; i++)
					{
						PropertyInfo p = typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
						object value = reader.GetValue(i);
						if (p != null && p.CanWrite && !(value is DBNull))
						{
							Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
							p.SetValue(item, Convert.ChangeType(value, type, CultureInfo.InvariantCulture), null);
						}
					}
					list.Add(item);
				}
			}
			return list.Count == 0 ? null : list;
		}

		/// <summary>The table's column names, less an INTEGER PRIMARY KEY (SQLite numbers it).</summary>
		public static List<string> Columns(string table)
		{
			var columns = new List<string>();
			using (SqliteConnection conn = Open())
			using (SqliteCommand cmd = Command(conn, "PRAGMA table_info([" + table + "])", new List<object>()))
			using (IDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					bool rowKey = Convert.ToInt32(reader["pk"]) == 1 && "INTEGER".Equals(Convert.ToString(reader["type"]), StringComparison.OrdinalIgnoreCase);
					if (!rowKey)
						columns.Add(Convert.ToString(reader["name"]));
				}
			}
			return columns;
		}
	}
}
