/*
 * Maps the three tables 關鍵字, 關鍵字群組 and 議題 onto AsyncPoco record classes. Each property wraps a
 * backing field, and each setter stores the value and then passes the column name to
 * MarkColumnModified. 關鍵字 rows refer to a group through the nullable 關鍵字群組_ID, whose int type
 * matches the 關鍵字群組 key, but nothing here loads or checks that link. All three tables carry the
 * audit pair 最後修改資料帳戶 and 最後修改資料時間, which callers must fill in, because no setter stamps them.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CMSWeb.DB.CMS
{
    /// <summary>
    /// 關鍵詞
    /// </summary>
    [AsyncPoco.TableName("關鍵字")]
    [AsyncPoco.PrimaryKey("關鍵字_ID")]
    [AsyncPoco.ExplicitColumns]
    [MetadataType(typeof(Metadata))]
    public class 關鍵字 : CMS.Record<關鍵字>
    {
        /// <summary>
        /// PrimaryKey here omits autoIncrement, and AsyncPoco's default for it is true, so the
        /// database supplies 關鍵字_ID on insert. This differs from the 基金 record, where the caller
        /// sets the key.
        /// </summary>
        int _關鍵字_ID;
        /// <summary>
        /// Nullable, so a row can have no group (null) rather than a group ID of 0.
        /// </summary>
        Nullable<int> _關鍵字群組_ID;
        string _關鍵字詞;
        string _內容描述;
        /// <summary>
        /// 有效碼 is Nullable&lt;bool&gt; here but Nullable&lt;int&gt; in 議題, so one value cannot be
        /// assigned to both without conversion.
        /// </summary>
        Nullable<bool> _有效碼;
        string _最後修改資料帳戶;
        Nullable<DateTime> _最後修改資料時間;

        [AsyncPoco.Column]
        public int 關鍵字_ID
        {
            set { this._關鍵字_ID = value; MarkColumnModified("關鍵字_ID"); }
            get { return this._關鍵字_ID; }
        }
        [AsyncPoco.Column]
        public Nullable<int> 關鍵字群組_ID
        {
            set { this._關鍵字群組_ID = value; MarkColumnModified("關鍵字群組_ID"); }
            get { return this._關鍵字群組_ID; }
        }
        [AsyncPoco.Column]
        public string 關鍵字詞
        {
            set { this._關鍵字詞 = value; MarkColumnModified("關鍵字詞"); }
            get { return this._關鍵字詞; }
        }
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("256")]
        public string 內容描述
        {
            set { this._內容描述 = value; MarkColumnModified("內容描述"); }
            get { return this._內容描述; }
        }
        [AsyncPoco.Column]
        public Nullable<bool> 有效碼
        {
            set { this._有效碼 = value; MarkColumnModified("有效碼"); }
            get { return this._有效碼; }
        }
        [AsyncPoco.Column]
        public string 最後修改資料帳戶
        {
            set { this._最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); }
            get { return this._最後修改資料帳戶; }
        }
        [AsyncPoco.Column]
        public Nullable<DateTime> 最後修改資料時間
        {
            // The time is Nullable<DateTime>, so an unset record holds null rather than
            // DateTime.MinValue.
            set { this._最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); }
            get { return this._最後修改資料時間; }
        }

        public class Metadata
        {
        }

    }
    /// <summary>
    /// 關鍵字群組
    /// </summary>
    [AsyncPoco.TableName("關鍵字群組")]
    [AsyncPoco.PrimaryKey("關鍵字群組_ID")]
    [AsyncPoco.ExplicitColumns]
    [MetadataType(typeof(Metadata))]
    public class 關鍵字群組 : CMS.Record<關鍵字群組>
    {
        /// <summary>
        /// Group rows hold only a key, 名稱 and the audit pair. The key uses the default
        /// autoIncrement, as in 關鍵字.
        /// </summary>
        int _關鍵字群組_ID;
        string _名稱;
        string _最後修改資料帳戶;
        Nullable<DateTime> _最後修改資料時間;

        [AsyncPoco.Column]
        public int 關鍵字群組_ID
        {
            set { this._關鍵字群組_ID = value; MarkColumnModified("關鍵字群組_ID"); }
            get { return this._關鍵字群組_ID; }
        }
        [AsyncPoco.Column]
        public string 名稱
        {
            set { this._名稱 = value; MarkColumnModified("名稱"); }
            get { return this._名稱; }
        }
        [AsyncPoco.Column]
        public string 最後修改資料帳戶
        {
            set { this._最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); }
            get { return this._最後修改資料帳戶; }
        }
        [AsyncPoco.Column]
        public Nullable<DateTime> 最後修改資料時間
        {
            set { this._最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); }
            get { return this._最後修改資料時間; }
        }

        public class Metadata
        {
        }

    }
    /// <summary>
    /// 議題
    /// </summary>
    [AsyncPoco.TableName("議題")]
    [AsyncPoco.PrimaryKey("議題_ID")]
    [AsyncPoco.ExplicitColumns]
    [MetadataType(typeof(Metadata))]
    public class 議題 : CMS.Record<議題>
    {
        int _議題_ID;
        string _大標;
        string _小標;
        string _摘要;
        string _圖檔;
        string _內文;
        /// <summary>
        /// 開始日期 and 結束日期 are set independently and may each be null. No ordering between them is
        /// checked here.
        /// </summary>
        Nullable<DateTime> _開始日期;
        Nullable<DateTime> _結束日期;
        /// <summary>
        /// A nullable int, so null and 0 are different values for this column.
        /// </summary>
        Nullable<int> _曝光率權重;
        Nullable<int> _有效碼;
        string _最後修改資料帳戶;
        Nullable<DateTime> _最後修改資料時間;

        [AsyncPoco.Column]
        public int 議題_ID
        {
            set { this._議題_ID = value; MarkColumnModified("議題_ID"); }
            get { return this._議題_ID; }
        }
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("256")]
        public string 大標
        {
            set { this._大標 = value; MarkColumnModified("大標"); }
            get { return this._大標; }
        }
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("256")]
        public string 小標
        {
            set { this._小標 = value; MarkColumnModified("小標"); }
            get { return this._小標; }
        }
        [AsyncPoco.Column]
        public string 摘要
        {
            set { this._摘要 = value; MarkColumnModified("摘要"); }
            get { return this._摘要; }
        }
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("256")]
        public string 圖檔
        {
            set { this._圖檔 = value; MarkColumnModified("圖檔"); }
            get { return this._圖檔; }
        }
        [AsyncPoco.Column]
        public string 內文
        {
            set { this._內文 = value; MarkColumnModified("內文"); }
            get { return this._內文; }
        }
        [AsyncPoco.Column]
        public Nullable<DateTime> 開始日期
        {
            set { this._開始日期 = value; MarkColumnModified("開始日期"); }
            get { return this._開始日期; }
        }
        [AsyncPoco.Column]
        public Nullable<DateTime> 結束日期
        {
            set { this._結束日期 = value; MarkColumnModified("結束日期"); }
            get { return this._結束日期; }
        }
        [AsyncPoco.Column]
        public Nullable<int> 曝光率權重
        {
            set { this._曝光率權重 = value; MarkColumnModified("曝光率權重"); }
            get { return this._曝光率權重; }
        }
        [AsyncPoco.Column]
        public Nullable<int> 有效碼
        {
            set { this._有效碼 = value; MarkColumnModified("有效碼"); }
            get { return this._有效碼; }
        }
        /// <summary>
        /// In 議題 the account column is tagged MaxLength 50, while the same-named column in 關鍵字 and
        /// 關鍵字群組 has no tag.
        /// </summary>
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string 最後修改資料帳戶
        {
            set { this._最後修改資料帳戶 = value; MarkColumnModified("最後修改資料帳戶"); }
            get { return this._最後修改資料帳戶; }
        }
        [AsyncPoco.Column]
        public Nullable<DateTime> 最後修改資料時間
        {
            set { this._最後修改資料時間 = value; MarkColumnModified("最後修改資料時間"); }
            get { return this._最後修改資料時間; }
        }

        /// <summary>
        /// Empty buddy class for MetadataType, as in the other two classes, so it adds no
        /// annotations.
        /// </summary>
        public class Metadata
        {
        }

    }
}
