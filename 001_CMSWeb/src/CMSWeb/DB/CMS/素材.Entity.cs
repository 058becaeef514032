/*
 * Maps the 素材 table, keyed by 素材_ID, to an entity whose display annotations live in the Metadata
 * class of the other partial declaration. Each [Column] property stores its value and passes its
 * column name to MarkColumnModified, so once tracking is on, SaveAsync and UpdateAsync write only
 * the fields that were set. Every column except the int key is a string or a nullable type.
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
	[TableName("素材")]
	[PrimaryKey("素材_ID")]
	[ExplicitColumns]
	public partial class 素材 : CMS.Record<素材>  
	{
		/// <summary>
		/// The PrimaryKey literal repeats the attribute's value by hand, so renaming 素材_ID means
		/// changing both; TableName likewise repeats the TableName attribute.
		/// </summary>
		public const string TableName = "素材", PrimaryKey = "素材_ID";
		#region Fields

		private int _素材_ID;
		[Column] public int 素材_ID
		{
			get { return _素材_ID; }
			set { _素材_ID = value; MarkColumnModified("素材_ID"); }
		}

		private string _素材代碼;
		[Column] [AsyncPoco.MaxLength("50")] public string 素材代碼
		{
			get { return _素材代碼; }
			set { _素材代碼 = value; MarkColumnModified("素材代碼"); }
		}

		private string _版位區塊;
		[Column] public string 版位區塊
		{
			get { return _版位區塊; }
			set { _版位區塊 = value; MarkColumnModified("版位區塊"); }
		}

		private string _素材標題;
		[Column] public string 素材標題
		{
			get { return _素材標題; }
			set { _素材標題 = value; MarkColumnModified("素材標題"); }
		}

		private string _素材摘要;
		[Column] public string 素材摘要
		{
			get { return _素材摘要; }
			set { _素材摘要 = value; MarkColumnModified("素材摘要"); }
		}

		private int? _素材尺寸_寬;
		/// <summary>
		/// Width and height are separate nullable columns, so either one can be left null on its
		/// own.
		/// </summary>
		[Column] public int? 素材尺寸_寬
		{
			get { return _素材尺寸_寬; }
			set { _素材尺寸_寬 = value; MarkColumnModified("素材尺寸_寬"); }
		}

		private int? _素材尺寸_高;
		[Column] public int? 素材尺寸_高
		{
			get { return _素材尺寸_高; }
			set { _素材尺寸_高 = value; MarkColumnModified("素材尺寸_高"); }
		}

		private string _到達網址;
		[Column] public string 到達網址
		{
			get { return _到達網址; }
			set { _到達網址 = value; MarkColumnModified("到達網址"); }
		}

		private string _替代文字;
		[Column] public string 替代文字
		{
			get { return _替代文字; }
			set { _替代文字 = value; MarkColumnModified("替代文字"); }
		}

		private string _圖片path;
		[Column] public string 圖片path
		{
			get { return _圖片path; }
			set { _圖片path = value; MarkColumnModified("圖片path"); }
		}

		private string _HTML5碼;
		[Column] public string HTML5碼
		{
			get { return _HTML5碼; }
			set { _HTML5碼 = value; MarkColumnModified("HTML5碼"); }
		}

		private int? _目標視窗;
		/// <summary>
		/// Stored as an int; the Metadata class in 素材.cs lists 1 and 2 as its options.
		/// </summary>
		[Column] public int? 目標視窗
		{
			get { return _目標視窗; }
			set { _目標視窗 = value; MarkColumnModified("目標視窗"); }
		}

		private DateTime? _放送開始時間;
		/// <summary>
		/// Both 放送 times are nullable, so a row may hold neither, one or both of them.
		/// </summary>
		[Column] public DateTime? 放送開始時間
		{
			get { return _放送開始時間; }
			set { _放送開始時間 = value; MarkColumnModified("放送開始時間"); }
		}

		private DateTime? _放送結束時間;
		[Column] public DateTime? 放送結束時間
		{
			get { return _放送結束時間; }
			set { _放送結束時間 = value; MarkColumnModified("放送結束時間"); }
		}

		private string _關鍵字組合;
		[Column] public string 關鍵字組合
		{
			get { return _關鍵字組合; }
			set { _關鍵字組合 = value; MarkColumnModified("關鍵字組合"); }
		}

		private int? _曝光率權重;
		[Column] public int? 曝光率權重
		{
			get { return _曝光率權重; }
			set { _曝光率權重 = value; MarkColumnModified("曝光率權重"); }
		}

		private int? _素材有效碼;
		/// <summary>
		/// An int? whose options 0 and 1 are listed in the Metadata class in 素材.cs.
		/// </summary>
		[Column] public int? 素材有效碼
		{
			get { return _素材有效碼; }
			set { _素材有效碼 = value; MarkColumnModified("素材有效碼"); }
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
