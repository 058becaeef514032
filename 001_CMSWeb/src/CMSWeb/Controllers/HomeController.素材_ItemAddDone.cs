/*
 * Creates one new 素材 record from posted form values and answers with a JSON status object. After a
 * session login check, a fresh item is given its OnLoaded defaults, then each request field that
 * is present and non-empty is converted to its property's type and copied onto it, and the item is
 * saved. When a filelookup1 upload is posted, the temporary file recorded in session under its id
 * is copied into Config.StorageRoot under a name built from the record's ID, and the item is saved
 * a second time. Any exception produces a 操作失敗 reply, and a failed file copy first deletes the
 * record it had just saved.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using CMSWeb._Code;
using System.Data.SqlClient;
using AsyncPoco;
using CMSWeb._Code.Models;
using System.ComponentModel.DataAnnotations;
using CMSWeb.DB.CMS;
namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {

        /// <summary>
        /// Reached through attribute routing at the path 素材_ItemAddDone; the action reads all its
        /// input from Request rather than from bound parameters.
        /// </summary>
        [Route("素材_ItemAddDone")]  
public virtual async Task<ActionResult> 素材_ItemAddDone()
        {
            ItemReturn<素材> ret = new  ItemReturn<素材>();
            #region 物件基本 判斷是否登入如果無登入 不給它存檔
                // Returns before any request value is read or anything is saved, so a caller whose
                // session is not logged in gets the retAjaxTimeout content instead of either JSON
                // reply below.
                if (!SessionObj.GetInstance().IsLogged()) return Content (retAjaxTimeout);
            #endregion

                // Every later step runs inside this block, so any exception (conversion, save,
                // file copy or the rethrow from the inner catch) ends in the 操作失敗 reply, and the
                // exception itself is discarded.
                try
                {
                    
                    // The item starts new on every call, so each request adds a record; no
                    // existing row is looked up or updated here.
                    素材 item = new 素材();
                #region OnLoaded
                // OnLoaded runs before any request value is applied, so whatever it sets acts only
                // as a default that a posted field can replace.
                item.OnLoaded();
                #endregion

                //讀取(共同) HttpRequestValue    查询字符串的值 取得對應欄位值設定進去 request
                            
                //取得
                                if (!string.IsNullOrEmpty(Request["素材代碼"]))
                                {
                                    // Each field block follows the same rule: a missing or empty
                                    // request value is skipped, leaving the item's current value,
                                    // so a field can only be set, never cleared, through this
                                    // action.
                                    string paramIn = Request["素材代碼"];
                                    // The target type is read by reflection from the declared 素材
                                    // property, so the same raw string is converted differently
                                    // per field, and the result is held as dynamic so it can be
                                    // assigned to that property whatever its type.
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材代碼").PropertyType);
                                    // Because paramInValue is dynamic, the != is bound at run time
                                    // against the converted value's actual type, and the property
                                    // is written only when the new value differs from the current
                                    // one.
                                    if (item.素材代碼 != paramInValue)
                                    {
                                        item.素材代碼 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["版位區塊"]))
                                {
                                    string paramIn = Request["版位區塊"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("版位區塊").PropertyType);
                                    if (item.版位區塊 != paramInValue)
                                    {
                                        item.版位區塊 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["素材標題"]))
                                {
                                    string paramIn = Request["素材標題"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材標題").PropertyType);
                                    if (item.素材標題 != paramInValue)
                                    {
                                        item.素材標題 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["素材摘要"]))
                                {
                                    string paramIn = Request["素材摘要"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材摘要").PropertyType);
                                    if (item.素材摘要 != paramInValue)
                                    {
                                        item.素材摘要 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["素材尺寸_寬"]))
                                {
                                    string paramIn = Request["素材尺寸_寬"];
                                    // Width and height are converted independently; posting only
                                    // one of them leaves the other at its OnLoaded value.
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材尺寸_寬").PropertyType);
                                    if (item.素材尺寸_寬 != paramInValue)
                                    {
                                        item.素材尺寸_寬 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["素材尺寸_高"]))
                                {
                                    string paramIn = Request["素材尺寸_高"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材尺寸_高").PropertyType);
                                    if (item.素材尺寸_高 != paramInValue)
                                    {
                                        item.素材尺寸_高 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["到達網址"]))
                                {
                                    string paramIn = Request["到達網址"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("到達網址").PropertyType);
                                    if (item.到達網址 != paramInValue)
                                    {
                                        item.到達網址 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["替代文字"]))
                                {
                                    string paramIn = Request["替代文字"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("替代文字").PropertyType);
                                    if (item.替代文字 != paramInValue)
                                    {
                                        item.替代文字 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["圖片path"]))
                                {
                                    string paramIn = Request["圖片path"];
                                    // A value set here can still be replaced further down by
                                    // filelookup1.filename when an upload is posted with it.
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("圖片path").PropertyType);
                                    if (item.圖片path != paramInValue)
                                    {
                                        item.圖片path = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["HTML5碼"]))
                                {
                                    string paramIn = Request["HTML5碼"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("HTML5碼").PropertyType);
                                    if (item.HTML5碼 != paramInValue)
                                    {
                                        item.HTML5碼 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["目標視窗"]))
                                {
                                    string paramIn = Request["目標視窗"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("目標視窗").PropertyType);
                                    if (item.目標視窗 != paramInValue)
                                    {
                                        item.目標視窗 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["放送開始時間"]))
                                {
                                    // Start and end times are each taken on their own terms;
                                    // neither block compares one with the other.
                                    string paramIn = Request["放送開始時間"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("放送開始時間").PropertyType);
                                    if (item.放送開始時間 != paramInValue)
                                    {
                                        item.放送開始時間 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["放送結束時間"]))
                                {
                                    string paramIn = Request["放送結束時間"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("放送結束時間").PropertyType);
                                    if (item.放送結束時間 != paramInValue)
                                    {
                                        item.放送結束時間 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["關鍵字組合"]))
                                {
                                    string paramIn = Request["關鍵字組合"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("關鍵字組合").PropertyType);
                                    if (item.關鍵字組合 != paramInValue)
                                    {
                                        item.關鍵字組合 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["曝光率權重"]))
                                {
                                    string paramIn = Request["曝光率權重"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("曝光率權重").PropertyType);
                                    if (item.曝光率權重 != paramInValue)
                                    {
                                        item.曝光率權重 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["素材有效碼"]))
                                {
                                    string paramIn = Request["素材有效碼"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材有效碼").PropertyType);
                                    if (item.素材有效碼 != paramInValue)
                                    {
                                        item.素材有效碼 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                                {
                                    // Like the other fields, the last-modified account and time
                                    // come from the request only when posted; otherwise the values
                                    // left after OnLoaded stay.
                                    string paramIn = Request["最後修改資料帳戶"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("最後修改資料帳戶").PropertyType);
                                    if (item.最後修改資料帳戶 != paramInValue)
                                    {
                                        item.最後修改資料帳戶 = paramInValue;
                                    }
                                }
                                //取得
                                if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
                                {
                                    string paramIn = Request["最後修改資料時間"];
                                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("最後修改資料時間").PropertyType);
                                    if (item.最後修改資料時間 != paramInValue)
                                    {
                                        item.最後修改資料時間 = paramInValue;
                                    }
                                }
                                //儲存資料
                                await item.SaveAsync();
            //file upload processing
                if (!string.IsNullOrEmpty(Request["filelookup1.id"]))
                {
                    #region "lookup有可能會替代其他欄位值"
                                    // Runs only when filelookup1.id is posted, and then overrides
                                    // 圖片path with the upload's file name, converted to that
                                    // property's type the same way as the fields above.
                                    if (!String.IsNullOrEmpty(Request["filelookup1.filename"]))
                                    {
                                        string paramIn = Request["filelookup1.filename"];
                                        dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("圖片path").PropertyType);
                                        if (item.圖片path != paramInValue)
                                        {
                                            item.圖片path = paramInValue;
                                        }
                                    }
                    #endregion
                    //file upload or whatever form it have to using a file token field
                    string paramId = Request["filelookup1.id"];//MUST have same HTML name with token field KEY
                    
                    // The whole session lookup and copy sit in this try, so a session entry that
                    // is missing or not an AttachmentUploadDoneInternal (the as cast yields null
                    // and its member access throws) is handled like a failed copy.
                    try
                    {
                        //copy file into its destination
                        AttachmentUploadDoneInternal uploadDoneInternal = (Session[paramId] as AttachmentUploadDoneInternal);

                        //to real file path
                        string finalFilePath = Path.Combine(Config.StorageRoot,
                            "素材" + item.素材_ID + Path.GetExtension(uploadDoneInternal.internal_tempFilePath));
                        // The destination name is 素材 plus the record's ID plus the temporary
                        // file's extension; for example ID 42 with a temp path ending in .png
                        // gives 素材42.png under Config.StorageRoot, and the true flag overwrites
                        // any file already there.
                        System.IO.File.Copy(uploadDoneInternal.internal_tempFilePath, finalFilePath, true);
                    }
                    catch (Exception)
                    {
                        // The add is undone, so the failure reply leaves no record without its file.
                        await item.DeleteAsync();
                        // DeleteAsync runs before this throw; the new exception reaches the outer
                        // catch, which sends the 操作失敗 reply, and if DeleteAsync itself throws,
                        // that exception reaches the outer catch instead and this throw is never
                        // reached.
                        throw new InvalidOperationException("saving file had error");
                    }
                }

                //做後續 SaveAsync 它會幫你存起來filelookup1
                await item.SaveAsync();

                //send ajax response
                AjaxDone ajaxDone = new AjaxDone()
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "素材",
                    navTabId = "素材"
                };
                // The same object is serialized directly below as the response body.
                ViewBag.AjaxDone = ajaxDone;
                
                // The reply is plain JSON content: message and statusCode report success, and
                // callbackType, rel and navTabId are passed through for the client to act on.
                return Content(fastJSON.JSON.ToJSON(ajaxDone),"application/json");

            }
            catch (Exception)
            {
                // Only message and statusCode are filled on failure; the 500 lives in the JSON
                // body, while the HTTP response is returned as ordinary content with no error
                // status set.
                AjaxDone ajaxDone = new AjaxDone()
                {
                    message = "操作失敗",
                    statusCode = "500"
                };
                // The client receives the same response shape on success and failure and must tell
                // them apart by statusCode.
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }
    }
}
