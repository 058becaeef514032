using System;
using System.CodeDom.Compiler;
using AsyncPoco;

namespace CMSWeb.DB.CMS
{
	[GeneratedCode("TextTemplatingFileGenerator", "10")]
	public static class StoredProcedures
	{
		public static Sql WrapReturnParameter<T>(this Sql s)
		{
			if (typeof(T) == typeof(int))
			{
				Sql outSql = new Sql().Append("declare @@returnParameter int;").Append(s).Append(";select @@returnParameter");
				return outSql;
			}
			else if (typeof(T) == typeof(string))
			{
				Sql outSql = new Sql().Append("declare @@returnParameter NVARCHAR(MAX);").Append(s).Append(";select @@returnParameter");
				return outSql;
			}
			else
			{
				throw new System.Exception("Not supportted");
			}
		}
	}
}
