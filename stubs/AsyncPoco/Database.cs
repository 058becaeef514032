// Replacement for AsyncPoco: the Database class, over a named connection string, run on SQLite
// through Mono.Data.Sqlite. The async methods do their work at once and return completed tasks.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Mono.Data.Sqlite;

namespace AsyncPoco
{
	public class Database
	{
		static readonly Regex SelectStart = new Regex(@"^\s*SELECT\b", RegexOptions.IgnoreCase);
		static readonly Regex ColumnEqualsParam = new Regex(@"\[?(\w+)\]?\s*=\s*@(\d+)\b");

		readonly string _connectionString;
		SqliteConnection _connection;
		int _connectionDepth;

		/// <summary>
		/// The connection string of that name from the configuration. Mono.Data.Sqlite expands
		/// |DataDirectory| in it (App_Data under ASP.NET, else the app's base folder).
		/// </summary>
		public Database(string connectionStringName)
		{
			// Only the connection string is read here, and SQLite is always used. AsyncPoco also
			// reads the entry's providerName to choose the driver and SQL dialect. A name missing
			// from the configuration throws NullReferenceException here, whereas AsyncPoco throws
			// an InvalidOperationException that names the missing connection string.
			_connectionString = ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;
		}

		#region Transactions

		/// <summary>
		/// No method of this class calls these hooks, since it has no transactions. In AsyncPoco
		/// they run when a transaction begins and when it ends.
		/// </summary>
		public virtual void OnBeginTransaction() { }

		public virtual void OnEndTransaction() { }

		#endregion

		#region Insert, update, delete

		public bool IsNew(object poco)
		{
			PocoColumn key = KeyOf(PocoData.For(poco.GetType()));
			object value = key.Property.GetValue(poco, null);
			if (value == null)
				return true;
			Type t = value.GetType();
			return t.IsValueType && value.Equals(Activator.CreateInstance(t));
		}

		public Task<object> InsertAsync(object poco)
		{
			return InsertAsync(poco, null);
		}

		/// <summary>
		/// Inserts the listed columns (all when columns is null). An auto-increment key is left to
		/// SQLite; the new key is then set on the poco and returned. Otherwise the key value is returned.
		/// </summary>
		public Task<object> InsertAsync(object poco, IEnumerable<string> columns)
		{
			return Done(() =>
			{
				PocoData pd = PocoData.For(poco.GetType());
				List<PocoColumn> cols = Pick(pd, columns).Where(c => !(pd.AutoIncrement && IsKey(pd, c))).ToList();
				string sql = "INSERT INTO [" + pd.TableName + "] (" + string.Join(", ", cols.Select(c => "[" + c.Name + "]")) +
					") VALUES (" + string.Join(", ", cols.Select((c, i) => "@" + i)) + ")";
				object[] args = cols.Select(c => c.Property.GetValue(poco, null)).ToArray();
				PocoColumn key = KeyOf(pd);
				SqliteConnection conn = Open();
				try
				{
					using (SqliteCommand cmd = Command(conn, sql, args))
						cmd.ExecuteNonQuery();
					if (pd.AutoIncrement)
						using (SqliteCommand cmd = Command(conn, "SELECT last_insert_rowid()", null))
							key.Property.SetValue(poco, PocoData.ConvertValue(cmd.ExecuteScalar(), key.Property.PropertyType), null);
					return key.Property.GetValue(poco, null);
				}
				finally
				{
					Close();
				}
			});
		}

		public Task<int> UpdateAsync(object poco)
		{
			return UpdateAsync(poco, null);
		}

		/// <summary>Updates the listed columns (all when columns is null) of the row with the poco's key.</summary>
		public Task<int> UpdateAsync(object poco, IEnumerable<string> columns)
		{
			return Done(() =>
			{
				PocoData pd = PocoData.For(poco.GetType());
				PocoColumn key = KeyOf(pd);
				List<PocoColumn> cols = Pick(pd, columns).Where(c => !IsKey(pd, c)).ToList();
				if (cols.Count == 0)
					return 0;
				var args = cols.Select(c => c.Property.GetValue(poco, null)).ToList();
				args.Add(key.Property.GetValue(poco, null));
				string sql = "UPDATE [" + pd.TableName + "] SET " + string.Join(", ", cols.Select((c, i) => "[" + c.Name + "] = @" + i)) +
					" WHERE [" + pd.PrimaryKey + "] = @" + cols.Count;
				return Execute(sql, args.ToArray());
			});
		}

