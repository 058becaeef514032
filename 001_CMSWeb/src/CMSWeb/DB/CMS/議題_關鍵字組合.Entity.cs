/*
 * Maps the 議題_關鍵字組合 table, keyed by 議題_關鍵字組合_ID, to an entity whose setters store each value and
 * mark its column name for tracked saves.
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
	[TableName("議題_關鍵字組合")]
	[PrimaryKey("議題_關鍵字組合_ID")]
	[ExplicitColumns]
	public partial class 議題_關鍵字組合 : CMS.Record<議題_關鍵字組合>  
	{
		/// <summary>
		/// Both literals repeat the class attributes and have to change together with them.
		/// </summary>
		public const string TableName = "議題_關鍵字組合", PrimaryKey = "議題_關鍵字組合_ID";
		/// <summary>
		/// Holds constants for the four non-key columns, each equal to the name its setter passes
		/// to MarkColumnModified, so callers can build SQL or column lists without literals.
		/// </summary>
		public static class Columns { public const string 組別_ID = "組別_ID", 關鍵字_ID = "關鍵字_ID",
			最後修改資料帳戶 = "最後修改資料帳戶", 最後修改資料時間 = "最後修改資料時間"; }
		#region Fields

		private int _議題_關鍵字組合_ID;
		[Column] public int 議題_關鍵字組合_ID
		{
			get { return _議題_關鍵字組合_ID; }
			set { _議題_關鍵字組合_ID = value; MarkColumnModified("議題_關鍵字組合_ID"); }
		}

		private int? _組別_ID;
		[Column] public int? 組別_ID
		{
			get { return _組別_ID; }
			set { _組別_ID = value; MarkColumnModified("組別_ID"); }
		}

		private int? _關鍵字_ID;
		[Column] public int? 關鍵字_ID
		{
			get { return _關鍵字_ID; }
			set { _關鍵字_ID = value; MarkColumnModified("關鍵字_ID"); }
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
