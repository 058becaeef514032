/*
 * Supplies the Metadata class that MetadataType attaches to 素材. Each getter-only property shares
 * its name with an entity property and exists only to carry attributes, so the names must match
 * the entity's exactly and these properties hold no data.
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
	[MetadataType(typeof(Metadata))]
	public partial class 素材 : CMS.Record<素材>  
	{
		[Orderable]
		public class Metadata
		{
			[SearchableGroup("top", 0, 0, "")]
			public int 素材_ID { get; }

			[SearchableGroup("top2", 0, 0, "")]
			[QuickSearchableGroup("top", 0, 0, "")]
			public string 素材代碼 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			public string 版位區塊 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			public string 素材標題 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			public string 素材摘要 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			public string 到達網址 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			public string 替代文字 { get; }

			/// <summary>
			/// Its third argument names the same property, 圖片path.
			/// </summary>
			[FileTypePassive("filelookup1", "filename", "圖片path", null, false, true, true, true)]
			[SearchableGroup("top2", 0, 0, "")]
			public string 圖片path { get; }

			[SearchableGroup("top2", 0, 0, "")]
			public string HTML5碼 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			[Combo]
			[ComboOption(1, "_top", false)]
			[ComboOption(2, "_blank", false)]
			public int? 目標視窗 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			public DateTime? 放送開始時間 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			public DateTime? 放送結束時間 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			public string 關鍵字組合 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			public int? 曝光率權重 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			[Combo]
			[ComboOption(0, "無效", true)]
			[ComboOption(1, "有效", false)]
			public int? 素材有效碼 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			[Readonly]
			public DateTime? 最後修改資料帳戶 { get; }

			[SearchableGroup("top2", 0, 0, "")]
			[Readonly]
			public DateTime 最後修改資料時間 { get; }
		}
	}
}
