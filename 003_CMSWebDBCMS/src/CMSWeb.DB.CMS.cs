/*
 * Maps five database tables to AsyncPoco record classes, each deriving from CMS.Record<T> of its
 * own type. Each column is a private backing field paired with a public property. Every setter
 * stores the value and then calls MarkColumnModified with the column's name, so the base record
 * hears of each assignment, even one that leaves the value unchanged. Getters never call into the
 * base class, and no state is shared between instances or classes.
 */
namespace CMSWeb.DB.CMS {
    /// <summary>
    /// TableName and PrimaryKey name the table and key column as strings. ExplicitColumns makes
    /// AsyncPoco map only properties that carry a Column attribute, so a new property without one
    /// is ignored by reads and writes.
    /// </summary>
    [AsyncPoco.TableName("研報_關鍵字組合")]
    [AsyncPoco.PrimaryKey("研報_關鍵字組合_ID")]
    [AsyncPoco.ExplicitColumns]
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(研報_關鍵字組合.Metadata))]
    public class 研報_關鍵字組合 : CMS.Record<研報_關鍵字組合> {
        /// <summary>
        /// The key is a non-nullable int, so a new instance holds 0 until a value is assigned or
        /// loaded.
        /// </summary>
        private int _研報_關鍵字組合_ID;
        [AsyncPoco.Column]
        public int 研報_關鍵字組合_ID {
            get { return _研報_關鍵字組合_ID; }
            set { 
                _研報_關鍵字組合_ID = value;
                // The name passed here is a plain string that must match the mapped column, which
                // in these classes is also the property name. Renaming one without the other is
                // not caught by the compiler.
                MarkColumnModified("研報_關鍵字組合_ID");
            }
        }
        
        /// <summary>
        /// Nullable, so an unset instance holds null rather than 0. 組別_ID also appears in 研報_基金組合
        /// with the same type.
        /// </summary>
        private int? _組別_ID;
        [AsyncPoco.Column]
        public int? 組別_ID {
            get { return _組別_ID; }
            set { 
                _組別_ID = value;
                MarkColumnModified("組別_ID");
            }
        }
        
        private int? _關鍵字_ID;
        [AsyncPoco.Column]
        public int? 關鍵字_ID {
            get { return _關鍵字_ID; }
            set { 
                _關鍵字_ID = value;
                MarkColumnModified("關鍵字_ID");
            }
        }
        
        /// <summary>
        /// 關鍵字詞 has no MaxLength attribute, unlike FUNDCODE and the titled text columns of 研報.
        /// </summary>
        private string _關鍵字詞;
        [AsyncPoco.Column]
        public string 關鍵字詞 {
            get { return _關鍵字詞; }
            set { 
                _關鍵字詞 = value;
                MarkColumnModified("關鍵字詞");
            }
        }
        
        private int? _權重;
        [AsyncPoco.Column]
        public int? 權重 {
            get { return _權重; }
            set { 
                _權重 = value;
                MarkColumnModified("權重");
            }
        }
        
        private int? _有效碼;
        [AsyncPoco.Column]
        public int? 有效碼 {
            get { return _有效碼; }
            set { 
                _有效碼 = value;
                MarkColumnModified("有效碼");
            }
        }
        
        private string _最後修改資料帳戶;
        [AsyncPoco.Column]
        public string 最後修改資料帳戶 {
            get { return _最後修改資料帳戶; }
            set { 
                _最後修改資料帳戶 = value;
                MarkColumnModified("最後修改資料帳戶");
            }
        }
        
        private System.DateTime? _最後修改資料時間;
        [AsyncPoco.Column]
        public System.DateTime? 最後修改資料時間 {
            get { return _最後修改資料時間; }
            set { 
                _最後修改資料時間 = value;
                MarkColumnModified("最後修改資料時間");
            }
        }
        
        /// <summary>
        /// This class is empty, so the MetadataType attribute points validation lookups at a type
        /// with no annotations. Attributes added here would apply to the same-named properties of
        /// the outer class.
        /// </summary>
        public class Metadata {
        }
    }
}



namespace CMSWeb.DB.CMS {
    /// <summary>
    /// Unlike the other four classes, this one has no 最後修改資料帳戶 or 最後修改資料時間 columns, only its key
    /// and two nullable ids.
    /// </summary>
    [AsyncPoco.TableName("版位配置")]
    [AsyncPoco.PrimaryKey("版位配置_ID")]
    [AsyncPoco.ExplicitColumns]
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(版位配置.Metadata))]
    public class 版位配置 : CMS.Record<版位配置> {
        private int _版位配置_ID;
        [AsyncPoco.Column]
        public int 版位配置_ID {
            get { return _版位配置_ID; }
            set { 
                _版位配置_ID = value;
                MarkColumnModified("版位配置_ID");
            }
        }
        
        /// <summary>
        /// Both ids are nullable ints, and their setters accept any value. Nothing here checks that
        /// 版位_ID or 素材_ID matches an existing row.
        /// </summary>
        private int? _版位_ID;
        [AsyncPoco.Column]
        public int? 版位_ID {
            get { return _版位_ID; }
            set { 
                _版位_ID = value;
                MarkColumnModified("版位_ID");
            }
        }
        
        private int? _素材_ID;
        [AsyncPoco.Column]
        public int? 素材_ID {
            get { return _素材_ID; }
            set { 
                _素材_ID = value;
                MarkColumnModified("素材_ID");
            }
        }
        
        /// <summary>
        /// This Metadata class is empty like the others and serves only as the target of the
        /// MetadataType attribute on its outer class.
        /// </summary>
        public class Metadata {
        }
    }
}



