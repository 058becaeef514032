/*
 * Adds and deletes 基金_關鍵字組合 records through AJAX requests. Both actions first check the session
 * login and return retAjaxTimeout when it fails. Each then answers with an AjaxDone object
 * serialized to JSON: status 200 on success, or 500 when any exception is thrown. The add action
 * builds a new record from whichever request fields are present, converting each string to the
 * property's type, then saves it. The delete action queries rows by the posted ID with AsyncPoco
 * and deletes the first match.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Profile;
using CMSWeb._Code;
using CMSWeb.DB.CMS;
using System.Threading.Tasks;
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb._Code.Models;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        #region CRUD Methods for 基金_關鍵字組合

        /// <summary>
        /// Provides an interface for Add of 基金_關鍵字組合 data through an asynchronous request
        /// </summary>
        /// <returns>
        /// Will return a JSON AjaxDone result telling whether the item was saved
        /// </returns>
        [Route("基金_關鍵字組合_ItemAddDone")]
        public virtual async Task<ActionResult> 基金_關鍵字組合_ItemAddDone()
        {
            var ret = new ItemReturn<基金_關鍵字組合>();

            // Make sure the user is logged in before allowing AJAX calls
            if(!SessionObj.GetInstance().IsLogged()){ return Content(retAjaxTimeout); }

            // Any exception from conversion, saving or the database is caught below and reported
            // only as a 500 AjaxDone; the exception details are not sent to the client.
            try
            {
                var item = new 基金_關鍵字組合();
                // This runs before request values are copied in, so any value it sets stays unless
                // the request supplies that field.
                item.OnLoaded();

                // Missing or empty fields are skipped, leaving the property unchanged. The target
                // type is read from the property by reflection and the result is held as dynamic,
                // so one pattern serves every field type. For example, an int property would
                // receive 5 from the string "5".
                if(!String.IsNullOrEmpty(Request["組別_ID"])){
var paramIn = Request["組別_ID"];
dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_關鍵字組合).GetProperty("組別_ID").PropertyType);
if(item.組別_ID != paramInValue) item.組別_ID = paramInValue;
}
if(!String.IsNullOrEmpty(Request["關鍵字_ID"])){
var paramIn = Request["關鍵字_ID"];
dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_關鍵字組合).GetProperty("關鍵字_ID").PropertyType);
if(item.關鍵字_ID != paramInValue) item.關鍵字_ID = paramInValue;
}
if(!String.IsNullOrEmpty(Request["關鍵字詞"])){
var paramIn = Request["關鍵字詞"];
dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_關鍵字組合).GetProperty("關鍵字詞").PropertyType);
if(item.關鍵字詞 != paramInValue) item.關鍵字詞 = paramInValue;
}
if(!String.IsNullOrEmpty(Request["權重"])){
var paramIn = Request["權重"];
dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_關鍵字組合).GetProperty("權重").PropertyType);
if(item.權重 != paramInValue) item.權重 = paramInValue;
}
if(!String.IsNullOrEmpty(Request["有效碼"])){
var paramIn = Request["有效碼"];
dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_關鍵字組合).GetProperty("有效碼").PropertyType);
if(item.有效碼 != paramInValue) item.有效碼 = paramInValue;
}
if(!String.IsNullOrEmpty(Request["最後修改資料帳戶"])){
var paramIn = Request["最後修改資料帳戶"];
dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_關鍵字組合).GetProperty("最後修改資料帳戶").PropertyType);
if(item.最後修改資料帳戶 != paramInValue) item.最後修改資料帳戶 = paramInValue;
}
if(!String.IsNullOrEmpty(Request["最後修改資料時間"])){
var paramIn = Request["最後修改資料時間"];
dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_關鍵字組合).GetProperty("最後修改資料時間").PropertyType);
if(item.最後修改資料時間 != paramInValue) item.最後修改資料時間 = paramInValue;
}

                // A failed conversion above or a failed save here both end in the catch block.
                await item.SaveAsync();

                // callbackType, rel and navTabId are sent back to the client inside the JSON.
                var ajaxDone = new AjaxDone
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "基金_關鍵字組合",
                    navTabId = "基金_關鍵字組合"
                };
                ViewBag.AjaxDone = ajaxDone;

                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // The failure reply carries only a message and status code, with no callback or
                // tab fields.
                var ajaxDone = new AjaxDone
                {
                    message = "操作失敗",
                    statusCode = "500"
                };

                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        /// <summary>
        /// Provides an interface for Delete of 基金_關鍵字組合 data through an asynchronous request
        /// </summary>
        /// <returns>
        /// Will return a JSON AjaxDone result telling whether the item was deleted
        /// </returns>
        [HttpPost, ValidateAntiForgeryToken]
        [Route("基金_關鍵字組合_ItemDeleteDone")]
        public virtual async Task<ActionResult> 基金_關鍵字組合_ItemDelete()
        {
            var ret = new ItemReturn<基金_關鍵字組合>();

            // Make sure the user is logged in before allowing AJAX calls
            if(!SessionObj.GetInstance().IsLogged()){ return Content(retAjaxTimeout); }

            try
            {
                // WHERE 1=1 lets every later condition be appended starting with AND.
                var query = Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{"基金_關鍵字組合"}] 
    WHERE 1=1
");
                
                // Without an ID the request throws and ends as a 500 reply, so the query never
                // runs without an ID filter.
                if(Request["基金_關鍵字組合_ID"].Nullify() != null)
                {
                    // The ID is bound as parameter @0 rather than inserted into the SQL text.
                    // Non-numeric input such as "abc" makes int.Parse throw, which also produces a
                    // 500 reply.
                    query.Append($" AND {"基金_關鍵字組合_ID"}=@0", int.Parse(Request["基金_關鍵字組合_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("基金_關鍵字組合_ID");
                }

                // Because rows are sorted by ID in descending order, First below takes the highest
                // matching ID.
                query.Append($"ORDER BY {"基金_關鍵字組合_ID"} DESC");

                var db = CMS.GetInstance();
var items = await db.FetchAsync<基金_關鍵字組合>(query);

                // An ID that matches no row is treated as an error and reported as 500.
                if (!items.Any())
                {
                    throw new InvalidOperationException("基金_關鍵字組合_ID");
                }

                var item = items.First();

                // Only this one fetched row is deleted.
                await item.DeleteAsync();

                // Unlike the add reply, this success reply sets no callbackType.
                var ajaxDone = new AjaxDone
                {
                    message = "操作成功",
                    statusCode = "200",
                    rel = "基金_關鍵字組合",
                    navTabId = "基金_關鍵字組合"
                };
                ViewBag.AjaxDone = ajaxDone;

                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                var ajaxDone = new AjaxDone
                {
                    message = "操作失敗",
                    statusCode = "500"
                };

                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        #endregion
    }
}