		public Task<int> UpdateAsync<T>(string sql, params object[] args)
		{
			return Done(() => Execute("UPDATE [" + PocoData.For(typeof(T)).TableName + "] " + sql, args));
		}

		public Task<int> UpdateAsync<T>(Sql sql)
		{
			return UpdateAsync<T>(sql.SQL, sql.Arguments);
		}

		public Task<int> DeleteAsync(object poco)
		{
			return Done(() =>
			{
				PocoData pd = PocoData.For(poco.GetType());
				return DeleteByKey(pd, KeyOf(pd).Property.GetValue(poco, null));
			});
		}

		public Task<int> DeleteAsync<T>(object primaryKey)
		{
			return Done(() => DeleteByKey(PocoData.For(typeof(T)), primaryKey));
		}

		public Task<int> DeleteAsync<T>(string sql, params object[] args)
		{
			return Done(() => Execute("DELETE FROM [" + PocoData.For(typeof(T)).TableName + "] " + sql, args));
		}

		public Task<int> DeleteAsync<T>(Sql sql)
		{
			return DeleteAsync<T>(sql.SQL, sql.Arguments);
		}

		int DeleteByKey(PocoData pd, object key)
		{
			return Execute("DELETE FROM [" + pd.TableName + "] WHERE [" + pd.PrimaryKey + "] = @0", new[] { key });
		}

		#endregion

		#region Queries

		public Task<bool> ExistsAsync<T>(object primaryKey)
		{
			PocoData pd = PocoData.For(typeof(T));
			return ExistsAsync<T>("[" + pd.PrimaryKey + "] = @0", primaryKey);
		}

		/// <summary>sqlCondition is what follows WHERE.</summary>
		public Task<bool> ExistsAsync<T>(string sqlCondition, params object[] args)
		{
			return Done(() => Convert.ToInt64(Scalar("SELECT COUNT(*) FROM [" + PocoData.For(typeof(T)).TableName + "] WHERE " + sqlCondition, args)) > 0);
		}

		public Task<T> SingleAsync<T>(object primaryKey) { return Done(() => ByKey<T>(primaryKey).Single()); }
		public Task<T> SingleAsync<T>(string sql, params object[] args) { return Done(() => Query<T>(sql, args).Single()); }
		public Task<T> SingleAsync<T>(Sql sql) { return SingleAsync<T>(sql.SQL, sql.Arguments); }

		public Task<T> SingleOrDefaultAsync<T>(object primaryKey) { return Done(() => ByKey<T>(primaryKey).SingleOrDefault()); }
		public Task<T> SingleOrDefaultAsync<T>(string sql, params object[] args) { return Done(() => Query<T>(sql, args).SingleOrDefault()); }
		public Task<T> SingleOrDefaultAsync<T>(Sql sql) { return SingleOrDefaultAsync<T>(sql.SQL, sql.Arguments); }

		public Task<T> FirstAsync<T>(string sql, params object[] args) { return Done(() => Query<T>(sql, args).First()); }
		public Task<T> FirstAsync<T>(Sql sql) { return FirstAsync<T>(sql.SQL, sql.Arguments); }

		public Task<T> FirstOrDefaultAsync<T>(string sql, params object[] args) { return Done(() => Query<T>(sql, args).FirstOrDefault()); }
		public Task<T> FirstOrDefaultAsync<T>(Sql sql) { return FirstOrDefaultAsync<T>(sql.SQL, sql.Arguments); }

		public Task<List<T>> FetchAsync<T>(string sql, params object[] args) { return Done(() => Query<T>(sql, args)); }
		public Task<List<T>> FetchAsync<T>(Sql sql) { return FetchAsync<T>(sql.SQL, sql.Arguments); }

