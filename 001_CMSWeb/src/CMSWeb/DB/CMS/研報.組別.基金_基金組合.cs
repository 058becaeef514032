/*
 * Maps three database tables to record classes whose column setters store the value and then call
 * MarkColumnModified, so only changed columns are flagged. 組別 keeps comma-separated id lists in
 * its 基金_ID and 關鍵字_ID columns and mirrors them onto link rows in 基金_基金組合 and 基金_關鍵字組合. Expand
 * loads those link rows by 組別_ID. Write_DependentTable inserts and deletes link rows to match the
 * strings, then Read_DependentTable rebuilds the strings from the rows before the record is saved.
 * 基金_基金組合 copies its FUNDCODE to or from the matching 基金 row in the same Expand, write and read
 * pattern. Each nested Metadata class holds attributes for the record's columns and is linked to
 * it through MetadataType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Bamboo.BSTL.Extension;
using AsyncPoco;
using AsyncPoco.Attributes.Special;
using MaxLengthAttribute = System.ComponentModel.DataAnnotations.MaxLengthAttribute;

namespace CMSWeb.DB.CMS
{
     /// <summary>
     /// ExplicitColumns makes AsyncPoco map only properties marked [Column], so a new property
     /// needs that attribute to be read or written.
     /// </summary>
     [TableName("研報")]
     [PrimaryKey("研報_ID")]
     [ExplicitColumns()]
     [MetadataType(typeof(研報.Metadata))]
     public class 研報 : CMS.Record<研報>
     {
          /// <summary>
          /// These constants repeat the TableName and PrimaryKey attribute values; when renaming,
          /// change both together.
          /// </summary>
          public const string TableName = "研報", PrimaryKey = "研報_ID";
          private int _研報_ID;
          [Column] 
          public int 研報_ID
          {
               get { return _研報_ID; }
               // Every setter in these classes follows this shape, and the string passed to
               // MarkColumnModified must match the column name exactly, or the change is tracked
               // under the wrong name.
               set  {
                    _研報_ID = value;
                    MarkColumnModified("研報_ID");
               }
          }

          private string _研報標題;
          [Column] [MaxLength(256)]
          public string 研報標題
          {
               get { return _研報標題; }
               set  {
                    _研報標題 = value;
                    MarkColumnModified("研報標題");
               }
          }

          private string _研報摘要;
          [Column] 
          public string 研報摘要
          {
               get { return _研報摘要; }
               set  {
                    _研報摘要 = value;
                    MarkColumnModified("研報摘要");
               }
          }

          private string _提供單位;
          [Column] [MaxLength(256)]
          public string 提供單位
          {
               get { return _提供單位; }
               set  {
                    _提供單位 = value;
                    MarkColumnModified("提供單位");
               }
          }

          private string _實體檔案;
          [Column] 
          public string 實體檔案
          {
               get { return _實體檔案; }
               set  {
                    _實體檔案 = value;
                    MarkColumnModified("實體檔案");
               }
          }

          private DateTime? _開始日期;
          [Column] 
          public DateTime? 開始日期
          {
               get { return _開始日期; }
               set  {
                    _開始日期 = value;
                    MarkColumnModified("開始日期");
               }
          }

          private DateTime? _結束日期;
          [Column] 
          public DateTime? 結束日期
          {
               get { return _結束日期; }
               set  {
                    _結束日期 = value;
                    MarkColumnModified("結束日期");
               }
          }

          private int? _曝光點閱數;
          [Column] 
          public int? 曝光點閱數
          {
               get { return _曝光點閱數; }
               set  {
                    _曝光點閱數 = value;
                    MarkColumnModified("曝光點閱數");
               }
          }

          private int? _實際點閱數;
          [Column] 
          public int? 實際點閱數
          {
               get { return _實際點閱數; }
               set  {
                    _實際點閱數 = value;
                    MarkColumnModified("實際點閱數");
               }
          }

          private int? _有效碼;
          [Column] 
          public int? 有效碼
          {
               get { return _有效碼; }
               set  {
                    _有效碼 = value;
                    MarkColumnModified("有效碼");
               }
          }

          private string _最後修改資料帳戶;
          [Column] 
          public string 最後修改資料帳戶
          {
               get { return _最後修改資料帳戶; }
               set  {
                    _最後修改資料帳戶 = value;
                    MarkColumnModified("最後修改資料帳戶");
               }
          }

          private DateTime? _最後修改資料時間;
          [Column] 
          public DateTime? 最後修改資料時間
          {
               get { return _最後修改資料時間; }
               set  {
                    _最後修改資料時間 = value;
                    MarkColumnModified("最後修改資料時間");
               }
          }

          public 研報() : base() { }

          /// <summary>
          /// The properties here carry attributes only and are paired with the record's properties
          /// through MetadataType.
          /// </summary>
          [Orderable()]
          public class Metadata
          {
               [QuickSearchableGroup("top", 0, 1)]
               public int 研報_ID { get; }
          }

     }
     [TableName("組別")]
     [PrimaryKey("組別_ID")]
     [ExplicitColumns()]
     [MetadataType(typeof(組別.Metadata))]
     public class 組別 : CMS.Record<組別>
     {
          public const string TableName = "組別", PrimaryKey = "組別_ID";
          /// <summary>
          /// Column-name constants for 組別, matching the [Column] properties declared below.
          /// </summary>
          public static class Columns { public const string 組別_ID = "組別_ID", 組別類別_ID = "組別類別_ID", 組別名稱 = "組別名稱", 組別內容描述 = "組別內容描述",
               關鍵字_ID = "關鍵字_ID", 基金_ID = "基金_ID", 組別有效碼 = "組別有效碼", 最後修改資料帳戶 = "最後修改資料帳戶", 最後修改資料時間 = "最後修改資料時間"; }
          public async Task Expand()
          {
               __基金_基金組合List = await CMS.GetInstance().FetchAsync<基金_基金組合>(
                    string.Format("SELECT * FROM [{0}] WHERE [{1}]=@0" , "基金_基金組合", "組別_ID"), 組別_ID);
               __基金_關鍵字組合List = await CMS.GetInstance().FetchAsync<基金_關鍵字組合>(
                    string.Format("SELECT * FROM [{0}] WHERE [{1}]=@0" , "基金_關鍵字組合", "組別_ID"), 組別_ID);
          }

          /// <summary>
          /// Makes the link rows match the id strings. For example, if 基金_ID is "3,8" and the rows
          /// hold 3 and 5, a row for 8 is inserted, the row for 5 is deleted and 3 is kept. After
          /// that, the strings are rebuilt from the rows and the record is saved.
          /// </summary>
          public async Task Write_DependentTable()
          {
               // Loads the current rows so the comparison below is made against the database, not
               // against lists from an earlier call.
               await Expand();
               var 關鍵字_IDList = this.關鍵字_ID; // the 基金 sync below re-reads 關鍵字_ID from the link rows

               // This is a string comparison against the row ids joined with commas in fetch
               // order. So "3,5" against rows fetched as 5 then 3 still enters the block. No rows
               // change in that case, but 基金_ID is rewritten to the fetched order.
               if(this.基金_ID != __基金_基金組合List.Select(r => r.基金_ID).JoinAsString(","))
               {
                    // Appending "," before splitting with RemoveEmptyEntries lets a null 基金_ID
                    // become "," and yield no ids. That deletes every existing link row. Stray
                    // commas such as "3,,5" are ignored.
                    var 基金_IDs = (this.基金_ID + ",").Split(new[] {','},　StringSplitOptions.RemoveEmptyEntries).Distinct();
                    // Rows whose fund id is still in this copy at the end of the loop are the ones
                    // no longer listed, and they are deleted below.
                    var clone = new List<基金_基金組合>(__基金_基金組合List);
                    foreach(var id in 基金_IDs)
                    {
                         // Tokens that fail IsInt32 neither add nor keep a row. A row whose id
                         // appears only as such a token is therefore deleted.
                         if(!id.IsInt32())
                              continue;
                         // The ids are distinct, so a duplicate in the list, e.g. "5,5", adds or
                         // keeps only one row.
                         if(clone.All(r => r.基金_ID != int.Parse(id)))
                         {
                              // The new row gets only its two ids; its FUNDCODE column is not
                              // filled here.
                              var newRow = new 基金_基金組合();
                              newRow.基金_ID = int.Parse(id);
                              newRow.組別_ID = this.組別_ID;
                              await newRow.SaveAsync();
                         }
                         else
                         {
                              // A matched id is taken out of the copy, so its existing row
                              // survives the deletion step.
                              clone.RemoveAll(r => r.基金_ID == int.Parse(id));
                         }
                    }

                    if(clone.Any())
                    {
                         foreach(var item in clone)
                              await item.DeleteAsync();
                    }
                    // Read_DependentTable expands again and rewrites both 基金_ID and 關鍵字_ID from
                    // the rows, which is why the keyword list was captured first. SaveAsync then
                    // persists whichever of the two columns changed.
                    await this.Read_DependentTable();
                    await this.SaveAsync();
               }
               // Uses the captured list, because Read_DependentTable above may already have
               // overwritten this.關鍵字_ID from the keyword link rows.
               if(關鍵字_IDList != __基金_關鍵字組合List.Select(r => r.關鍵字_ID).JoinAsString(","))
               {
                    // Same split rules as the fund list: a null or empty list removes every
                    // keyword link row.
                    var 關鍵字_IDs = (關鍵字_IDList + ",").Split(new[] {','},　StringSplitOptions.RemoveEmptyEntries).Distinct();
                    var clone = new List<基金_關鍵字組合>(__基金_關鍵字組合List);
                    foreach(var id in 關鍵字_IDs)
                    {
                         if(!id.IsInt32())
                              continue;
                         // A keyword id with no existing row gets a new link row tied to this 組別.
                         if(clone.All(r => r.關鍵字_ID != int.Parse(id)))
                         {
                              var newRow = new 基金_關鍵字組合();
                              newRow.關鍵字_ID = int.Parse(id);
                              newRow.組別_ID = this.組別_ID;
                              await newRow.SaveAsync();
                         }
                         else
                         {
                              // A matched keyword id is taken out of the copy so its row is kept.
                              clone.RemoveAll(r => r.關鍵字_ID == int.Parse(id));
                         }
                    }

                    // The keyword rows left here are not in the list any more and are deleted.
                    if(clone.Any())
                    {
                         foreach(var item in clone)
                              await item.DeleteAsync();
                    }
                    // Rebuilds both strings from the rows again and saves the record a second
                    // time.
                    await this.Read_DependentTable();
                    await this.SaveAsync();
               }
          }
          /// <summary>
          /// Rebuilds the two id strings from the link rows; rows with fund ids 7 and 9 give 基金_ID
          /// "7,9". Each setter runs only when the value differs, so a column that already matches
          /// is not marked modified.
          /// </summary>
          public async Task Read_DependentTable()
          {
               await Expand();
               {
                    var list = __基金_基金組合List.Select(r => r.基金_ID).JoinAsString(",");
                    if(this.基金_ID != list)
                         this.基金_ID = list;
               }
               {
                    var list = __基金_關鍵字組合List.Select(r => r.關鍵字_ID).JoinAsString(",");
                    if(this.關鍵字_ID != list)
                         this.關鍵字_ID = list;
               }
          }
          /// <summary>
          /// Both lists are null until Expand has run, so code that reads them directly must call
          /// Expand first.
          /// </summary>
          public List<基金_基金組合> __基金_基金組合List;
          public List<基金_關鍵字組合> __基金_關鍵字組合List;
          private int _組別_ID;
          [Column] 
          public int 組別_ID
          {
               get { return _組別_ID; }
               set  {
                    _組別_ID = value;
                    MarkColumnModified("組別_ID");
               }
          }

          private int? _組別類別_ID;
          [Column] 
          public int? 組別類別_ID
          {
               get { return _組別類別_ID; }
               set  {
                    _組別類別_ID = value;
                    MarkColumnModified("組別類別_ID");
               }
          }

          private string _組別名稱;
          [Column] 
          public string 組別名稱
          {
               get { return _組別名稱; }
               set  {
                    _組別名稱 = value;
                    MarkColumnModified("組別名稱");
               }
          }

          private string _組別內容描述;
          [Column] 
          public string 組別內容描述
          {
               get { return _組別內容描述; }
               set  {
                    _組別內容描述 = value;
                    MarkColumnModified("組別內容描述");
               }
          }

          /// <summary>
          /// This column holds keyword ids as a comma-separated string kept in step with the
          /// 基金_關鍵字組合 rows.
          /// </summary>
          private string _關鍵字_ID;
          [Column] 
          public string 關鍵字_ID
          {
               get { return _關鍵字_ID; }
               set  {
                    _關鍵字_ID = value;
                    MarkColumnModified("關鍵字_ID");
               }
          }

          /// <summary>
          /// This column holds fund ids as a comma-separated string kept in step with the 基金_基金組合
          /// rows.
          /// </summary>
          private string _基金_ID;
          [Column] 
          public string 基金_ID
          {
               get { return _基金_ID; }
               set  {
                    _基金_ID = value;
                    MarkColumnModified("基金_ID");
               }
          }

          private bool? _組別有效碼;
          [Column] 
          public bool? 組別有效碼
          {
               get { return _組別有效碼; }
               set  {
                    _組別有效碼 = value;
                    MarkColumnModified("組別有效碼");
               }
          }

          private string _最後修改資料帳戶;
          [Column] 
          public string 最後修改資料帳戶
          {
               get { return _最後修改資料帳戶; }
               set  {
                    _最後修改資料帳戶 = value;
                    MarkColumnModified("最後修改資料帳戶");
               }
          }

          private DateTime? _最後修改資料時間;
          [Column] 
          public DateTime? 最後修改資料時間
          {
               get { return _最後修改資料時間; }
               set  {
                    _最後修改資料時間 = value;
                    MarkColumnModified("最後修改資料時間");
               }
          }

          public 組別() : base() { }

          [Orderable()]
          public class Metadata
          {
               [ReferenceByPassive(null, "組別_ID", "組別_ID", null)]
               public int 組別_ID { get; }
               public int? 組別類別_ID { get; }
               [QuickSearchableGroup("top", 0, 0)]
               public string 組別名稱 { get; }
               public string 組別內容描述 { get; }
               [ReferenceTo("關鍵字", "關鍵字_ID", "bringback1", 2)]
               [ReferenceToPassive("bringback1", "關鍵字_ID", "關鍵字_ID", "", false, true, false, true, false)]
               [ReferenceToPassive("bringback1", "關鍵字詞", "關鍵字詞", "", false, true, true, false, true)]
               public string 關鍵字_ID { get; }
               /// <summary>
               /// Combo options 0 and 1 are listed for 組別有效碼, while the record property itself is a
               /// nullable bool.
               /// </summary>
               [Combo()]
               [ComboOption(0 , "無效")]
               [ComboOption(1 , "有效")]
               public string 組別有效碼 { get; }
               [SearchableGroup("top2", 0, 0)]
               [Readonly()]
               public string 最後修改資料帳戶 { get; }
               [SearchableGroup("top2", 0, 0)]
               [Readonly()]
               public DateTime 最後修改資料時間 { get; }
          }

     }
     /// <summary>
     /// One link row per fund in a 組別. Its FUNDCODE column mirrors the FundCode of the fund it
     /// points to.
     /// </summary>
     [TableName("基金_基金組合")]
     [PrimaryKey("基金_基金組合_ID")]
     [ExplicitColumns()]
     [MetadataType(typeof(基金_基金組合.Metadata))]
     public class 基金_基金組合 : CMS.Record<基金_基金組合>
     {
          /// <summary>
          /// Loads the fund whose 基金_ID matches. FirstOrDefault gives null when no row matches,
          /// which includes a null 基金_ID, because "= NULL" matches no rows in SQL.
          /// </summary>
          public async Task Expand()
          {
               __基金 = (await CMS.GetInstance().FetchAsync<基金>(
                    string.Format("SELECT * FROM [{0}] WHERE [{1}]=@0" , "基金", "基金_ID"), 基金_ID)).FirstOrDefault();
          }

          /// <summary>
          /// Copies this row's FUNDCODE onto the linked fund and saves the fund; the fund is saved
          /// even when its code was already equal.
          /// </summary>
          public async Task Write_DependentTable()
          {
               await Expand();

               // With no matching fund there is no code to copy onto.
               if(__基金 == null)
                    return;
               // Comparing first means an unchanged FundCode is not marked modified on the fund.
               if(__基金.FundCode != this.FUNDCODE)
                    __基金.FundCode = this.FUNDCODE;
               await __基金.SaveAsync();
          }
          public async Task Read_DependentTable()
          {
               await Expand();
               // The null-conditional operator clears FUNDCODE to null when no fund matches.
               this.FUNDCODE = __基金?.FundCode;
          }
          /// <summary>
          /// Null until Expand runs, and it stays null after Expand when no fund has this row's
          /// 基金_ID.
          /// </summary>
          public 基金 __基金;
          private int _基金_基金組合_ID;
          [Column] 
          public int 基金_基金組合_ID
          {
               get { return _基金_基金組合_ID; }
               set  {
                    _基金_基金組合_ID = value;
                    MarkColumnModified("基金_基金組合_ID");
               }
          }

          private int? _組別_ID;
          [Column] 
          public int? 組別_ID
          {
               get { return _組別_ID; }
               set  {
                    _組別_ID = value;
                    MarkColumnModified("組別_ID");
               }
          }

          private int? _基金_ID;
          [Column] 
          public int? 基金_ID
          {
               get { return _基金_ID; }
               set  {
                    _基金_ID = value;
                    MarkColumnModified("基金_ID");
               }
          }

          private string _FUNDCODE;
          [Column] [MaxLength(50)]
          public string FUNDCODE
          {
               get { return _FUNDCODE; }
               set  {
                    _FUNDCODE = value;
                    MarkColumnModified("FUNDCODE");
               }
          }

          private string _最後修改資料帳戶;
          [Column] 
          public string 最後修改資料帳戶
          {
               get { return _最後修改資料帳戶; }
               set  {
                    _最後修改資料帳戶 = value;
                    MarkColumnModified("最後修改資料帳戶");
               }
          }

          private DateTime? _最後修改資料時間;
          [Column] 
          public DateTime? 最後修改資料時間
          {
               get { return _最後修改資料時間; }
               set  {
                    _最後修改資料時間 = value;
                    MarkColumnModified("最後修改資料時間");
               }
          }

          public 基金_基金組合() : base() { }

          [Orderable()]
          public class Metadata
          {
               public int 基金_基金組合_ID { get; }
               [ReferenceTo("組別", "組別_ID", "bringback1", 1)]
               [ReferenceToPassive("bringback1", "組別_ID", "組別_ID", null, true, false, true, true, true)]
               public int? 組別_ID { get; }
               /// <summary>
               /// These attributes tie FUNDCODE to the FundCode column of 基金, the same pairing that
               /// Write_DependentTable and Read_DependentTable keep in step.
               /// </summary>
               [QuickSearchableGroup("top", 0, 1)]
               [ReferenceTo("基金", "FundCode", "bringback2", 1)]
               [ReferenceToPassive("bringback2", "FundCode", "FUNDCODE", null, true, false, true, true, true)]
               public string FUNDCODE { get; }
               [SearchableGroup("top2", 0, 0)]
               [Readonly()]
               public string 最後修改資料帳戶 { get; }
               [SearchableGroup("top2", 0, 0)]
               [Readonly()]
               public DateTime 最後修改資料時間 { get; }
          }

     }
}