namespace CMSWeb.DB.CMS {
    [AsyncPoco.TableName("研報_基金組合")]
    [AsyncPoco.PrimaryKey("研報_基金組合_ID")]
    [AsyncPoco.ExplicitColumns]
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(研報_基金組合.Metadata))]
    public class 研報_基金組合 : CMS.Record<研報_基金組合> {
        private int _研報_基金組合_ID;
        [AsyncPoco.Column]
        public int 研報_基金組合_ID {
            get { return _研報_基金組合_ID; }
            set { 
                _研報_基金組合_ID = value;
                MarkColumnModified("研報_基金組合_ID");
            }
        }
        
        private int? _組別_ID;
        [AsyncPoco.Column]
        public int? 組別_ID {
            get { return _組別_ID; }
            set { 
                _組別_ID = value;
                MarkColumnModified("組別_ID");
            }
        }
        
        /// <summary>
        /// MaxLength gives the limit as the string "50". The setter neither trims nor measures the
        /// value, so a longer code is kept in the field exactly as given.
        /// </summary>
        private string _FUNDCODE;
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string FUNDCODE {
            get { return _FUNDCODE; }
            set { 
                _FUNDCODE = value;
                MarkColumnModified("FUNDCODE");
            }
        }
        
        private string _最後修改資料帳戶;
        [AsyncPoco.Column]
        public string 最後修改資料帳戶 {
            get { return _最後修改資料帳戶; }
            set { 
                _最後修改資料帳戶 = value;
                MarkColumnModified("最後修改資料帳戶");
            }
        }
        
        private System.DateTime? _最後修改資料時間;
        [AsyncPoco.Column]
        public System.DateTime? 最後修改資料時間 {
            get { return _最後修改資料時間; }
            set { 
                _最後修改資料時間 = value;
                MarkColumnModified("最後修改資料時間");
            }
        }
        
        public class Metadata {
        }
    }
}



namespace CMSWeb.DB.CMS {
    [AsyncPoco.TableName("研報")]
    [AsyncPoco.PrimaryKey("研報_ID")]
    [AsyncPoco.ExplicitColumns]
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(研報.Metadata))]
    public class 研報 : CMS.Record<研報> {
        private int _研報_ID;
        [AsyncPoco.Column]
        public int 研報_ID {
            get { return _研報_ID; }
            set { 
                _研報_ID = value;
                MarkColumnModified("研報_ID");
            }
        }
        
        /// <summary>
        /// 研報標題 and 提供單位 carry MaxLength("256"), while 研報摘要 and 實體檔案 carry no length attribute.
        /// </summary>
        private string _研報標題;
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("256")]
        public string 研報標題 {
            get { return _研報標題; }
            set { 
                _研報標題 = value;
                MarkColumnModified("研報標題");
            }
        }
        
        private string _研報摘要;
        [AsyncPoco.Column]
        public string 研報摘要 {
            get { return _研報摘要; }
            set { 
                _研報摘要 = value;
                MarkColumnModified("研報摘要");
            }
        }
        
        private string _提供單位;
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("256")]
        public string 提供單位 {
            get { return _提供單位; }
            set { 
                _提供單位 = value;
                MarkColumnModified("提供單位");
            }
        }
        
        private string _實體檔案;
        [AsyncPoco.Column]
        public string 實體檔案 {
            get { return _實體檔案; }
            set { 
                _實體檔案 = value;
                MarkColumnModified("實體檔案");
            }
        }
        
        /// <summary>
        /// 開始日期 and 結束日期 are set independently, and either may be null. The setters impose no
        /// relation between the two.
        /// </summary>
        private System.DateTime? _開始日期;
        [AsyncPoco.Column]
        public System.DateTime? 開始日期 {
            get { return _開始日期; }
            set { 
                _開始日期 = value;
                MarkColumnModified("開始日期");
            }
        }
        
        private System.DateTime? _結束日期;
        [AsyncPoco.Column]
        public System.DateTime? 結束日期 {
            get { return _結束日期; }
            set { 
                _結束日期 = value;
                MarkColumnModified("結束日期");
            }
        }
        
        /// <summary>
        /// These are two separate nullable counters, and an unset instance holds null for each.
        /// Because null plus 1 is null in C#, incrementing an unset counter leaves it null rather
        /// than making it 1; GetValueOrDefault() gives 0 instead.
        /// </summary>
        private int? _曝光點閱數;
        [AsyncPoco.Column]
        public int? 曝光點閱數 {
            get { return _曝光點閱數; }
            set { 
                _曝光點閱數 = value;
                MarkColumnModified("曝光點閱數");
            }
        }
        
        private int? _實際點閱數;
        [AsyncPoco.Column]
        public int? 實際點閱數 {
            get { return _實際點閱數; }
            set { 
                _實際點閱數 = value;
                MarkColumnModified("實際點閱數");
            }
        }
        
        private int? _有效碼;
        [AsyncPoco.Column]
        public int? 有效碼 {
            get { return _有效碼; }
            set { 
                _有效碼 = value;
                MarkColumnModified("有效碼");
            }
        }
        
        private string _最後修改資料帳戶;
        [AsyncPoco.Column]
        public string 最後修改資料帳戶 {
            get { return _最後修改資料帳戶; }
            set { 
                _最後修改資料帳戶 = value;
                MarkColumnModified("最後修改資料帳戶");
            }
        }
        
        private System.DateTime? _最後修改資料時間;
        [AsyncPoco.Column]
        public System.DateTime? 最後修改資料時間 {
            get { return _最後修改資料時間; }
            set { 
                _最後修改資料時間 = value;
                MarkColumnModified("最後修改資料時間");
            }
        }
        
        public class Metadata {
        }
    }
}