		/// <summary>page counts from 1.</summary>
		public Task<List<T>> FetchAsync<T>(long page, long itemsPerPage, string sql, params object[] args)
		{
			return SkipTakeAsync<T>((page - 1) * itemsPerPage, itemsPerPage, sql, args);
		}

		public Task<List<T>> FetchAsync<T>(long page, long itemsPerPage, Sql sql)
		{
			return FetchAsync<T>(page, itemsPerPage, sql.SQL, sql.Arguments);
		}

		public Task<List<T>> SkipTakeAsync<T>(long skip, long take, string sql, params object[] args)
		{
			return Done(() => Query<T>(AutoSelect<T>(sql) + "\nLIMIT " + take + " OFFSET " + skip, args));
		}

		public Task<List<T>> SkipTakeAsync<T>(long skip, long take, Sql sql)
		{
			return SkipTakeAsync<T>(skip, take, sql.SQL, sql.Arguments);
		}

		/// <summary>page counts from 1. TotalItems comes from a COUNT(*) over the same query.</summary>
		public Task<Page<T>> PageAsync<T>(long page, long itemsPerPage, string sql, params object[] args)
		{
			return Done(() =>
			{
				string select = AutoSelect<T>(sql);
				long total = Convert.ToInt64(Scalar("SELECT COUNT(*) FROM (" + select + "\n)", DateArgs(PocoData.For(typeof(T)), select, args)));
				return new Page<T>
				{
					CurrentPage = page,
					ItemsPerPage = itemsPerPage,
					TotalItems = total,
					TotalPages = total / itemsPerPage + (total % itemsPerPage != 0 ? 1 : 0),
					Items = Query<T>(select + "\nLIMIT " + itemsPerPage + " OFFSET " + (page - 1) * itemsPerPage, args)
				};
			});
		}

		public Task<Page<T>> PageAsync<T>(long page, long itemsPerPage, Sql sql)
		{
			return PageAsync<T>(page, itemsPerPage, sql.SQL, sql.Arguments);
		}

		public Task QueryAsync<T>(string sql, object[] args, Action<T> action)
		{
			// Every row is read into a list before the first call to action. AsyncPoco instead
			// hands each row to the callback as the reader reaches it.
			return Done(() => { foreach (T item in Query<T>(sql, args)) action(item); return true; });
		}

		/// <summary>Stops at the first row for which func returns false.</summary>
		public Task QueryAsync<T>(string sql, object[] args, Func<T, bool> func)
		{
			return Done(() => { foreach (T item in Query<T>(sql, args)) if (!func(item)) break; return true; });
		}

		public Task QueryAsync<T>(string sql, Action<T> action) { return QueryAsync<T>(sql, new object[0], action); }
		public Task QueryAsync<T>(string sql, Func<T, bool> func) { return QueryAsync<T>(sql, new object[0], func); }
		public Task QueryAsync<T>(Sql sql, Action<T> action) { return QueryAsync<T>(sql.SQL, sql.Arguments, action); }
		public Task QueryAsync<T>(Sql sql, Func<T, bool> func) { return QueryAsync<T>(sql.SQL, sql.Arguments, func); }

		#endregion

		#region Plumbing

		static Task<R> Done<R>(Func<R> work)
		{
			var tcs = new TaskCompletionSource<R>();
			try { tcs.SetResult(work()); }
			catch (Exception e) { tcs.SetException(e); }
			return tcs.Task;
		}

		static PocoColumn KeyOf(PocoData pd)
		{
			PocoColumn key = pd.Key;
			if (key == null)
				throw new InvalidOperationException("Table " + pd.TableName + " has no mapped primary key column " + pd.PrimaryKey + ".");
			return key;
		}

		static bool IsKey(PocoData pd, PocoColumn c)
		{
			return string.Equals(c.Name, pd.PrimaryKey, StringComparison.OrdinalIgnoreCase);
		}

		static IEnumerable<PocoColumn> Pick(PocoData pd, IEnumerable<string> columns)
		{
			if (columns == null)
				return pd.Columns;
			var wanted = new HashSet<string>(columns, StringComparer.OrdinalIgnoreCase);
			return pd.Columns.Where(c => wanted.Contains(c.Name));
		}

