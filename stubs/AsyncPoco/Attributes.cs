// Replacement for AsyncPoco: the attributes that the record classes carry.
// Only TableName, PrimaryKey, ExplicitColumns and Column change how the Database maps a class;
// the others are markers that the record classes only declare.
using System;

namespace AsyncPoco
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public class TableNameAttribute : Attribute
	{
		public TableNameAttribute(string tableName) { Value = tableName; }
		public string Value { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public class PrimaryKeyAttribute : Attribute
	{
		public PrimaryKeyAttribute(string primaryKey) { Value = primaryKey; autoIncrement = true; }
		public string Value { get; private set; }
		public bool autoIncrement { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public class ExplicitColumnsAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class ColumnAttribute : Attribute
	{
		public ColumnAttribute() { }
		public ColumnAttribute(string name) { Name = name; }
		public string Name { get; set; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class MaxLengthAttribute : Attribute
	{
		public MaxLengthAttribute(string length) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class RequiredAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public class ReadonlyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public class ComboAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ComboOptionAttribute : Attribute
	{
		public ComboOptionAttribute(object key, string text) { }
		public ComboOptionAttribute(object key, string text, bool isDefault) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class FileTypePassiveAttribute : Attribute
	{
		public FileTypePassiveAttribute(string a, string b, string c, string d, bool e, bool f, bool g, bool h) { }
	}
}

namespace AsyncPoco.Attributes.Display
{
	// The callers import this namespace but use no type from it.
	public static class Placeholder
	{
	}
}

namespace AsyncPoco.Attributes.Special
{
	[AttributeUsage(AttributeTargets.All)]
	public class OrderableAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public class SearchableGroupAttribute : Attribute
	{
		public SearchableGroupAttribute(string group) { }
		public SearchableGroupAttribute(string group, int row, int col) { }
		public SearchableGroupAttribute(string group, int row, int col, string label) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class QuickSearchableGroupAttribute : Attribute
	{
		public QuickSearchableGroupAttribute(string group) { }
		public QuickSearchableGroupAttribute(string group, int row, int col) { }
		public QuickSearchableGroupAttribute(string group, int row, int col, string label) { }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ReferenceByPassiveAttribute : Attribute
	{
		public ReferenceByPassiveAttribute(string a, string b, string c, string d) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class ReferenceToAttribute : Attribute
	{
		public ReferenceToAttribute(string table, string column) { }
		public ReferenceToAttribute(string table, string column, string text, int mode) { }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ReferenceToPassiveAttribute : Attribute
	{
		public ReferenceToPassiveAttribute(string a, string b, string c) { }
		public ReferenceToPassiveAttribute(string a, string b, string c, string d, bool e, bool f, bool g, bool h, bool i) { }
	}
}
