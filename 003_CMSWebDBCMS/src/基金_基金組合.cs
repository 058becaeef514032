/*
 * Maps one row of the 基金_基金組合 table to an AsyncPoco record keyed by 基金_基金組合_ID. Each property
 * setter stores its value and then passes its own column name to MarkColumnModified.
 */
using AsyncPoco;
using System;
using System.ComponentModel.DataAnnotations;


namespace CMSWeb.DB.CMS
{
    /// <summary>
    /// With ExplicitColumns, only properties marked [Column] are mapped.
    /// </summary>
    [TableName("基金_基金組合")]
	[PrimaryKey("基金_基金組合_ID")]
	[ExplicitColumns]
    [MetadataType(typeof(Metadata))]
	public class 基金_基金組合 : CMS.Record<基金_基金組合>  
    {
		private int _基金_基金組合_ID;
		[Column]
		public int 基金_基金組合_ID
		{
			get { return _基金_基金組合_ID; }
			// The string passed to MarkColumnModified must match the column name exactly.
			set {  _基金_基金組合_ID = value;  MarkColumnModified("基金_基金組合_ID");}
		}
			
		private int? _組別_ID;
		[Column]
		public int? 組別_ID
		{
			get { return _組別_ID; }
			set {  _組別_ID = value;  MarkColumnModified("組別_ID");}
		}
			
		private int? _基金_ID;
		[Column]
		public int? 基金_ID
		{
			get { return _基金_ID; }
			set {  _基金_ID = value;  MarkColumnModified("基金_ID");}
		}
			
		private string _FUNDCODE;
		/// <summary>
		/// The column is limited to 50 characters.
		/// </summary>
		[Column][AsyncPoco.MaxLength("50")]
		public string FUNDCODE
		{
			get { return _FUNDCODE; }
			set {  _FUNDCODE = value;  MarkColumnModified("FUNDCODE");}
		}
			
		private string _最後修改資料帳戶;
		[Column]
		public string 最後修改資料帳戶
		{
			get { return _最後修改資料帳戶; }
			set {  _最後修改資料帳戶 = value;  MarkColumnModified("最後修改資料帳戶");}
		}
			
		private DateTime? _最後修改資料時間;
		[Column]
		public DateTime? 最後修改資料時間
		{
			get { return _最後修改資料時間; }
			set {  _最後修改資料時間 = value;  MarkColumnModified("最後修改資料時間");}
		}
		
		/// <summary>
		/// Metadata is empty, so MetadataType adds no annotations.
		/// </summary>
		public class Metadata
        {

        }
        
    }
    


}
