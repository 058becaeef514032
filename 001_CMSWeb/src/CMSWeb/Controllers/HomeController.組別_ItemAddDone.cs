/*
 * Creates a new 組別 record from request form values and returns a JSON status object. Login is
 * checked first. A fresh item then gets each non-empty request field converted to its property
 * type, and is saved before its dependent data is written. Any exception becomes a JSON object
 * with statusCode "500".
 */
using CMSWeb._Code;
using CMSWeb._Code.Models;
using CMSWeb.DB;
using System;
using System.Web;
using System.Web.Mvc;
using fastJSON;
using AsyncPoco;
using CMSWeb.DB.CMS;
using System.Threading.Tasks;

namespace CMSWeb.Controllers
{
		public partial class HomeController : Controller
    {
        [Route("組別_ItemAddDone")]
        public virtual async Task<ActionResult> 組別_ItemAddDone()
        {
            var ret = new ItemReturn<組別>();
            // The session check sits outside the try, so a request without a login returns
            // retAjaxTimeout and never builds or saves an item.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                var item = new 組別();

                // OnLoaded runs before any request value is applied, so request values override
                // whatever it sets.
                item.OnLoaded();

                // A missing or empty parameter leaves the property at its current value, so blank
                // form fields never overwrite it with null or empty.
                if (!string.IsNullOrEmpty(Request["組別類別_ID"]))
                {
                    string paramIn = Request["組別類別_ID"];
                    // The target type comes from the 組別 property by reflection, so the string is
                    // parsed to that type, for example "5" to an integer ID. A value that cannot
                    // be parsed throws and ends in the 500 response.
                    dynamic paramInValue = paramIn.StringToTypedValue(typeof(CMSWeb.DB.CMS.組別).GetProperty("組別類別_ID").PropertyType);
                    // Both sides are dynamic, so the comparison uses the runtime type's equality.
                    if (item.組別類別_ID != paramInValue)
                        item.組別類別_ID = paramInValue;
                }
                if (!string.IsNullOrEmpty(Request["組別名稱"]))
                {
                    string paramIn = Request["組別名稱"];
                    dynamic paramInValue = paramIn.StringToTypedValue(typeof(CMSWeb.DB.CMS.組別).GetProperty("組別名稱").PropertyType);
                    if (item.組別名稱 != paramInValue)
                        item.組別名稱 = paramInValue;
                }
                if (!string.IsNullOrEmpty(Request["組別內容描述"]))
                {
                    string paramIn = Request["組別內容描述"];
                    dynamic paramInValue = paramIn.StringToTypedValue(typeof(CMSWeb.DB.CMS.組別).GetProperty("組別內容描述").PropertyType);
                    if (item.組別內容描述 != paramInValue)
                        item.組別內容描述 = paramInValue;
                }
                if (!string.IsNullOrEmpty(Request["關鍵字_ID"]))
                {
                    string paramIn = Request["關鍵字_ID"];
                    dynamic paramInValue = paramIn.StringToTypedValue(typeof(CMSWeb.DB.CMS.組別).GetProperty("關鍵字_ID").PropertyType);
                    if (item.關鍵字_ID != paramInValue)
                        item.關鍵字_ID = paramInValue;
                }
                if (!string.IsNullOrEmpty(Request["基金_ID"]))
                {
                    string paramIn = Request["基金_ID"];
                    dynamic paramInValue = paramIn.StringToTypedValue(typeof(CMSWeb.DB.CMS.組別).GetProperty("基金_ID").PropertyType);
                    if (item.基金_ID != paramInValue)
                        item.基金_ID = paramInValue;
                }
                if (!string.IsNullOrEmpty(Request["組別有效碼"]))
                {
                    string paramIn = Request["組別有效碼"];
                    dynamic paramInValue = paramIn.StringToTypedValue(typeof(CMSWeb.DB.CMS.組別).GetProperty("組別有效碼").PropertyType);
                    if (item.組別有效碼 != paramInValue)
                        item.組別有效碼 = paramInValue;
                }
                if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    string paramIn = Request["最後修改資料帳戶"];
                    dynamic paramInValue = paramIn.StringToTypedValue(typeof(CMSWeb.DB.CMS.組別).GetProperty("最後修改資料帳戶").PropertyType);
                    if (item.最後修改資料帳戶 != paramInValue)
                        item.最後修改資料帳戶 = paramInValue;
                }
                if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    string paramIn = Request["最後修改資料時間"];
                    dynamic paramInValue = paramIn.StringToTypedValue(typeof(CMSWeb.DB.CMS.組別).GetProperty("最後修改資料時間").PropertyType);
                    if (item.最後修改資料時間 != paramInValue)
                        item.最後修改資料時間 = paramInValue;
                }

                // This runs after the plain 關鍵字_ID field, so when both are present the bringback1
                // value is the one saved.
                if (!string.IsNullOrEmpty(Request["bringback1.關鍵字_ID"]))
                {
                    string paramIn = Request["bringback1.關鍵字_ID"];
                    dynamic paramInValue = paramIn.StringToTypedValue(typeof(CMSWeb.DB.CMS.組別).GetProperty("關鍵字_ID").PropertyType);
                    if (item.關鍵字_ID != paramInValue)
                        item.關鍵字_ID = paramInValue;
                }


                // Write_DependentTable only runs after SaveAsync completes. If either call throws,
                // the catch still returns a 500 object, but a successful save is not undone.
                await item.SaveAsync();

                await item.Write_DependentTable();


                // The success object carries statusCode "200" plus callbackType, rel and navTabId
                // values for the client script to act on.
                var ajaxDone = new AjaxDone()
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "組別",
                    navTabId = "組別"
                };
                ViewBag.AjaxDone = ajaxDone;

                // Success and failure are both sent as JSON content, so the client reads the
                // outcome from statusCode in the body, not from the HTTP status.
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // The failure object sets only message and statusCode and leaves out the callback
                // fields, and the exception itself is not logged or returned.
                var ajaxDone = new AjaxDone()
                {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }
		}
}
