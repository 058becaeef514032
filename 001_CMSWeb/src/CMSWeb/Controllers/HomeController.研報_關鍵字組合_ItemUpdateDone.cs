/*
 * Updates one 研報_關鍵字組合 record from an AJAX request, but only when the session is logged in. It
 * loads the row by the posted 研報_關鍵字組合_ID. It then overwrites each editable column whose request
 * value is non-empty, saves the row and returns an AjaxDone object as JSON. Any exception inside
 * the try block becomes a fixed failure AjaxDone, including a missing ID, a non-numeric ID or no
 * matching row.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb.DB.CMS;

using CMSWeb._Code.Models;
using fastJSON;
using AsyncPoco;



namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("研報_關鍵字組合_ItemUpdateDone")]
        public virtual async Task<ActionResult> 研報_關鍵字組合_ItemUpdateDone()
        {
            var ret = new ItemReturn<研報_關鍵字組合>();
            // The session check runs before any database work, so a timed-out caller gets
            // retAjaxTimeout instead of an AjaxDone payload.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {
                var query = Sql.Builder;
                // "WHERE 1=1" lets every later condition be appended with a leading AND.
                query.Append($@"
SELECT *
    FROM [{nameof(研報_關鍵字組合)}] 
    WHERE 1=1
");

                // The ID is required. Throwing here, or int.Parse failing on input such as "abc",
                // both land in the catch block's failure response.
                if (Request[nameof(研報_關鍵字組合.研報_關鍵字組合_ID)].Nullify() != null)
                {
                    query.Append($" AND {nameof(研報_關鍵字組合.研報_關鍵字組合_ID)}=@0", int.Parse(Request[nameof(研報_關鍵字組合.研報_關鍵字組合_ID)]));
                }
                else
                {
                    throw new InvalidOperationException(nameof(研報_關鍵字組合.研報_關鍵字組合_ID));
                }



                // If several rows share the ID, the descending order makes First below pick the
                // one sorted first.
                query.Append($@"ORDER BY {nameof(研報_關鍵字組合.研報_關鍵字組合_ID)} DESC");
                var db = CMS.GetInstance();
                var items = await db.FetchAsync<研報_關鍵字組合>(query);
                // An ID that matches no row is reported the same way as a missing ID.
                if (!items.Any())
                {
                    throw new InvalidOperationException(nameof(研報_關鍵字組合.研報_關鍵字組合_ID));
                }
                var item = items.First();


                // Each block below changes a field only when its parameter is non-empty, so
                // omitted fields keep their stored values and none can be cleared through this
                // action. The conversion target is the property's declared type, looked up by
                // reflection.
                if (!string.IsNullOrEmpty(Request[nameof(研報_關鍵字組合.組別_ID)]))
                {
                    var paramIn = Request[nameof(研報_關鍵字組合.組別_ID)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty(nameof(研報_關鍵字組合.組別_ID)).PropertyType);
                    // The comparison is resolved at runtime through dynamic, and the property is
                    // assigned only when the converted value differs.
                    if (item.組別_ID != paramInValue)
                        item.組別_ID = (int?)(paramInValue);
                }


                if (!string.IsNullOrEmpty(Request[nameof(研報_關鍵字組合.關鍵字_ID)]))
                {
                    var paramIn = Request[nameof(研報_關鍵字組合.關鍵字_ID)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty(nameof(研報_關鍵字組合.關鍵字_ID)).PropertyType);
                    if (item.關鍵字_ID != paramInValue)
                        item.關鍵字_ID = (int?)(paramInValue);
                }


                if (!string.IsNullOrEmpty(Request[nameof(研報_關鍵字組合.關鍵字詞)]))
                {
                    var paramIn = Request[nameof(研報_關鍵字組合.關鍵字詞)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty(nameof(研報_關鍵字組合.關鍵字詞)).PropertyType);
                    if (item.關鍵字詞 != paramInValue)
                        item.關鍵字詞 = (string)(paramInValue);
                }


                if (!string.IsNullOrEmpty(Request[nameof(研報_關鍵字組合.權重)]))
                {
                    var paramIn = Request[nameof(研報_關鍵字組合.權重)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty(nameof(研報_關鍵字組合.權重)).PropertyType);
                    if (item.權重 != paramInValue)
                        item.權重 = (int?)(paramInValue);
                }


                if (!string.IsNullOrEmpty(Request[nameof(研報_關鍵字組合.有效碼)]))
                {
                    var paramIn = Request[nameof(研報_關鍵字組合.有效碼)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty(nameof(研報_關鍵字組合.有效碼)).PropertyType);
                    if (item.有效碼 != paramInValue)
                        item.有效碼 = (int?)(paramInValue);
                }

                // Both audit fields come from the request like the other columns and are not
                // filled in by this action.
                if (!string.IsNullOrEmpty(Request[nameof(研報_關鍵字組合.最後修改資料帳戶)]))
                {
                    var paramIn = Request[nameof(研報_關鍵字組合.最後修改資料帳戶)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty(nameof(研報_關鍵字組合.最後修改資料帳戶)).PropertyType);
                    if (item.最後修改資料帳戶 != paramInValue)
                        item.最後修改資料帳戶 = (string)(paramInValue);
                }

                if (!string.IsNullOrEmpty(Request[nameof(研報_關鍵字組合.最後修改資料時間)]))
                {
                    var paramIn = Request[nameof(研報_關鍵字組合.最後修改資料時間)];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報_關鍵字組合).GetProperty(nameof(研報_關鍵字組合.最後修改資料時間)).PropertyType);
                    if (item.最後修改資料時間 != paramInValue)
                        item.最後修改資料時間 = (DateTime?)(paramInValue);
                }









                // Only the loaded item is written back, after all request values have been
                // applied.
                await item.SaveAsync();

                // "200" in statusCode marks success inside the body. closeCurrent, rel and
                // navTabId are sent to the client unchanged.
                var ajaxDone = new AjaxDone()
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "研報_關鍵字組合",
                    navTabId = "研報_關鍵字組合",

                };

                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");

            }
            catch (Exception)
            {



                // The exception itself is discarded, so the client sees only this fixed message.
                // "500" is a string in the body; Content still answers with the default HTTP
                // status.
                var ajaxDone = new AjaxDone()
                {
                    message = "操作失敗",
                    statusCode = "500",

                };

                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }
    }
}
