/*
 * Handles the add-form post for a 研報 record: it rejects callers without a logged-in session,
 * builds a new 研報, copies each non-empty request field into it after converting the text to that
 * property's declared type, then saves it asynchronously. It always answers with an AjaxDone JSON
 * payload, "200" on success and "500" if any step throws, including conversion, casting or the
 * save.
 */
using System;
using System.Web;
using System.Web.Mvc;

using System.Threading.Tasks;
using CMSWeb.DB.CMS;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using fastJSON;
using System.Text;//因轉碼問題，自動增加2013-04-07

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("研報_ItemAddDone")]
        public async virtual Task<ActionResult> 研報_ItemAddDone()
        {
            ItemReturn<研報> ret = new ItemReturn<研報>();
            // The session check runs before anything is built or read, so an expired session gets
            // the timeout content and nothing is saved.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);
            try
            {
                研報 item = new 研報();
                // OnLoaded runs on the fresh entity before request values are applied. Any value
                // it sets survives only for fields the request omits or sends empty, because
                // submitted fields overwrite it.
                item.OnLoaded();                    
                // Missing and empty fields are skipped, so an empty string can never clear a
                // property. The same guard, convert, compare and assign pattern repeats for every
                // field below.
                if (!string.IsNullOrEmpty(Request["研報標題"]))
                {
                    string paramIn = Request["研報標題"];
                    // The property is found by its name as a string. If the property were renamed,
                    // GetProperty would return null and reading PropertyType would throw, which
                    // the catch turns into the failure payload.
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("研報標題").PropertyType);
                    // The dynamic comparison lets one pattern handle string, DateTime? and int?
                    // properties. Assignment happens only when the converted value differs from
                    // the current one.
                    if ((item.研報標題) != (dynamic)paramInValue)
                        item.研報標題 = (string)paramInValue;
                }                    
                if (!string.IsNullOrEmpty(Request["研報摘要"]))
                {
                    string paramIn = Request["研報摘要"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("研報摘要").PropertyType);
                    if ((item.研報摘要) != (dynamic)paramInValue)
                        item.研報摘要 = (string)paramInValue;
                }                    
                if (!string.IsNullOrEmpty(Request["提供單位"]))
                {
                    string paramIn = Request["提供單位"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("提供單位").PropertyType);
                    if ((item.提供單位) != (dynamic)paramInValue)
                        item.提供單位 = (string)paramInValue;
                }                    
                if (!string.IsNullOrEmpty(Request["實體檔案"]))
                {
                    string paramIn = Request["實體檔案"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("實體檔案").PropertyType);
                    if ((item.實體檔案) != (dynamic)paramInValue)
                        item.實體檔案 = (string)paramInValue;
                }                    
                if (!string.IsNullOrEmpty(Request["開始日期"]))
                {
                    string paramIn = Request["開始日期"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("開始日期").PropertyType);
                    // Unboxing to DateTime? succeeds only if the converter returned a boxed
                    // DateTime or null. Any other result throws an InvalidCastException and the
                    // request fails with "500".
                    if ((item.開始日期) != (dynamic)paramInValue)
                        item.開始日期 = (DateTime?)paramInValue;
                }                    
                if (!string.IsNullOrEmpty(Request["結束日期"]))
                {
                    string paramIn = Request["結束日期"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("結束日期").PropertyType);
                    if ((item.結束日期) != (dynamic)paramInValue)
                        item.結束日期 = (DateTime?)paramInValue;
                }                    
                if (!string.IsNullOrEmpty(Request["曝光點閱數"]))
                {
                    string paramIn = Request["曝光點閱數"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("曝光點閱數").PropertyType);
                    // The int? fields follow the same unboxing rule: the converter must return a
                    // boxed int or null, or the cast throws.
                    if ((item.曝光點閱數) != (dynamic)paramInValue)
                        item.曝光點閱數 = (int?)paramInValue;
                }                    
                if (!string.IsNullOrEmpty(Request["實際點閱數"]))
                {
                    string paramIn = Request["實際點閱數"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("實際點閱數").PropertyType);
                    if ((item.實際點閱數) != (dynamic)paramInValue)
                        item.實際點閱數 = (int?)paramInValue;
                }                    
                if (!string.IsNullOrEmpty(Request["有效碼"]))
                {
                    string paramIn = Request["有效碼"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("有效碼").PropertyType);
                    if ((item.有效碼) != (dynamic)paramInValue)
                        item.有效碼 = (int?)paramInValue;
                }                    
                if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    string paramIn = Request["最後修改資料帳戶"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("最後修改資料帳戶").PropertyType);
                    if ((item.最後修改資料帳戶) != (dynamic)paramInValue)
                        item.最後修改資料帳戶 = (string)paramInValue;
                }                    
                // The last-modified account and time are taken from the request like any other
                // field. Nothing in this method fills them in.
                if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    string paramIn = Request["最後修改資料時間"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.研報).GetProperty("最後修改資料時間").PropertyType);
                    if ((item.最後修改資料時間) != (dynamic)paramInValue)
                        item.最後修改資料時間 = (DateTime?)paramInValue;
                }                                
                // Awaiting the save inside the try means database errors also reach the catch and
                // produce the failure payload.
                await item.SaveAsync();
                // statusCode is a string inside the JSON body. The close-current callback and the
                // 研報 rel and navTabId values are fixed for every successful add.
                var ajaxDone = new AjaxDone
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "研報",
                    navTabId = "研報",
                };
                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // The exception is discarded, so the client gets only a generic message. The
                // ContentResult sets no HTTP status, so the "500" exists only inside the JSON
                // body.
                var ajaxDone = new AjaxDone
                {
                    message = "操作失敗",
                    statusCode = "500",
                };                
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }            
        }
    }
}
