/*
 * Provides the CMS database class and a Record<T> base that lets each entity load and save itself.
 * Every Record call goes through the static repo property, which asks GetInstance for a database.
 * While a transaction is open in the current async flow, OnBeginTransaction has parked that
 * instance in an AsyncLocal slot, so all calls share it until OnEndTransaction releases it;
 * otherwise Factory, or a fresh CMS, supplies one. Entities track changed columns in a dictionary
 * that exists only after OnLoaded, and UpdateAsync and SaveAsync use it to write just those
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using AsyncPoco;

namespace CMSWeb.DB.CMS
{
	public partial class CMS : Database
	{
		/// <summary>
		/// There is one slot per async flow: it follows awaits onto other threads. It holds an
		/// instance only while that instance has a transaction open, so Record calls in the same
		/// flow reuse its connection and transaction.
		/// </summary>
		private static readonly System.Threading.AsyncLocal<CMS> _instance = new System.Threading.AsyncLocal<CMS>();


		/// <summary>
		/// Passes the connection string name "CMS" to the AsyncPoco Database base.
		/// </summary>
		public CMS() : base("CMS") { }

		public CMS(string connectionStringName) : base (connectionStringName) { }

		/// <summary>
		/// Lets the host decide how new instances are created. It is consulted only when no
		/// transaction is open in the current async flow.
		/// </summary>
		public interface IFactory
		{
			CMS GetInstance();
		}

		public static IFactory Factory { get; set; }

		/// <summary>
		/// Order matters. An instance with an open transaction in this async flow wins over Factory.
		/// Without a Factory, every call builds a new CMS.
		/// </summary>
		public static CMS GetInstance()
		{
			if (_instance.Value != null)
				return _instance.Value;

			if (Factory != null)
				return Factory.GetInstance();
			else
				return new CMS();
		}

		/// <summary>
		/// Only the first instance to begin a transaction in an async flow claims the slot. A second
		/// instance beginning one leaves the first in place.
		/// </summary>
		public override void OnBeginTransaction() {
			if (_instance.Value == null)
				_instance.Value = this;
		}

		public override void OnEndTransaction() {
			// Clears the slot only when this instance owns it, so ending a second instance's
			// transaction leaves the first one's in place for later Record calls.
			if (_instance.Value == this)
				_instance.Value = null;
		}



		/// <summary>
		/// Base class for generated entities, where T is the entity type itself; the static members
		/// forward to repo with T as the mapped type, so User.FetchAsync(sql) returns a
		/// List&lt;User&gt;.
		/// </summary>
		public class Record<T> where T :new()
		{
			/// <summary>
			/// Gives the value an unset property of the given type holds: a boxed 0 for int,
			/// DateTime.MinValue for DateTime, and null for reference types and for Nullable types
			/// such as int?, because Activator yields null for an empty Nullable.
			/// </summary>
			public static object _GetDefault(Type type)
			{
				if (type.IsValueType)
				{
					return Activator.CreateInstance(type);
				}
				return null;
			}


			public bool IsPKAssigned()
			{
				// The key is named by the PrimaryKey attribute on the class.
				PrimaryKeyAttribute key = (PrimaryKeyAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(PrimaryKeyAttribute));
				// Takes properties that are marked with PrimaryKeyAttribute or whose name equals
				// the class-level key name; for User that is User_ID.
				PropertyInfo[] keyColumns = typeof(T).GetProperties().Where(r => Attribute.IsDefined(r, typeof(PrimaryKeyAttribute)) || (key != null && r.Name == key.Value)).ToArray();
				foreach (PropertyInfo property in keyColumns)
				{
					object value = typeof(T).GetProperty (property.Name).GetValue(this, null);
					// Any key property that differs from its type default counts as assigned:
					// User_ID 0 gives false and 5 gives true; a class with no matching key
					// property returns false.
					if (!Equals(value, _GetDefault(property.PropertyType)))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Each access calls GetInstance again, so outside a transaction and without a Factory
			/// two calls get two separate CMS instances; inside a transaction every call gets the
			/// owning instance.
			/// </summary>
			public static CMS repo { get { return CMS.GetInstance(); } }
			public bool IsNew() { return repo.IsNew(this); }
			public Task<object> InsertAsync() { return repo.InsertAsync(this); }
			public Task<int> UpdateAsync(IEnumerable<string> columns) { return repo.UpdateAsync(this, columns); }
			public static Task<int> UpdateAsync(string sql, params object[] args) { return repo.UpdateAsync<T>(sql, args); }
			public static Task<int> UpdateAsync(Sql sql) { return repo.UpdateAsync<T>(sql); }
			public Task<int> DeleteAsync() { return repo.DeleteAsync(this); }
			public static Task<int> DeleteAsync(string sql, params object[] args) { return repo.DeleteAsync<T>(sql, args); }
			public static Task<int> DeleteAsync(Sql sql) { return repo.DeleteAsync<T>(sql); }
			public static Task<int> DeleteAsync(object primaryKey) { return repo.DeleteAsync<T>(primaryKey); }
			public static Task<bool> ExistsAsync(object primaryKey) { return repo.ExistsAsync<T>(primaryKey); }
			public static Task<bool> ExistsAsync(string sql, params object[] args) { return repo.ExistsAsync<T>(sql, args); }
			public static Task<T> SingleOrDefaultAsync(object primaryKey) { return repo.SingleOrDefaultAsync<T>(primaryKey); }
			public static Task<T> SingleOrDefaultAsync(string sql, params object[] args) { return repo.SingleOrDefaultAsync<T>(sql, args); }
			public static Task<T> SingleOrDefaultAsync(Sql sql) { return repo.SingleOrDefaultAsync<T>(sql); }
			public static Task<T> FirstOrDefaultAsync(string sql, params object[] args) { return repo.FirstOrDefaultAsync<T>(sql, args); }
			public static Task<T> FirstOrDefaultAsync(Sql sql) { return repo.FirstOrDefaultAsync<T>(sql); }
			public static Task<T> SingleAsync(object primaryKey) { return repo.SingleAsync<T>(primaryKey); }
			public static Task<T> SingleAsync(string sql, params object[] args) { return repo.SingleAsync<T>(sql, args); }
			public static Task<T> SingleAsync(Sql sql) { return repo.SingleAsync<T>(sql); }
			public static Task<T> FirstAsync(string sql, params object[] args) { return repo.FirstAsync<T>(sql, args); }
			public static Task<T> FirstAsync(Sql sql) { return repo.FirstAsync<T>(sql); }
			public static Task<List<T>> FetchAsync(string sql, params object[] args) { return repo.FetchAsync<T>(sql, args); }
			public static Task<List<T>> FetchAsync(Sql sql) { return repo.FetchAsync<T>(sql); }
			public static Task<List<T>> FetchAsync(long page, long itemsPerPage, string sql, params object[] args) { return repo.FetchAsync<T>(page, itemsPerPage, sql, args); }
			public static Task<List<T>> FetchAsync(long page, long itemsPerPage, Sql sql) { return repo.FetchAsync<T>(page, itemsPerPage, sql); }
			public static Task<List<T>> SkipTakeAsync(long skip, long take, string sql, params object[] args) { return repo.SkipTakeAsync<T>(skip, take, sql, args); }
			public static Task<List<T>> SkipTakeAsync(long skip, long take, Sql sql) { return repo.SkipTakeAsync<T>(skip, take, sql); }
			public static Task<Page<T>> PageAsync(long page, long itemsPerPage, string sql, params object[] args) { return repo.PageAsync<T>(page, itemsPerPage, sql, args); }
			public static Task<Page<T>> PageAsync(long page, long itemsPerPage, Sql sql) { return repo.PageAsync<T>(page, itemsPerPage, sql); }
			public static Task QueryAsync(string sql, object[] args, Action<T> action) { return repo.QueryAsync<T>(sql, args, action); }
			public static Task QueryAsync(string sql, object[] args, Func<T, bool> func) { return repo.QueryAsync<T>(sql, args, func); }
			public static Task QueryAsync(string sql, Action<T> action) { return repo.QueryAsync<T>(sql, action); }
			public static Task QueryAsync(string sql, Func<T, bool> func) { return repo.QueryAsync<T>(sql, func); }
			public static Task QueryAsync(Sql sql, Action<T> action) { return repo.QueryAsync<T>(sql, action); }
			public static Task QueryAsync(Sql sql, Func<T, bool> func) { return repo.QueryAsync<T>(sql, func); }


			/// <summary>
			/// Creating the dictionary switches change tracking on and discards anything tracked
			/// before; until this runs, setters record nothing and UpdateAsync writes every column.
			/// </summary>
			public void OnLoaded()
			{
				ModifiedColumns = new Dictionary<string, bool>();
			}

			/// <summary>
			/// Keys are column names as written in the database, not property names; the bool value
			/// is never read, so the dictionary acts as a set.
			/// </summary>
			Dictionary<string, bool> ModifiedColumns;

			protected void MarkColumnModified(string column_name)
			{
				// Setting the same column twice leaves a single key.
				if (ModifiedColumns != null)
					ModifiedColumns[column_name] = true;
			}

			public async Task<int> UpdateAsync()
			{
				// Without tracking there is no record of what changed, so all mapped columns are
				// written.
				if (ModifiedColumns == null)
					return await repo.UpdateAsync(this);

				// When tracking is on but nothing was set, no SQL is sent and 0 rows are reported.
				if (ModifiedColumns.Any())
				{
					var updatedRows = await repo.UpdateAsync(this, ModifiedColumns.Keys);
					// Cleared only after the update completes; if it throws, the names stay for
					// another attempt.
					ModifiedColumns.Clear();
					return updatedRows;
				}
				else
				{
					return 0;
				}
			}
			/// <summary>
			/// Chooses between insert and update through repo.IsNew. With tracking on, an insert
			/// sends only the columns set so far and leaves the tracked names in place, so a
			/// following UpdateAsync writes those columns again.
			/// </summary>
			public Task SaveAsync()
			{
				if (ModifiedColumns == null)
				{
					if (repo.IsNew(this))
						return repo.InsertAsync(this);

					return UpdateAsync();
				}
				else
				{
					if (repo.IsNew(this))
						return repo.InsertAsync(this, ModifiedColumns.Keys);

					return UpdateAsync();
				}
			}

		}





	}
}
