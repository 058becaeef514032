namespace CMSWeb.DB.CMS
{
	using System;
	using AsyncPoco;
	using System.CodeDom.Compiler;

	[TableName("議題_基金組合")]
	[PrimaryKey("議題_基金組合_ID")]
	[ExplicitColumns]
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(議題_基金組合.Metadata))]
    public class 議題_基金組合 : CMS.Record<議題_基金組合>
    {
        public const string TableName = "議題_基金組合", PrimaryKey = "議題_基金組合_ID";
  [Column]
  public int 議題_基金組合_ID
        {
            get { return _議題_基金組合_ID; }
            set { _議題_基金組合_ID = value;  MarkColumnModified("議題_基金組合_ID"); }
        }
        private int _議題_基金組合_ID;
  [Column]
  public int? 組別_ID
        {
            get { return _組別_ID; }
            set { _組別_ID = value;  MarkColumnModified("組別_ID"); }
        }
        private int? _組別_ID;

 [Column]
 [MaxLength("50")]
 public string FUNDCODE
        {
            get { return _FUNDCODE; }
            set { _FUNDCODE = value;  MarkColumnModified("FUNDCODE"); }
        }
        private string _FUNDCODE;

 [Column]
 [MaxLength("50")]
 public string 最後修改資料帳戶
        {
            get { return _最後修改資料帳戶; }
            set { _最後修改資料帳戶 = value;  MarkColumnModified("最後修改資料帳戶"); }
        }
        private string _最後修改資料帳戶;

  [Column]
  public DateTime? 最後修改資料時間
        {
            get { return _最後修改資料時間; }
            set { _最後修改資料時間 = value;  MarkColumnModified("最後修改資料時間"); }
        }
        private DateTime? _最後修改資料時間;

      public class Metadata
      {

      }

    public 議題_基金組合() : base()
    {
    }	
}

	[TableName("研報_關鍵字組合")]
	[PrimaryKey("研報_關鍵字組合_ID")]
	[ExplicitColumns]
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(研報_關鍵字組合.Metadata))]
    public class 研報_關鍵字組合 : CMS.Record<研報_關鍵字組合>
    {
    public const string TableName = "研報_關鍵字組合", PrimaryKey = "研報_關鍵字組合_ID";
  [Column]
  public int 研報_關鍵字組合_ID
        {
            get { return _研報_關鍵字組合_ID; }
            set { _研報_關鍵字組合_ID = value;  MarkColumnModified("研報_關鍵字組合_ID"); }
        }
        private int _研報_關鍵字組合_ID;
  [Column]
  public int? 組別_ID
        {
            get { return _組別_ID; }
            set { _組別_ID = value;  MarkColumnModified("組別_ID"); }
        }
        private int? _組別_ID;
  [Column]
  public int? 關鍵字_ID
        {
            get { return _關鍵字_ID; }
            set { _關鍵字_ID = value;  MarkColumnModified("關鍵字_ID"); }
        }
        private int? _關鍵字_ID;

 [Column]
 public string 關鍵字詞
        {
            get { return _關鍵字詞; }
            set { _關鍵字詞 = value;  MarkColumnModified("關鍵字詞"); }
        }
        private string _關鍵字詞;
  [Column]
  public int? 權重
        {
            get { return _權重; }
            set { _權重 = value;  MarkColumnModified("權重"); }
        }
        private int? _權重;

  [Column]
  public int? 有效碼
        {
            get { return _有效碼; }
            set { _有效碼 = value;  MarkColumnModified("有效碼"); }
        }
        private int? _有效碼;

 [Column]
 public string 最後修改資料帳戶
        {
            get { return _最後修改資料帳戶; }
            set { _最後修改資料帳戶 = value;  MarkColumnModified("最後修改資料帳戶"); }
        }
        private string _最後修改資料帳戶;

 [Column]
 public DateTime? 最後修改資料時間
        {
            get { return _最後修改資料時間; }
            set { _最後修改資料時間 = value;  MarkColumnModified("最後修改資料時間"); }
        }
        private DateTime? _最後修改資料時間;

      public class Metadata
      {

      }

    public 研報_關鍵字組合() : base()
    {
    }	
}

	[TableName("研報_基金組合")]
	[PrimaryKey("研報_基金組合_ID")]
	[ExplicitColumns]
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(研報_基金組合.Metadata))]
    public class 研報_基金組合 : CMS.Record<研報_基金組合>
    {
    public const string TableName = "研報_基金組合", PrimaryKey = "研報_基金組合_ID";
  [Column]
  public int 研報_基金組合_ID
        {
            get { return _研報_基金組合_ID; }
            set { _研報_基金組合_ID = value;  MarkColumnModified("研報_基金組合_ID"); }
        }
        private int _研報_基金組合_ID;
  [Column]
  public int? 組別_ID
        {
            get { return _組別_ID; }
            set { _組別_ID = value;  MarkColumnModified("組別_ID"); }
        }
        private int? _組別_ID;

 [Column]
 [MaxLength("50")]
 public string FUNDCODE
        {
            get { return _FUNDCODE; }
            set { _FUNDCODE = value;  MarkColumnModified("FUNDCODE"); }
        }
        private string _FUNDCODE;

  [Column]
  public string 最後修改資料帳戶
        {
            get { return _最後修改資料帳戶; }
            set { _最後修改資料帳戶 = value;  MarkColumnModified("最後修改資料帳戶"); }
        }
        private string _最後修改資料帳戶;

  [Column]
  public DateTime? 最後修改資料時間
        {
            get { return _最後修改資料時間; }
            set { _最後修改資料時間 = value;  MarkColumnModified("最後修改資料時間"); }
        }
        private DateTime? _最後修改資料時間;

      public class Metadata
      {

      }

    public 研報_基金組合() : base()
    {
    }	
}

	[TableName("版位")]
	[PrimaryKey("版位_ID")]
	[ExplicitColumns]
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(版位.Metadata))]
    public class 版位 : CMS.Record<版位>
    {
  [Column]
  public int 版位_ID
        {
            get { return _版位_ID; }
            set { _版位_ID = value;  MarkColumnModified("版位_ID"); }
        }
        private int _版位_ID;

  [Column]
  public string 版位代碼
        {
            get { return _版位代碼; }
            set { _版位代碼 = value;  MarkColumnModified("版位代碼"); }
        }
        private string _版位代碼;

  [Column]
  public string 內容描述
        {
            get { return _內容描述; }
            set { _內容描述 = value;  MarkColumnModified("內容描述"); }
        }
        private string _內容描述;

  [Column]
  public string 版位尺寸
        {
            get { return _版位尺寸; }
            set { _版位尺寸 = value;  MarkColumnModified("版位尺寸"); }
        }
        private string _版位尺寸;

  [Column]
  public int? 格式型態
        {
            get { return _格式型態; }
            set { _格式型態 = value;  MarkColumnModified("格式型態"); }
        }
        private int? _格式型態;

  [Column]
  public int? 輪撥方式
        {
            get { return _輪撥方式; }
            set { _輪撥方式 = value;  MarkColumnModified("輪撥方式"); }
        }
        private int? _輪撥方式;

  [Column]
  public int 版位有效碼
        {
            get { return _版位有效碼; }
            set { _版位有效碼 = value;  MarkColumnModified("版位有效碼"); }
        }
        private int _版位有效碼;

  [Column]
  public string 最後修改資料帳戶
        {
            get { return _最後修改資料帳戶; }
            set { _最後修改資料帳戶 = value;  MarkColumnModified("最後修改資料帳戶"); }
        }
        private string _最後修改資料帳戶;

 [Column]
 public DateTime? 最後修改資料時間
        {
            get { return _最後修改資料時間; }
            set { _最後修改資料時間 = value;  MarkColumnModified("最後修改資料時間"); }
        }
        private DateTime? _最後修改資料時間;

      [AsyncPoco.Attributes.Special.OrderableAttribute]
      public class Metadata
      {

 [AsyncPoco.Attributes.Special.SearchableGroupAttribute("top",0,0,"")]
 public int 版位_ID
        {
            get;
        }


 [AsyncPoco.Attributes.Special.SearchableGroupAttribute("top2",0,0,""),AsyncPoco.Attributes.Special.QuickSearchableGroupAttribute("top",0,0,"")]
 public string 版位代碼
        {
            get;
        }


 [AsyncPoco.Attributes.Special.SearchableGroupAttribute("top2",0,0,"")]
 public string 內容描述
        {
            get;
        }


 [AsyncPoco.Attributes.Special.SearchableGroupAttribute("top2",0,0,""),AsyncPoco.Required,AsyncPoco.Attributes.Special.QuickSearchableGroupAttribute("top",0,1,"")]
 public string 版位尺寸
        {
            get;
        }


 [AsyncPoco.Attributes.Special.SearchableGroupAttribute("top2",0,0,""),AsyncPoco.Attributes.Special.QuickSearchableGroupAttribute("top",0,2,""),Combo,ComboOption(1,"圖片",false),ComboOption(2,"影音",false),ComboOption(3,"混用",false),ComboOption(4,"文字(待議)",false)]
 public int? 格式型態
        {
            get;
        }


 [AsyncPoco.Attributes.Special.SearchableGroupAttribute("top2",0,0,""),Combo,ComboOption(1,"多檔素材slider",false),ComboOption(2,"自動隨機取單則",false),ComboOption(3,"混用",false),ComboOption(4,"文字(待議)",false)]
 public int? 輪撥方式
        {
            get;
        }


 [AsyncPoco.Attributes.Special.SearchableGroupAttribute("top2",0,0,""),Combo,ComboOption(0,"無效",true),ComboOption(1,"有效",false)]
 public int 版位有效碼
        {
            get;
        }


 [AsyncPoco.Attributes.Special.SearchableGroupAttribute("top2",0,0,""),AsyncPoco.Readonly]
 public string 最後修改資料帳戶
        {
            get;
        }


 [AsyncPoco.Attributes.Special.SearchableGroupAttribute("top2",0,0,""),AsyncPoco.Readonly]
 public DateTime 最後修改資料時間
        {
            get;
        }

     }

    public 版位() : base()
    {
    }	
}

	[GeneratedCodeAttribute("TextTemplatingFileGenerator", "10")]
    public static class StoredProcedures
    {
	public static Sql WrapReturnParameter<T>(this Sql s)
		{
			if (typeof(T) == typeof(int))
			{
                return new Sql().Append("declare @@returnParameter int;")
                .Append(s)
                .Append(";select @@returnParameter");
			}
			else if (typeof(T) == typeof(string))
			{
                return new Sql().Append("declare @@returnParameter NVARCHAR(MAX);")
                .Append(s)
                .Append(";select @@returnParameter");
			}
            else throw new Exception("Not supportted");
        }
}
}
