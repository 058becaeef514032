/*
 * Maps rows of the 議題 table to objects through AsyncPoco. The ExplicitColumns attribute means only
 * members marked [Column] are read and written. Each property setter stores its value in a private
 * backing field and then passes its column name to MarkColumnModified from the CMS.Record<議題> base
 * class. The nested Metadata class is attached through MetadataType. It supplies ordering and
 * quick-search attributes without placing them on the entity itself.
 */
#pragma warning disable 1591
#pragma warning disable 649
#pragma warning disable 169
#pragma warning disable 472
#pragma warning disable 168
#pragma warning disable 612

using System;
using System.ComponentModel.DataAnnotations;
using AsyncPoco;
using System.Web;
using System.Linq.Expressions;


namespace CMSWeb.DB.CMS
{
	[TableName("議題")]
	[PrimaryKey("議題_ID")]
	[ExplicitColumns]
	[MetadataType(typeof(議題.Metadata))]
	public class 議題:CMS.Record<議題>
	{
		/// <summary>
		/// These constants repeat the strings given to TableName and PrimaryKey above, so both
		/// places must change together.
		/// </summary>
		public const string TableName = "議題", PrimaryKey = "議題_ID";
		/// <summary>
		/// Each constant matches a property name and the string that property's setter passes to
		/// MarkColumnModified, so renaming a column means editing all three places.
		/// </summary>
		public static class Columns { public const string 議題_ID = "議題_ID", 大標 = "大標", 小標 = "小標", 摘要 = "摘要", 圖檔 = "圖檔", 內文 = "內文",
			開始日期 = "開始日期", 結束日期 = "結束日期", 曝光率權重 = "曝光率權重", 有效碼 = "有效碼", 最後修改資料帳戶 = "最後修改資料帳戶", 最後修改資料時間 = "最後修改資料時間"; }
		
		[Column]
		public int 議題_ID 
		{
			get => _議題_ID;
			// Writing a backing field directly bypasses this call, so that change is never passed
			// to MarkColumnModified.
			set { _議題_ID = value; MarkColumnModified("議題_ID"); }
		}
		
		[Column]
		[AsyncPoco.MaxLength("256")]
		public string 大標 
		{
			get => _大標;
			set { _大標 = value; MarkColumnModified("大標"); }
		}
		
		[Column]
		[AsyncPoco.MaxLength("256")]
		public string 小標 
		{
			get => _小標;
			set { _小標 = value; MarkColumnModified("小標"); }
		}
		
		[Column]
		public string 摘要 
		{
			get => _摘要;
			set { _摘要 = value; MarkColumnModified("摘要"); }
		}
		
		[Column]
		[AsyncPoco.MaxLength("256")]
		public string 圖檔 
		{
			get => _圖檔;
			set { _圖檔 = value; MarkColumnModified("圖檔"); }
		}
		
		[Column]
		public string 內文 
		{
			get => _內文;
			set { _內文 = value; MarkColumnModified("內文"); }
		}
		
		[Column]
		public DateTime? 開始日期 
		{
			get => _開始日期;
			set { _開始日期 = value; MarkColumnModified("開始日期"); }
		}
		
		[Column]
		public DateTime? 結束日期 
		{
			get => _結束日期;
			set { _結束日期 = value; MarkColumnModified("結束日期"); }
		}
		
		[Column]
		public int? 曝光率權重 
		{
			get => _曝光率權重;
			set { _曝光率權重 = value; MarkColumnModified("曝光率權重"); }
		}
		
		[Column]
		public int? 有效碼 
		{
			get => _有效碼;
			set { _有效碼 = value; MarkColumnModified("有效碼"); }
		}
		
		[Column]
		[AsyncPoco.MaxLength("50")]
		public string 最後修改資料帳戶 
		{
			get => _最後修改資料帳戶;
			set { _最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); }
		}
		
		[Column]
		public DateTime? 最後修改資料時間 
		{
			get => _最後修改資料時間;
			set { _最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); }
		}
		
		private int _議題_ID;
		private string _大標;
		private string _小標;
		private string _摘要;
		private string _圖檔;
		private string _內文;
		private DateTime? _開始日期;
		private DateTime? _結束日期;
		private int? _曝光率權重;
		private int? _有效碼;
		private string _最後修改資料帳戶;
		private DateTime? _最後修改資料時間;
		
		/// <summary>
		/// Attributes here describe 議題 through MetadataType; the get-only 議題_ID exists only to
		/// carry QuickSearchableGroup.
		/// </summary>
		[AsyncPoco.Attributes.Special.Orderable]
		public class Metadata
		{
			[AsyncPoco.Attributes.Special.QuickSearchableGroup("top", 0, 1, "")]
			public int 議題_ID {get;}
		}
	}
}
