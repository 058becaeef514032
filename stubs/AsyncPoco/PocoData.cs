// Replacement for AsyncPoco: how a class maps to a table ([TableName], [PrimaryKey],
// [ExplicitColumns], [Column]) and how a row's values become property values.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace AsyncPoco
{
	internal class PocoColumn
	{
		public string Name;
		public PropertyInfo Property;
	}

	internal class PocoData
	{
		static readonly ConcurrentDictionary<Type, PocoData> Cache = new ConcurrentDictionary<Type, PocoData>();

		public string TableName;
		public string PrimaryKey;
		public bool AutoIncrement;
		public List<PocoColumn> Columns = new List<PocoColumn>();
		public Dictionary<string, PocoColumn> ByName = new Dictionary<string, PocoColumn>(StringComparer.OrdinalIgnoreCase);
		public MethodInfo OnLoaded;

		public PocoColumn Key { get { PocoColumn c; return ByName.TryGetValue(PrimaryKey, out c) ? c : null; } }

		public static PocoData For(Type type)
		{
			return Cache.GetOrAdd(type, t => new PocoData(t));
		}

		PocoData(Type type)
		{
			var table = (TableNameAttribute)Attribute.GetCustomAttribute(type, typeof(TableNameAttribute), true);
			TableName = table != null ? table.Value : type.Name;
			var key = (PrimaryKeyAttribute)Attribute.GetCustomAttribute(type, typeof(PrimaryKeyAttribute), true);
			PrimaryKey = key != null ? key.Value : "ID";
			AutoIncrement = key != null ? key.autoIncrement : true;
			bool explicitColumns = Attribute.IsDefined(type, typeof(ExplicitColumnsAttribute), true);

			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (p.GetIndexParameters().Length > 0 || !p.CanRead || !p.CanWrite)
					continue;
				var column = (ColumnAttribute)Attribute.GetCustomAttribute(p, typeof(ColumnAttribute), true);
				if (explicitColumns && column == null)
					continue;
				var c = new PocoColumn { Name = column != null && column.Name != null ? column.Name : p.Name, Property = p };
				Columns.Add(c);
				ByName[c.Name] = c;
			}
			OnLoaded = type.GetMethod("OnLoaded", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
		}

		/// <summary>
		/// SQL Server compares a binary value with a number by the number its bytes stand for
		/// (binary 0x01 = 1); SQLite never equates a BLOB with a number. So a byte[] of 1 to 8
		/// bytes is stored as that big-endian number, and ConvertValue turns it back into bytes.
		/// </summary>
		public static object ToDbValue(object value)
		{
			var bytes = value as byte[];
			if (bytes == null || bytes.Length == 0 || bytes.Length > 8)
				return value;
			long n = 0;
			foreach (byte b in bytes)
				n = (n << 8) | b;
			return n;
		}

		/// <summary>Turns a value read from SQLite into the given property type.</summary>
		public static object ConvertValue(object value, Type type)
		{
			if (value == null || value is DBNull)
				return null;
			Type t = Nullable.GetUnderlyingType(type) ?? type;
			if (t.IsInstanceOfType(value))
				return value;
			if (t == typeof(string))
				return value is byte[] ? Encoding.UTF8.GetString((byte[])value) : Convert.ToString(value, CultureInfo.InvariantCulture);
			if (t == typeof(byte[]) && value is long)
			{
				var bytes = new List<byte>();
				ulong n = (ulong)(long)value;
				do { bytes.Insert(0, (byte)n); n >>= 8; } while (n != 0);
				return bytes.ToArray();
			}
			if (t == typeof(byte[]))
				return Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
			if (t == typeof(DateTime))
				return value is string ? DateTime.Parse((string)value, CultureInfo.InvariantCulture) : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
			if (t == typeof(bool) && value is string)
			{
				string s = ((string)value).Trim();
				return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			}
			return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
		}
	}
}