namespace CMSWeb.DB.CMS {
    [AsyncPoco.TableName("版位")]
    [AsyncPoco.PrimaryKey("版位_ID")]
    [AsyncPoco.ExplicitColumns]
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(版位.Metadata))]
    public class 版位 : CMS.Record<版位> {
        private int _版位_ID;
        [AsyncPoco.Column]
        public int 版位_ID {
            get { return _版位_ID; }
            set { 
                _版位_ID = value;
                MarkColumnModified("版位_ID");
            }
        }
        
        /// <summary>
        /// 版位代碼, 內容描述 and 版位尺寸 have no length attribute in this mapping. 版位尺寸 is kept as text and
        /// is not parsed here.
        /// </summary>
        private string _版位代碼;
        [AsyncPoco.Column]
        public string 版位代碼 {
            get { return _版位代碼; }
            set { 
                _版位代碼 = value;
                MarkColumnModified("版位代碼");
            }
        }
        
        private string _內容描述;
        [AsyncPoco.Column]
        public string 內容描述 {
            get { return _內容描述; }
            set { 
                _內容描述 = value;
                MarkColumnModified("內容描述");
            }
        }
        
        private string _版位尺寸;
        [AsyncPoco.Column]
        public string 版位尺寸 {
            get { return _版位尺寸; }
            set { 
                _版位尺寸 = value;
                MarkColumnModified("版位尺寸");
            }
        }
        
        /// <summary>
        /// 格式型態 and 輪撥方式 are plain nullable ints with no enum or range applied, so any int value is
        /// accepted and marked.
        /// </summary>
        private int? _格式型態;
        [AsyncPoco.Column]
        public int? 格式型態 {
            get { return _格式型態; }
            set { 
                _格式型態 = value;
                MarkColumnModified("格式型態");
            }
        }
        
        private int? _輪撥方式;
        [AsyncPoco.Column]
        public int? 輪撥方式 {
            get { return _輪撥方式; }
            set { 
                _輪撥方式 = value;
                MarkColumnModified("輪撥方式");
            }
        }
        
        /// <summary>
        /// Unlike 有效碼 in 研報_關鍵字組合 and 研報, this flag is a non-nullable int, so a new instance holds
        /// 0 rather than null.
        /// </summary>
        private int _版位有效碼;
        [AsyncPoco.Column]
        public int 版位有效碼 {
            get { return _版位有效碼; }
            set { 
                _版位有效碼 = value;
                MarkColumnModified("版位有效碼");
            }
        }
        
        private string _最後修改資料帳戶;
        [AsyncPoco.Column]
        public string 最後修改資料帳戶 {
            get { return _最後修改資料帳戶; }
            set { 
                _最後修改資料帳戶 = value;
                MarkColumnModified("最後修改資料帳戶");
            }
        }
        
        /// <summary>
        /// The timestamp is stored exactly as assigned. Nothing in this class fills it in with the
        /// current time, either on set or elsewhere.
        /// </summary>
        private System.DateTime? _最後修改資料時間;
        [AsyncPoco.Column]
        public System.DateTime? 最後修改資料時間 {
            get { return _最後修改資料時間; }
            set { 
                _最後修改資料時間 = value;
                MarkColumnModified("最後修改資料時間");
            }
        }
        
        public class Metadata {
        }
    }
}