		/// <summary>Like PetaPoco: SQL not starting with SELECT selects from T's table.</summary>
		static string AutoSelect<T>(string sql)
		{
			// Only a leading SELECT is recognised here, and the generated query selects *.
			// AsyncPoco selects the mapped column list instead. It also puts that list in front of
			// SQL that starts with FROM, and passes SQL that starts with ';' through without the
			// ';'. Here both of those forms get the full SELECT * FROM [table] prefix.
			return SelectStart.IsMatch(sql) ? sql : "SELECT * FROM [" + PocoData.For(typeof(T)).TableName + "] " + sql;
		}

		List<T> ByKey<T>(object primaryKey)
		{
			PocoData pd = PocoData.For(typeof(T));
			return Query<T>("WHERE [" + pd.PrimaryKey + "] = @0", new[] { primaryKey });
		}

		SqliteConnection Open()
		{
			if (_connectionDepth++ == 0)
			{
				_connection = new SqliteConnection(_connectionString);
				_connection.Open();
			}
			return _connection;
		}

		void Close()
		{
			if (--_connectionDepth == 0)
			{
				_connection.Dispose();
				_connection = null;
			}
		}

		SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
		{
			SqliteCommand cmd = conn.CreateCommand();
			cmd.CommandText = SqliteDialect.Rewrite(sql);
			if (args != null)
				for (int i = 0; i < args.Length; i++)
					cmd.Parameters.Add(new SqliteParameter("@" + i, PocoData.ToDbValue(args[i]) ?? DBNull.Value));
			return cmd;
		}

		/// <summary>
		/// T-SQL turns text compared with a datetime column into a datetime ('2024-03-01' matches
		/// midnight of that day); SQLite would compare the stored text. So text compared by = with a
		/// DateTime column of T is bound as a DateTime, which is stored in the same form.
		/// </summary>
		static object[] DateArgs(PocoData pd, string sql, object[] args)
		{
			args = args == null ? null : (object[])args.Clone();
			foreach (Match m in ColumnEqualsParam.Matches(sql ?? ""))
			{
				PocoColumn c;
				DateTime d;
				int i = int.Parse(m.Groups[2].Value);
				if (args != null && i < args.Length && args[i] is string && pd.ByName.TryGetValue(m.Groups[1].Value, out c)
					&& (Nullable.GetUnderlyingType(c.Property.PropertyType) ?? c.Property.PropertyType) == typeof(DateTime)
					&& DateTime.TryParse((string)args[i], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d))
					args[i] = d;
			}
			return args;
		}

		int Execute(string sql, object[] args)
		{
			return Run(sql, args, cmd => cmd.ExecuteNonQuery());
		}

		object Scalar(string sql, object[] args)
		{
			return Run(sql, args, cmd => cmd.ExecuteScalar());
		}

		TResult Run<TResult>(string sql, object[] args, Func<SqliteCommand, TResult> run)
		{
			SqliteConnection conn = Open();
			try
			{
				using (SqliteCommand cmd = Command(conn, sql, args))
					return run(cmd);
			}
			finally
			{
				Close();
			}
		}

		/// <summary>Reads every row into a new T: columns map to properties by name (any case), then OnLoaded() runs.</summary>
		List<T> Query<T>(string sql, object[] args)
		{
			PocoData pd = PocoData.For(typeof(T));
			var list = new List<T>();
			SqliteConnection conn = Open();
			try
			{
				using (SqliteCommand cmd = Command(conn, AutoSelect<T>(sql), DateArgs(pd, sql, args)))
				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						T poco = Activator.CreateInstance<T>();
						for (int i = 0; i < reader.FieldCount; i++)
						{
							PocoColumn c;
							if (!pd.ByName.TryGetValue(reader.GetName(i), out c) || reader.IsDBNull(i))
								continue;
							c.Property.SetValue(poco, PocoData.ConvertValue(reader.GetValue(i), c.Property.PropertyType), null);
						}
						if (pd.OnLoaded != null)
							pd.OnLoaded.Invoke(poco, null);
						list.Add(poco);
					}
				}
			}
			finally
			{
				Close();
			}
			return list;
		}

		#endregion
	}
}
