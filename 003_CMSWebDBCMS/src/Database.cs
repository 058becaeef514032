/*
 * Provides an AsyncPoco database class for the "CMS" connection and a generic record base that the
 * table classes below inherit. Every record helper forwards to whatever instance CMS.GetInstance
 * returns. Inside a transaction that is the instance that began it, held in an AsyncLocal slot;
 * otherwise it comes from Factory or is a new CMS. Once OnLoaded has run, property setters on the
 * table classes record changed column names. SaveAsync and UpdateAsync use that set to choose
 * between writing all columns or only the changed ones. The table classes map tables, keys and
 * columns through attributes.
 */
using AsyncPoco;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace CMSWeb.DB.CMS
{
	/// <summary>
	/// Database for the "CMS" connection. A transaction opened on an instance makes that instance
	/// the shared one for the current async flow, so every record helper used inside the transaction
	/// runs on the same connection.
	/// </summary>
	public class CMS : Database
	{
		/// <summary>
		/// Passes the fixed connection string name "CMS" to the AsyncPoco base; GetInstance falls
		/// back to this constructor when no Factory is set.
		/// </summary>
		public CMS() : base("CMS")
		{
		}

		/// <summary>
		/// Lets a caller or an IFactory implementation point the same class at another configured
		/// connection string name.
		/// </summary>
		public CMS(string connectionStringName) : base(connectionStringName)
		{
		}

		/// <summary>
		/// Supplies instances when no transaction is active in this async flow. When it is null, a new
		/// CMS is built on each request.
		/// </summary>
		public static IFactory Factory
		{
			// A plain static auto-property, so one value is seen by every thread and async flow,
			// unlike the per-flow _instance slot.
			get;
			set;
		}

		/// <summary>
		/// Checks in this order: the async flow's transaction instance, then Factory, then a new CMS.
		/// Outside a transaction, each call can return a different instance, so work spread over
		/// several calls does not share a connection.
		/// </summary>
		public static CMS GetInstance()
		{
			// The slot is set only by OnBeginTransaction and cleared only by OnEndTransaction of
			// the same instance, so a non-null value means a transaction begun in this async flow
			// is still open.
			if (_instance.Value != null)
				return _instance.Value;

			// Factory is read on each call, so replacing it changes what later calls get but not
			// instances already handed out.
			if (Factory != null)
				return Factory.GetInstance();
			else
				return new CMS();
		}

		public interface IFactory
		{
			CMS GetInstance();
		}

		/// <summary>
		/// Only the first instance to begin a transaction in this async flow becomes the shared one. An
		/// instance that begins a transaction while another is already shared does not replace it.
		/// </summary>
		public override void OnBeginTransaction()
		{
			if (_instance.Value == null)
				_instance.Value = this;
		}

		public override void OnEndTransaction()
		{
			// The identity check stops a second instance from clearing the slot owned by the
			// instance that began first: A begins (slot = A), B begins and ends (slot stays A),
			// then A ends (slot = null).
			if (_instance.Value == this)
				_instance.Value = null;
		}

		/// <summary>
		/// AsyncLocal gives each async flow its own slot, so an async continuation that resumes on a
		/// different thread still sees the instance that began the transaction.
		/// </summary>
		static readonly System.Threading.AsyncLocal<CMS> _instance = new System.Threading.AsyncLocal<CMS>();

		/// <summary>
		/// T is the deriving class itself, as in User : CMS.Record&lt;User&gt;, so the static
		/// helpers query and return that same type.
		/// </summary>
		public class Record<T>  where T : new()
		{
			#region IsPKAssigned
			/// <summary>
			/// Gives the value an unset property of the given type holds: for value types a boxed
			/// default from Activator.CreateInstance (0 for int, null for int?), and null for
			/// reference types.
			/// </summary>
			public static object _GetDefault(Type type)
			{
				if (type.IsValueType)
				{
					return Activator.CreateInstance(type);
				}
				return null;
			}

			/// <summary>
			/// Returns true as soon as any key property differs from its type's default, so one set
			/// part is enough.
			/// </summary>
			public bool IsPKAssigned()
			{
				// The key is named by the PrimaryKey attribute on the class.
				var key = (PrimaryKeyAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(PrimaryKeyAttribute));
				// A property counts as a key if it carries its own PrimaryKey attribute or its
				// name equals the class-level attribute's value; with [PrimaryKey("User_ID")] on
				// User only User_ID is selected. If nothing matches, the loop never runs and the
				// result is false.
				var keyColumns = typeof(T).GetProperties().Where(r => Attribute.IsDefined(r, typeof(PrimaryKeyAttribute)) || (key != null && r.Name == key.Value)).ToArray();
				foreach (var property in keyColumns)
				{
					var value = typeof(T).GetProperty(property.Name).GetValue(this, null);
					// Object.Equals compares the boxed values, so User_ID = 0 equals the boxed
					// default 0 and is skipped, while User_ID = 7 returns true.
					if (!Equals(value, _GetDefault(property.PropertyType)))
					{
						return true;
					}
				}
				return false;

			}
			#endregion

			#region add IsNew(),InsertAsync() 

			/// <summary>
			/// Each access calls GetInstance anew, so outside a transaction two calls, such as
			/// IsNew and InsertAsync in SaveAsync, may run on different instances; inside one they
			/// share the transaction's instance.
			/// </summary>
			public static CMS repo { get { return CMS.GetInstance(); } }

			/// <summary>
			/// Delegates to the AsyncPoco IsNew check for this object and does not go through
			/// IsPKAssigned.
			/// </summary>
			public bool IsNew()
			{
				return repo.IsNew(this);
			}

			public Task<object> InsertAsync()
			{
				return repo.InsertAsync(this);
			}

			/// <summary>
			/// UpdateAsync() passes ModifiedColumns.Keys here, which hold names as given to
			/// MarkColumnModified, e.g. "帳號" rather than the property name _帳號.
			/// </summary>
			public Task<int> UpdateAsync(IEnumerable<string> columns)
			{
				return repo.UpdateAsync(this, columns);
			}

			/// <summary>
			/// The static overloads work on T without an instance: the SQL and arguments go
			/// unchanged to the AsyncPoco method of the same name for type T.
			/// </summary>
			public static Task<int> UpdateAsync(string sql, params object[] args)
			{
				return repo.UpdateAsync<T>(sql, args);
			}

			public static Task<int> UpdateAsync(Sql sql)
			{
				return repo.UpdateAsync<T>(sql);
			}

			public Task<int> DeleteAsync()
			{
				return repo.DeleteAsync(this);
			}

			public static Task<int> DeleteAsync(string sql, params object[] args)
			{
				return repo.DeleteAsync<T>(sql, args);
			}

			public static Task<int> DeleteAsync(Sql sql)
			{
				return repo.DeleteAsync<T>(sql);
			}

			/// <summary>
			/// Deletes by key value alone, so the row need not be loaded into an object first.
			/// </summary>
			public static Task<int> DeleteAsync(object primaryKey)
			{
				return repo.DeleteAsync<T>(primaryKey);
			}

			public static Task<bool> ExistsAsync(object primaryKey)
			{
				return repo.ExistsAsync<T>(primaryKey);
			}

			public static Task<bool> ExistsAsync(string sql, params object[] args)
			{
				return repo.ExistsAsync<T>(sql, args);
			}

			public static Task<T> SingleOrDefaultAsync(object primaryKey)
			{
				return repo.SingleOrDefaultAsync<T>(primaryKey);
			}

			public static Task<T> SingleOrDefaultAsync(string sql, params object[] args)
			{
				return repo.SingleOrDefaultAsync<T>(sql, args);
			}

			public static Task<T> SingleOrDefaultAsync(Sql sql)
			{
				return repo.SingleOrDefaultAsync<T>(sql);
			}

			public static Task<T> FirstOrDefaultAsync(string sql, params object[] args)
			{
				return repo.FirstOrDefaultAsync<T>(sql, args);
			}

			public static Task<T> FirstOrDefaultAsync(Sql sql)
			{
				return repo.FirstOrDefaultAsync<T>(sql);
			}

			public static Task<T> SingleAsync(object primaryKey)
			{
				return repo.SingleAsync<T>(primaryKey);
			}

			public static Task<T> SingleAsync(string sql, params object[] args)
			{
				return repo.SingleAsync<T>(sql, args);
			}

			public static Task<T> SingleAsync(Sql sql)
			{
				return repo.SingleAsync<T>(sql);
			}

			public static Task<T> FirstAsync(string sql, params object[] args)
			{
				return repo.FirstAsync<T>(sql, args);
			}

			public static Task<T> FirstAsync(Sql sql)
			{
				return repo.FirstAsync<T>(sql);
			}

			public static Task<List<T>> FetchAsync(string sql, params object[] args)
			{
				return repo.FetchAsync<T>(sql, args);
			}

			public static Task<List<T>> FetchAsync(Sql sql)
			{
				return repo.FetchAsync<T>(sql);
			}

			/// <summary>
			/// The Fetch, SkipTake and Page overloads pass their paging numbers through unchanged,
			/// so how pages are counted is decided by AsyncPoco.
			/// </summary>
			public static Task<List<T>> FetchAsync(long page, long itemsPerPage, string sql, params object[] args)
			{
				return repo.FetchAsync<T>(page, itemsPerPage, sql, args);
			}

			public static Task<List<T>> FetchAsync(long page, long itemsPerPage, Sql sql)
			{
				return repo.FetchAsync<T>(page, itemsPerPage, sql);
			}

			public static Task<List<T>> SkipTakeAsync(long skip, long take, string sql, params object[] args)
			{
				return repo.SkipTakeAsync<T>(skip, take, sql, args);
			}

			public static Task<List<T>> SkipTakeAsync(long skip, long take, Sql sql)
			{
				return repo.SkipTakeAsync<T>(skip, take, sql);
			}

			public static Task<Page<T>> PageAsync(long page, long itemsPerPage, string sql, params object[] args)
			{
				return repo.PageAsync<T>(page, itemsPerPage, sql, args);
			}

			public static Task<Page<T>> PageAsync(long page, long itemsPerPage, Sql sql)
			{
				return repo.PageAsync<T>(page, itemsPerPage, sql);
			}

			/// <summary>
			/// These overloads pass each mapped row to the given callback instead of returning a
			/// list.
			/// </summary>
			public static Task QueryAsync(string sql, Object[] args, Action<T> action)
			{
				return repo.QueryAsync<T>(sql, args, action);
			}

			public static Task QueryAsync(string sql, Object[] args, Func<T, bool> func)
			{
				return repo.QueryAsync<T>(sql, args, func);
			}

			public static Task QueryAsync(string sql, Action<T> action)
			{
				return repo.QueryAsync<T>(sql, action);
			}

			public static Task QueryAsync(string sql, Func<T, bool> func)
			{
				return repo.QueryAsync<T>(sql, func);
			}

			public static Task QueryAsync(Sql sql, Action<T> action)
			{
				return repo.QueryAsync<T>(sql, action);
			}

			public static Task QueryAsync(Sql sql, Func<T, bool> func)
			{
				return repo.QueryAsync<T>(sql, func);
			}

			#endregion

			#region  Dirty mark

			/// <summary>
			/// Null until OnLoaded runs, which turns change tracking on. Keys are column names and
			/// the bool values are never read, so the dictionary acts as a set of changed columns.
			/// </summary>
			Dictionary<string, bool> ModifiedColumns;

			/// <summary>
			/// Because the dictionary is made here and not at construction, setters run before this
			/// call are not recorded. If OnLoaded runs after a row's values are assigned, the
			/// record starts with no changed columns. Calling it again discards earlier marks.
			/// </summary>
			public void OnLoaded()
			{
				ModifiedColumns = new Dictionary<string, bool>();
			}

			/// <summary>
			/// Does nothing while tracking is off; marking one column twice keeps a single key, so
			/// setting 姓名 twice still updates it once.
			/// </summary>
			protected void MarkColumnModified(string column_name)
			{
				if (ModifiedColumns != null)
					ModifiedColumns[column_name] = true;
			}

			#endregion

			#region SaveAsync()
			/// <summary>
			/// There are three outcomes. An untracked record updates every mapped column. A tracked
			/// record with changes updates only those columns and then clears the marks. A tracked
			/// record without changes returns 0 without reaching the database.
			/// </summary>
			public async Task<int> UpdateAsync()
			{
				if (ModifiedColumns == null)
					return await repo.UpdateAsync(this);

				// Any modified?
				if (ModifiedColumns.Any())
				{
					// Update modified columns
					int updatedRows = await repo.UpdateAsync(this, ModifiedColumns.Keys);

					// Reset modified flags
					ModifiedColumns.Clear();

					// Done
					return updatedRows;
				}

				// Reached when tracking is on but no setter has run since OnLoaded or since the
				// last partial update.
				return 0;
			}

			/// <summary>
			/// Chooses insert or update by repo.IsNew. A tracked new record inserts only the
			/// changed columns; after setting Account and Name, only those two are inserted. A
			/// tracked existing record goes through UpdateAsync(). An untracked record gets a full
			/// insert or full update. The insert branches leave ModifiedColumns as it is.
			/// </summary>
			public Task SaveAsync()
			{
				if (ModifiedColumns != null)
				{
					// If not loaded via a Query<T> in this instance, just force an insert
					if (repo.IsNew(this))
						return repo.InsertAsync(this, ModifiedColumns.Keys);

					// Update all modified columns
					return UpdateAsync();
				}
				else
				{
					// New record, do a full insert
					if (repo.IsNew(this))
						return repo.InsertAsync(this);

					// Existing record but not tracking changes, update all columns
					return UpdateAsync();
				}
			}
			#endregion
		}



	}
}

