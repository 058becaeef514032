/*
 * Maps the 帳號 table, keyed by 帳號_ID, to an entity whose setters store each value and mark its
 * column name for tracked updates and inserts.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using AsyncPoco;
using AsyncPoco.Attributes.Display;
using AsyncPoco.Attributes.Special;
using Bamboo.BSTL;


namespace CMSWeb.DB.CMS
{
	[TableName("帳號")]
	[PrimaryKey("帳號_ID")]
	[ExplicitColumns]
	public partial class 帳號 : CMS.Record<帳號>  
	{
		#region Fields

		private int _帳號_ID;
		[Column] public int 帳號_ID
		{
			get { return _帳號_ID; }
			set { _帳號_ID = value; MarkColumnModified("帳號_ID"); }
		}

		private string __帳號;
		/// <summary>
		/// C# forbids a member named like its enclosing type, so the property is _帳號 while
		/// Column("帳號") keeps the database name. The setter marks "帳號", the column name, because
		/// UpdateAsync passes these names on as columns.
		/// </summary>
		[Column("帳號")] [AsyncPoco.MaxLength("50")] public string _帳號
		{
			get { return __帳號; }
			set { __帳號 = value; MarkColumnModified("帳號"); }
		}

		private string _密碼;
		[Column] [AsyncPoco.MaxLength("50")] public string 密碼
		{
			get { return _密碼; }
			set { _密碼 = value; MarkColumnModified("密碼"); }
		}

		private string _姓名;
		[Column] [AsyncPoco.MaxLength("50")] public string 姓名
		{
			get { return _姓名; }
			set { _姓名 = value; MarkColumnModified("姓名"); }
		}

		private int _角色權限_ID;
		/// <summary>
		/// Unlike 有效碼, this int is non-nullable, so an unset value is written as 0.
		/// </summary>
		[Column] public int 角色權限_ID
		{
			get { return _角色權限_ID; }
			set { _角色權限_ID = value; MarkColumnModified("角色權限_ID"); }
		}

		private int? _有效碼;
		[Column] public int? 有效碼
		{
			get { return _有效碼; }
			set { _有效碼 = value; MarkColumnModified("有效碼"); }
		}

		private string _最後修改資料帳戶;
		[Column] [AsyncPoco.MaxLength("50")] public string 最後修改資料帳戶
		{
			get { return _最後修改資料帳戶; }
			set { _最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); }
		}

		private DateTime? _最後修改資料時間;
		[Column] public DateTime? 最後修改資料時間
		{
			get { return _最後修改資料時間; }
			set { _最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); }
		}

		#endregion
	}
}
