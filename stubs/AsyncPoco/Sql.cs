// Replacement for AsyncPoco: the Sql builder and the Page<T> result.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AsyncPoco
{
	/// <summary>
	/// SQL text built from fragments. Each fragment numbers its own parameters from @0; as it is
	/// appended they are renumbered after those already held, so the whole text uses @0..@n in
	/// the order of Arguments. Fragments are joined with a line break.
	/// </summary>
	public class Sql
	{
		static readonly Regex Placeholder = new Regex(@"(?<!@)@(\d+)");

		string _sql;
		readonly List<object> _args = new List<object>();

		/// <summary>A new, empty Sql on every read.</summary>
		public static Sql Builder { get { return new Sql(); } }

		public string SQL { get { return _sql ?? ""; } }

		public object[] Arguments { get { return _args.ToArray(); } }

		public Sql Append(string sql, params object[] args)
		{
			int offset = _args.Count;
			string text = Placeholder.Replace(sql ?? "", m => "@" + (int.Parse(m.Groups[1].Value) + offset));
			if (args != null)
				_args.AddRange(args);
			_sql = _sql == null ? text : _sql + "\n" + text;
			return this;
		}

		public Sql Append(Sql sql)
		{
			return Append(sql.SQL, sql.Arguments);
		}
	}

	public class Page<T>
	{
		public long CurrentPage { get; set; }
		public long TotalPages { get; set; }
		public long TotalItems { get; set; }
		public long ItemsPerPage { get; set; }
		public List<T> Items { get; set; }
	}
}
