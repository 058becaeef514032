/*
 * Maps the 基金_關鍵字組合 table, keyed by 基金_關鍵字組合_ID, to an entity whose [Column] properties each pass
 * their own column name to MarkColumnModified after storing the value. Apart from the int key,
 * every column is nullable or a string, so an unset field maps to null.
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
	[TableName("基金_關鍵字組合")]
	[PrimaryKey("基金_關鍵字組合_ID")]
	[ExplicitColumns]
	public partial class 基金_關鍵字組合 : CMS.Record<基金_關鍵字組合>  
	{
		#region Fields

		private int _基金_關鍵字組合_ID;
		/// <summary>
		/// The key column; a value of 0 makes IsPKAssigned return false.
		/// </summary>
		[Column] public int 基金_關鍵字組合_ID
		{
			get { return _基金_關鍵字組合_ID; }
			set { _基金_關鍵字組合_ID = value; MarkColumnModified("基金_關鍵字組合_ID"); }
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

		private string _關鍵字詞;
		[Column] public string 關鍵字詞
		{
			get { return _關鍵字詞; }
			set { _關鍵字詞 = value; MarkColumnModified("關鍵字詞"); }
		}

		private int? _權重;
		[Column] public int? 權重
		{
			get { return _權重; }
			set { _權重 = value; MarkColumnModified("權重"); }
		}

		private int? _有效碼;
		[Column] public int? 有效碼
		{
			get { return _有效碼; }
			set { _有效碼 = value; MarkColumnModified("有效碼"); }
		}

		private string _最後修改資料帳戶;
		[Column] public string 最後修改資料帳戶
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
