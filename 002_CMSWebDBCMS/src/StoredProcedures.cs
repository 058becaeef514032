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
				return new Sql().Append("declare @@returnParameter int;").Append(s).Append(";select @@returnParameter");
			}
			else if (typeof(T) == typeof(string))
			{
				return new Sql().Append("declare @@returnParameter NVARCHAR(MAX);").Append(s).Append(";select @@returnParameter");
			}
			else
			{
				throw new Exception("Not supportted");
			}
		}
	}
}
