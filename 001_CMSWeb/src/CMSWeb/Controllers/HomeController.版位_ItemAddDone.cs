/*
 * Saves a new 版位 record from form fields in an Ajax request and answers with a JSON status object.
 * A fresh entity is created and initialised with OnLoaded. Each request value that is present and
 * non-empty is converted to the matching property's type and copied onto it. The entity is then
 * saved asynchronously. Success returns status "200" with a closeCurrent callback for the 版位 tab,
 * any exception returns status "500", and a session that is not logged in gets retAjaxTimeout
 * instead.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using AsyncPoco;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("版位_ItemAddDone")]
        public virtual async Task<ActionResult> 版位_ItemAddDone()
        {

            ItemReturn<DB.CMS.版位> ret = new ItemReturn<DB.CMS.版位>();

            // The login check comes before any request field is read, so a timed-out session never
            // reaches the save.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {

                var item = new DB.CMS.版位();
                // OnLoaded runs before any field is assigned, so whatever it sets stays in place
                // for every field the request leaves out or sends empty.
                item.OnLoaded();

                // Missing and empty values are both skipped, so this action cannot set a string
                // property to an empty string.
                if (!string.IsNullOrEmpty(Request[nameof(item.版位代碼)]))
                {
                    string paramIn = Request[nameof(item.版位代碼)];
                    // Reflection looks up the property's declared type so that StringToTypedValue
                    // returns a value the cast below accepts, and the dynamic comparison only
                    // writes when the value differs.
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.版位).GetProperty(nameof(item.版位代碼)).PropertyType);
                    if (item.版位代碼 != paramInValue)
                    { item.版位代碼 = (String)paramInValue; }

                }
                if (!string.IsNullOrEmpty(Request[nameof(item.內容描述)]))
                {
                    string paramIn = Request[nameof(item.內容描述)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.版位).GetProperty(nameof(item.內容描述)).PropertyType);
                    if (item.內容描述 != paramInValue)
                    { item.內容描述 = (String)paramInValue; }

                }
                if (!string.IsNullOrEmpty(Request[nameof(item.版位尺寸)]))
                {
                    string paramIn = Request[nameof(item.版位尺寸)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.版位).GetProperty(nameof(item.版位尺寸)).PropertyType);
                    if (item.版位尺寸 != paramInValue)
                    { item.版位尺寸 = (String)paramInValue; }

                }
                if (!string.IsNullOrEmpty(Request[nameof(item.格式型態)]))
                {
                    string paramIn = Request[nameof(item.格式型態)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.版位).GetProperty(nameof(item.格式型態)).PropertyType);
                    // A nullable int cast is used here to match the property, while 版位有效碼 below is
                    // cast to a plain int; a failed conversion or cast is caught by the catch
                    // block.
                    if (item.格式型態 != paramInValue)
                    { item.格式型態 = (int?)paramInValue; }

                }
                if (!string.IsNullOrEmpty(Request[nameof(item.輪撥方式)]))
                {
                    string paramIn = Request[nameof(item.輪撥方式)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.版位).GetProperty(nameof(item.輪撥方式)).PropertyType);
                    if (item.輪撥方式 != paramInValue)
                    { item.輪撥方式 = (int?)paramInValue; }

                }
                if (!string.IsNullOrEmpty(Request[nameof(item.版位有效碼)]))
                {
                    string paramIn = Request[nameof(item.版位有效碼)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.版位).GetProperty(nameof(item.版位有效碼)).PropertyType);
                    if (item.版位有效碼 != paramInValue)
                    { item.版位有效碼 = (int)paramInValue; }

                }
                if (!string.IsNullOrEmpty(Request[nameof(item.最後修改資料帳戶)]))
                {
                    string paramIn = Request[nameof(item.最後修改資料帳戶)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.版位).GetProperty(nameof(item.最後修改資料帳戶)).PropertyType);
                    if (item.最後修改資料帳戶 != paramInValue)
                    { item.最後修改資料帳戶 = (String)paramInValue; }

                }
                if (!string.IsNullOrEmpty(Request[nameof(item.最後修改資料時間)]))
                {
                    string paramIn = Request[nameof(item.最後修改資料時間)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.版位).GetProperty(nameof(item.最後修改資料時間)).PropertyType);
                    // The timestamp comes from the request like every other field, and this action
                    // does not set it itself.
                    if (item.最後修改資料時間 != paramInValue)
                    { item.最後修改資料時間 = (DateTime?)paramInValue; }

                }

                // The save runs only after every field has been copied, so an exception in any
                // conversion above means nothing is saved.
                await item.SaveAsync();
                
                AjaxDone ajaxDone = new AjaxDone() { message = "操作成功", statusCode = "200", callbackType = "closeCurrent", rel = "版位", navTabId = "版位" };
                
                ViewBag.AjaxDone = ajaxDone;

                // fastJSON serialises the same AjaxDone object that was stored in ViewBag, and
                // statusCode is sent as a string.
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");

            }
            catch (Exception)
            {

                // The exception is discarded, so the client gets only this generic message and
                // code, with no callbackType, rel or navTabId.
                AjaxDone ajaxDone = new AjaxDone() { message = "操作失敗", statusCode = "500" };
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");

            }

        }


    }
}