namespace CMSWeb.DB.CMS
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using AsyncPoco;
	
	
	
	// Tables

	[TableName("帳號")]
	[PrimaryKey("帳號_ID")]
	[ExplicitColumns]
	[MetadataType(typeof(帳號.Metadata))]
	public class 帳號 : CMS.Record<帳號>  
	{

		/// <summary>
		/// Empty companion class named by MetadataType, so no extra data annotations are attached
		/// to the properties through it.
		/// </summary>
		public class Metadata
		{
		}
		
		/// <summary>
		/// Backing fields hold the values; only assignment through the properties below marks a
		/// column.
		/// </summary>
		private int _帳號_ID;
		private string __帳號;
		private string _密碼;
		private string _姓名;
		private int _角色權限_ID;
		private int? _有效碼;
		private string _最後修改資料帳戶;
		private DateTime? _最後修改資料時間;

		
		/// <summary>
		/// Each setter stores the value and then marks its column. Under ExplicitColumns only
		/// properties tagged Column are mapped.
		/// </summary>
		[Column] public int 帳號_ID { get { return _帳號_ID; } set { _帳號_ID = value; MarkColumnModified("帳號_ID"); } }
		/// <summary>
		/// A C# member cannot share its enclosing type's name, so the property is _帳號 and
		/// Column("帳號") maps it. The marked name is the column name, matching what partial updates
		/// pass on.
		/// </summary>
		[Column("帳號")][AsyncPoco.MaxLength("50")] public string _帳號 { get { return __帳號; } set { __帳號 = value; MarkColumnModified("帳號"); }}
		[Column][AsyncPoco.MaxLength("50")] public string 密碼 { get { return _密碼; } set { _密碼 = value; MarkColumnModified("密碼"); } }
		[Column][AsyncPoco.MaxLength("50")] public string 姓名 { get { return _姓名; } set { _姓名 = value; MarkColumnModified("姓名"); } }
		/// <summary>
		/// A non-nullable int, so a record that never sets it carries 0 rather than null into a
		/// full insert.
		/// </summary>
		[Column] public int 角色權限_ID { get { return _角色權限_ID; } set { _角色權限_ID = value; MarkColumnModified("角色權限_ID"); } }
		[Column] public int? 有效碼 { get { return _有效碼; } set { _有效碼 = value; MarkColumnModified("有效碼"); } }
		[Column][AsyncPoco.MaxLength("50")] public string 最後修改資料帳戶 { get { return _最後修改資料帳戶; } set { _最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); } }
		[Column] public DateTime? 最後修改資料時間 { get { return _最後修改資料時間; } set { _最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); } }
	}
	
	/// <summary>
	/// Same pattern as 帳號, keyed by User_ID, which IsPKAssigned finds by name from the class-level
	/// PrimaryKey attribute.
	/// </summary>
	[TableName("User")]
	[PrimaryKey("User_ID")]
	[ExplicitColumns]
	[MetadataType(typeof(User.Metadata))]
	public class User : CMS.Record<User>  
	{

		public class Metadata
		{
		}
		
		private int _User_ID;
		private string _Account;
		private string _Password;
		private string _Name;
		private int? _role_ID;
		private int? _Online;
		private string _ModifyUser;
		private DateTime _ModifyTime;

		
		[Column] public int User_ID { get { return _User_ID; } set { _User_ID = value; MarkColumnModified("User_ID"); } }
		[Column][AsyncPoco.MaxLength("256")] public string Account { get { return _Account; } set { _Account = value; MarkColumnModified("Account"); } }
		[Column][AsyncPoco.MaxLength("256")] public string Password { get { return _Password; } set { _Password = value; MarkColumnModified("Password"); } }
		[Column][AsyncPoco.MaxLength("256")] public string Name { get { return _Name; } set { _Name = value; MarkColumnModified("Name"); } }
		[Column] public int? role_ID { get { return _role_ID; } set { _role_ID = value; MarkColumnModified("role_ID"); } }
		[Column] public int? Online { get { return _Online; } set { _Online = value; MarkColumnModified("Online"); } }
		[Column][AsyncPoco.MaxLength("256")] public string ModifyUser { get { return _ModifyUser; } set { _ModifyUser = value; MarkColumnModified("ModifyUser"); } }
		/// <summary>
		/// ModifyTime is a non-nullable DateTime, so a new User that never sets it carries
		/// DateTime.MinValue into a full insert.
		/// </summary>
		[Column] public DateTime ModifyTime { get { return _ModifyTime; } set { _ModifyTime = value; MarkColumnModified("ModifyTime"); } }
	}
	
	/// <summary>
	/// No property here carries MaxLength. 關鍵字_ID and 基金_ID are strings in this table, while
	/// 基金_關鍵字組合 holds 關鍵字_ID as int?.
	/// </summary>
	[TableName("組別")]
	[PrimaryKey("組別_ID")]
	[ExplicitColumns]
	[MetadataType(typeof(組別.Metadata))]
	public class 組別 : CMS.Record<組別>  
	{

		public class Metadata
		{
		}
		
		private int _組別_ID;
		private int? _組別類別_ID;
		private string _組別名稱;
		private string _組別內容描述;
		private string _關鍵字_ID;
		private string _基金_ID;
		private bool? _組別有效碼;
		private string _最後修改資料帳戶;
		private DateTime? _最後修改資料時間;

		
		/// <summary>
		/// The key property named by the class-level PrimaryKey attribute; 0 means unassigned for
		/// IsPKAssigned.
		/// </summary>
		[Column] public int 組別_ID { get { return _組別_ID; } set { _組別_ID = value; MarkColumnModified("組別_ID"); } }
		[Column] public int? 組別類別_ID { get { return _組別類別_ID; } set { _組別類別_ID = value; MarkColumnModified("組別類別_ID"); } }
		[Column] public string 組別名稱 { get { return _組別名稱; } set { _組別名稱 = value; MarkColumnModified("組別名稱"); } }
		[Column] public string 組別內容描述 { get { return _組別內容描述; } set { _組別內容描述 = value; MarkColumnModified("組別內容描述"); } }
		[Column] public string 關鍵字_ID { get { return _關鍵字_ID; } set { _關鍵字_ID = value; MarkColumnModified("關鍵字_ID"); } }
		[Column] public string 基金_ID { get { return _基金_ID; } set { _基金_ID = value; MarkColumnModified("基金_ID"); } }
		/// <summary>
		/// A bool? while the other tables use int? for their 有效碼 columns, so its unset value is
		/// null.
		/// </summary>
		[Column] public bool? 組別有效碼 { get { return _組別有效碼; } set { _組別有效碼 = value; MarkColumnModified("組別有效碼"); } }
		[Column] public string 最後修改資料帳戶 { get { return _最後修改資料帳戶; } set { _最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); } }
		[Column] public DateTime? 最後修改資料時間 { get { return _最後修改資料時間; } set { _最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); } }
	}
	
	/// <summary>
	/// 基金與關鍵字組合的描述檔
	/// </summary>
	[TableName("基金_關鍵字組合")]
	[PrimaryKey("基金_關鍵字組合_ID")]
	[ExplicitColumns]
	[MetadataType(typeof(基金_關鍵字組合.Metadata))]
	public class 基金_關鍵字組合 : CMS.Record<基金_關鍵字組合>  
	{

		public class Metadata
		{
		}
		
		private int _基金_關鍵字組合_ID;
		private int? _組別_ID;
		private int? _關鍵字_ID;
		private string _關鍵字詞;
		private int? _權重;
		private int? _有效碼;
		private string _最後修改資料帳戶;
		private DateTime? _最後修改資料時間;

		
		/// <summary>
		/// The key property matched by name from the class-level PrimaryKey attribute, as in the
		/// other tables.
		/// </summary>
		[Column] public int 基金_關鍵字組合_ID { get { return _基金_關鍵字組合_ID; } set { _基金_關鍵字組合_ID = value; MarkColumnModified("基金_關鍵字組合_ID"); } }
		[Column] public int? 組別_ID { get { return _組別_ID; } set { _組別_ID = value; MarkColumnModified("組別_ID"); } }
		[Column] public int? 關鍵字_ID { get { return _關鍵字_ID; } set { _關鍵字_ID = value; MarkColumnModified("關鍵字_ID"); } }
		[Column] public string 關鍵字詞 { get { return _關鍵字詞; } set { _關鍵字詞 = value; MarkColumnModified("關鍵字詞"); } }
		/// <summary>
		/// Nullable, so an unset 權重 is written as null in a full insert.
		/// </summary>
		[Column] public int? 權重 { get { return _權重; } set { _權重 = value; MarkColumnModified("權重"); } }
		[Column] public int? 有效碼 { get { return _有效碼; } set { _有效碼 = value; MarkColumnModified("有效碼"); } }
		[Column] public string 最後修改資料帳戶 { get { return _最後修改資料帳戶; } set { _最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); } }
		[Column] public DateTime? 最後修改資料時間 { get { return _最後修改資料時間; } set { _最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); } }
	}
	
	/// <summary>
	/// 議題關鍵字組合的關聯。
	/// </summary>
	[TableName("議題_關鍵字組合")]
	[PrimaryKey("議題_關鍵字組合_ID")]
	[ExplicitColumns]
	[MetadataType(typeof(議題_關鍵字組合.Metadata))]
	public class 議題_關鍵字組合 : CMS.Record<議題_關鍵字組合>  
	{

		public class Metadata
		{
		}
		
		private int _議題_關鍵字組合_ID;
		private int? _組別_ID;
		private int? _關鍵字_ID;
		private string _最後修改資料帳戶;
		private DateTime? _最後修改資料時間;

		
		/// <summary>
		/// Key of this table; the other two int? columns are written as null when left unset.
		/// </summary>
		[Column] public int 議題_關鍵字組合_ID { get { return _議題_關鍵字組合_ID; } set { _議題_關鍵字組合_ID = value; MarkColumnModified("議題_關鍵字組合_ID"); } }
		[Column] public int? 組別_ID { get { return _組別_ID; } set { _組別_ID = value; MarkColumnModified("組別_ID"); } }
		[Column] public int? 關鍵字_ID { get { return _關鍵字_ID; } set { _關鍵字_ID = value; MarkColumnModified("關鍵字_ID"); } }
		[Column][AsyncPoco.MaxLength("50")] public string 最後修改資料帳戶 { get { return _最後修改資料帳戶; } set { _最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); } }
		[Column] public DateTime? 最後修改資料時間 { get { return _最後修改資料時間; } set { _最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); } }
	}
	
	[TableName("議題_基金組合")]
	[PrimaryKey("議題_基金組合_ID")]
	[ExplicitColumns]
	[MetadataType(typeof(議題_基金組合.Metadata))]
	public class 議題_基金組合 : CMS.Record<議題_基金組合>  
	{

		public class Metadata
		{
		}
		
		private int _議題_基金組合_ID;
		private int? _組別_ID;
		private string _FUNDCODE;
		private string _最後修改資料帳戶;
		private DateTime? _最後修改資料時間;

		
		[Column] public int 議題_基金組合_ID { get { return _議題_基金組合_ID; } set { _議題_基金組合_ID = value; MarkColumnModified("議題_基金組合_ID"); } }
		[Column] public int? 組別_ID { get { return _組別_ID; } set { _組別_ID = value; MarkColumnModified("組別_ID"); } }
		/// <summary>
		/// The column name is written exactly as the property name, so the marked name matches the
		/// mapped column.
		/// </summary>
		[Column][AsyncPoco.MaxLength("50")] public string FUNDCODE { get { return _FUNDCODE; } set { _FUNDCODE = value; MarkColumnModified("FUNDCODE"); } }
		[Column][AsyncPoco.MaxLength("50")] public string 最後修改資料帳戶 { get { return _最後修改資料帳戶; } set { _最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); } }
		[Column] public DateTime? 最後修改資料時間 { get { return _最後修改資料時間; } set { _最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); } }
	}
	
	/// <summary>
	/// 素材檔
	/// </summary>
	[TableName("素材")]
	[PrimaryKey("素材_ID")]
	[ExplicitColumns]
	[MetadataType(typeof(素材.Metadata))]
	public class 素材 : CMS.Record<素材>  
	{

		public class Metadata
		{
		}
		
		private int _素材_ID;
		private string _素材代碼;
		private string _版位區塊;
		private string _素材標題;
		private string _素材摘要;
		/// <summary>
		/// Nullable&lt;int&gt; is the same type as int? used in the other tables; only the spelling
		/// differs.
		/// </summary>
		private Nullable<int> _素材尺寸_寬;
		private Nullable<int> _素材尺寸_高;
		private string _到達網址;
		private string _替代文字;
		private string _圖片path;
		private string _HTML5碼;
		private Nullable<int> _目標視窗;
		private Nullable<DateTime> _放送開始時間;
		private Nullable<DateTime> _放送結束時間;
		private string _關鍵字組合;
		private Nullable<int> _曝光率權重;
		private Nullable<int> _素材有效碼;
		private string _最後修改資料帳戶;
		private Nullable<DateTime> _最後修改資料時間;

		
		/// <summary>
		/// Like every key here, 0 counts as unassigned in IsPKAssigned.
		/// </summary>
		[Column] public int 素材_ID { get { return _素材_ID; } set { _素材_ID = value; MarkColumnModified("素材_ID"); } }
		[Column][AsyncPoco.MaxLength("50")] public string 素材代碼 { get { return _素材代碼; } set { _素材代碼 = value; MarkColumnModified("素材代碼"); } }
		[Column] public string 版位區塊 { get { return _版位區塊; } set { _版位區塊 = value; MarkColumnModified("版位區塊"); } }
		[Column] public string 素材標題 { get { return _素材標題; } set { _素材標題 = value; MarkColumnModified("素材標題"); } }
		[Column] public string 素材摘要 { get { return _素材摘要; } set { _素材摘要 = value; MarkColumnModified("素材摘要"); } }
		[Column] public Nullable<int> 素材尺寸_寬 { get { return _素材尺寸_寬; } set { _素材尺寸_寬 = value; MarkColumnModified("素材尺寸_寬"); } }
		[Column] public Nullable<int> 素材尺寸_高 { get { return _素材尺寸_高; } set { _素材尺寸_高 = value; MarkColumnModified("素材尺寸_高"); } }
		[Column] public string 到達網址 { get { return _到達網址; } set { _到達網址 = value; MarkColumnModified("到達網址"); } }
		[Column] public string 替代文字 { get { return _替代文字; } set { _替代文字 = value; MarkColumnModified("替代文字"); } }
		[Column] public string 圖片path { get { return _圖片path; } set { _圖片path = value; MarkColumnModified("圖片path"); } }
		[Column] public string HTML5碼 { get { return _HTML5碼; } set { _HTML5碼 = value; MarkColumnModified("HTML5碼"); } }
		[Column] public Nullable<int> 目標視窗 { get { return _目標視窗; } set { _目標視窗 = value; MarkColumnModified("目標視窗"); } }
		/// <summary>
		/// Both broadcast time columns are nullable, and no order between start and end is checked
		/// in this class.
		/// </summary>
		[Column] public Nullable<DateTime> 放送開始時間 { get { return _放送開始時間; } set { _放送開始時間 = value; MarkColumnModified("放送開始時間"); } }
		[Column] public Nullable<DateTime> 放送結束時間 { get { return _放送結束時間; } set { _放送結束時間 = value; MarkColumnModified("放送結束時間"); } }
		[Column] public string 關鍵字組合 { get { return _關鍵字組合; } set { _關鍵字組合 = value; MarkColumnModified("關鍵字組合"); } }
		[Column] public Nullable<int> 曝光率權重 { get { return _曝光率權重; } set { _曝光率權重 = value; MarkColumnModified("曝光率權重"); } }
		[Column] public Nullable<int> 素材有效碼 { get { return _素材有效碼; } set { _素材有效碼 = value; MarkColumnModified("素材有效碼"); } }
		[Column] public string 最後修改資料帳戶 { get { return _最後修改資料帳戶; } set { _最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); } }
		/// <summary>
		/// Like every setter in these tables, this one marks its column only when tracking was
		/// turned on by OnLoaded.
		/// </summary>
		[Column] public Nullable<DateTime> 最後修改資料時間 { get { return _最後修改資料時間; } set { _最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); } }
	}
}
