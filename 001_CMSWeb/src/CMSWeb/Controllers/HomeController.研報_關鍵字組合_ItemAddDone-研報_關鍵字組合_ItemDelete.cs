/*
 * Two admin endpoints for 研報_關鍵字組合 rows that answer in the same JSON format. The add endpoint
 * builds a new row from request fields and saves it. The delete endpoint looks up one row by the
 * 研報_關鍵字組合_ID parameter and deletes it. Both return the retAjaxTimeout content when no session is
 * logged in. Any exception turns into a 500 "操作失敗" JSON reply, so callers never see a raw error
 * page.
 */
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using CMSWeb.DB.CMS;
using fastJSON;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Routing;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("研報_關鍵字組合_ItemAddDone")]
        public virtual async Task<ActionResult> 研報_關鍵字組合_ItemAddDone()
        {
            ItemReturn<研報_關鍵字組合> ret = new ItemReturn<研報_關鍵字組合>();
            // The session check runs before the try block, so a logged-out caller gets the timeout
            // content rather than the failure JSON.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {
                var item = new 研報_關鍵字組合();

                // OnLoaded sets up the fresh object first, so any field the request leaves empty
                // keeps whatever value it had after this call.
                item.OnLoaded();

                if (!string.IsNullOrEmpty(Request["組別_ID"]))
                {
                    string paramIn = Request["組別_ID"];
                    // The target type comes from the property by reflection. For example, 權重="5"
                    // is converted to the type 權重 is declared with before it is assigned.
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty("組別_ID").PropertyType);
                    // Because the value is dynamic, the comparison and the assignment are bound at
                    // run time, and the property is written only when the value differs.
                    if (item.組別_ID != paramInValue)
                        item.組別_ID = paramInValue;
                }

                if (!string.IsNullOrEmpty(Request["關鍵字_ID"]))
                {
                    string paramIn = Request["關鍵字_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty("關鍵字_ID").PropertyType);
                    if (item.關鍵字_ID != paramInValue)
                        item.關鍵字_ID = paramInValue;
                }

                if (!string.IsNullOrEmpty(Request["關鍵字詞"]))
                {
                    string paramIn = Request["關鍵字詞"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty("關鍵字詞").PropertyType);
                    if (item.關鍵字詞 != paramInValue)
                        item.關鍵字詞 = paramInValue;
                }

                if (!string.IsNullOrEmpty(Request["權重"]))
                {
                    string paramIn = Request["權重"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty("權重").PropertyType);
                    if (item.權重 != paramInValue)
                        item.權重 = paramInValue;
                }

                if (!string.IsNullOrEmpty(Request["有效碼"]))
                {
                    string paramIn = Request["有效碼"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty("有效碼").PropertyType);
                    if (item.有效碼 != paramInValue)
                        item.有效碼 = paramInValue;
                }

                if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    string paramIn = Request["最後修改資料帳戶"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty("最後修改資料帳戶").PropertyType);
                    if (item.最後修改資料帳戶 != paramInValue)
                        item.最後修改資料帳戶 = paramInValue;
                }

                if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    string paramIn = Request["最後修改資料時間"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty("最後修改資料時間").PropertyType);
                    if (item.最後修改資料時間 != paramInValue)
                        item.最後修改資料時間 = paramInValue;
                }

                // If the save fails, the catch below sends a 500 JSON reply, and no success
                // response is written.
                await item.SaveAsync();

                AjaxDone ajaxDone = new AjaxDone { message = "操作成功", statusCode = "200", callbackType = "closeCurrent", rel = "研報_關鍵字組合", navTabId = "研報_關鍵字組合" };
                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");

            }
            catch (Exception)
            {
                // The catch swallows every exception type, including conversion errors from the
                // parameter parsing above.
                AjaxDone ajaxDone = new AjaxDone { message = "操作失敗", statusCode = "500" };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        /// <summary>
        /// Needs a POST that carries a valid anti-forgery token. The route name differs from the
        /// method name.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [Route("研報_關鍵字組合_ItemDeleteDone")]
        public virtual async Task<ActionResult> 研報_關鍵字組合_ItemDelete()
        {
            ItemReturn<研報_關鍵字組合> ret = new ItemReturn<研報_關鍵字組合>();
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {
                // "WHERE 1=1" lets the next clause be appended with a leading AND.
                var query = Sql.Builder;
                query.Append(
                    $@"
SELECT *
    FROM [{nameof(研報_關鍵字組合)}] 
    WHERE 1=1
");

                if (Request["研報_關鍵字組合_ID"].Nullify() != null)
                {
                    // The value is bound as parameter @0, not spliced into the SQL text. int.Parse
                    // throws on non-numeric input, which ends in the 500 reply.
                    query.Append($" AND {nameof(研報_關鍵字組合.研報_關鍵字組合_ID)}=@0", int.Parse(Request["研報_關鍵字組合_ID"]));
                }
                else
                {
                    // Without an ID the request fails rather than running an unfiltered query that
                    // could match every row.
                    throw new InvalidOperationException(nameof(研報_關鍵字組合.研報_關鍵字組合_ID));
                }

                query.Append($"ORDER BY {nameof(研報_關鍵字組合.研報_關鍵字組合_ID)} DESC");

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<研報_關鍵字組合>(query);
                // An ID that matches nothing is reported as the same generic failure.
                if (!items.Any())
                {
                    throw new InvalidOperationException(nameof(研報_關鍵字組合.研報_關鍵字組合_ID));
                }

                // Rows are ordered by descending ID, so if several rows matched, the one with the
                // largest ID is the one deleted.
                var item = items.First();
                await item.DeleteAsync();

                // Unlike the add response, no callbackType is set, so the current panel is not
                // asked to close.
                AjaxDone ajaxDone = new AjaxDone { message = "操作成功", statusCode = "200", rel = "研報_關鍵字組合", navTabId = "研報_關鍵字組合" };
                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                AjaxDone ajaxDone = new AjaxDone { message = "操作失敗", statusCode = "500" };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }
    }
}
