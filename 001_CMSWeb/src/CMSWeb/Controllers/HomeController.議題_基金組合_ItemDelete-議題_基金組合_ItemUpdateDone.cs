/*
 * Three actions for 議題_基金組合 rows: one deletes a row, one loads a row into the edit view, and one
 * applies posted fields to a row and saves it. Each first requires a logged-in session and
 * otherwise returns retAjaxTimeout as content. Each then builds the same SELECT filtered by the
 * primary key parsed from request field 議題_基金組合_ID, runs it through CMS.GetInstance() and works on
 * the first row returned. Delete and save report their outcome as a JSON AjaxDone with statusCode
 * "200" or "500", while the edit view action rethrows errors.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using CMSWeb.DB.CMS;
using CMSWeb._Code;
using Bamboo.BSTL.Extension;
using AsyncPoco;
using fastJSON;

namespace CMSWeb.Controllers
{
         public partial class HomeController : Controller{
    #pragma warning disable 1591
         #pragma warning restore 1591
        #region ItemDelete
        /// <summary>
        /// 議題_基金組合 ItemDelete
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [Route("議題_基金組合_ItemDeleteDone")]
        public virtual async Task<ActionResult> 議題_基金組合_ItemDelete()
        {
            var ret = new ItemReturn<議題_基金組合>();
            // The login check sits outside the try, so a timed-out session gets retAjaxTimeout
            // rather than the "500" JSON failure.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try {


                Sql query = Sql.Builder;
                #region select
                // "WHERE 1=1" lets every later filter start with AND.
                query.Append($@"
SELECT *
    FROM [{議題_基金組合.TableName}] 
    WHERE 1=1
");
                #endregion  // select
                // If Nullify returns null there is no ID to filter on, so the method throws and
                // the catch reports failure. A non-numeric value such as "abc" makes int.Parse
                // throw a FormatException, which ends the same way.
                if (Request["議題_基金組合_ID"].Nullify() != null)
                {
                    // The ID goes in through the @0 placeholder as a bound int parameter, not as
                    // SQL text.
                    query.Append($@" AND {議題_基金組合.PrimaryKey}=@0", int.Parse(Request["議題_基金組合_ID"]));
                } else {
                    throw new InvalidOperationException("議題_基金組合_ID");
                }

                // The filter is on the primary key, so at most one row is expected and the
                // ordering only decides which row First picks if several match.
                query.Append($@"ORDER BY {議題_基金組合.PrimaryKey} DESC");

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<議題_基金組合>(query);
                // An ID that matches no row is handled like a missing ID and becomes a "500"
                // response.
                if (!items.Any()) {
                    throw new InvalidOperationException("議題_基金組合_ID");
                }
                var item = items.First();
                #region Delete Validation
                #endregion Delete Validation
                // The delete runs right after the fetch, and the Delete Validation region above it
                // is empty, so no check stands between fetch and delete.
                await item.DeleteAsync();

                #region Delete Trigger
                #endregion Delete Trigger

                // The success payload names 議題_基金組合 in rel and navTabId and, unlike the update
                // result, sets no callbackType. ViewBag.AjaxDone is also set, but the response is
                // only the JSON string.
                var ajaxDone = new CMSWeb._Code.Models.AjaxDone() {
                    message = "操作成功",
                                        statusCode = "200",
                    rel = "議題_基金組合",
                    navTabId = "議題_基金組合"
                    
                };
                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            } catch (Exception ex) {
                // Every exception ends here, including parse and not-found failures. The client
                // gets only the generic "操作失敗" message, and the exception details are dropped.
                var ajaxDone = new CMSWeb._Code.Models.AjaxDone() {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        #endregion // ItemDelete
        #region ItemUpdate
        /// <summary>
        /// 議題_基金組合 ItemUpdate
        /// </summary>
        [Route("議題_基金組合_ItemUpdate")]
        public virtual async Task<ActionResult> 議題_基金組合_ItemUpdate()
        {
            var ret = new ItemReturn<議題_基金組合>();
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try {


                Sql query = Sql.Builder;
                #region select
                query.Append($@"
SELECT *
    FROM [{議題_基金組合.TableName}] 
    WHERE 1=1
");
                #endregion  // select
                if (Request["議題_基金組合_ID"].Nullify() != null)
                {
                    query.Append($@" AND {議題_基金組合.PrimaryKey}=@0", int.Parse(Request["議題_基金組合_ID"]));
                } else {
                    throw new InvalidOperationException("議題_基金組合_ID");
                }
                query.Append($@"ORDER BY {議題_基金組合.PrimaryKey} DESC");

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<議題_基金組合>(query);
                if (!items.Any()) {
                    throw new InvalidOperationException("議題_基金組合_ID");
                }
                var item = items.First();
                // The view gets the row together with the name of its key column through
                // ViewBag.Item.
                ret.Item = item;
                ret.Key = 議題_基金組合.PrimaryKey;
                ViewBag.Item = ret;
                return View(MVC.Home.Views.議題_基金組合_ItemUpdate);
            } catch (Exception ex) {
                // Unlike the two JSON actions, errors here go on to the MVC pipeline instead of
                // being turned into an AjaxDone.
                throw;
            }

        }
        #endregion // ItemUpdate

        #region ItemUpdateDone
        /// <summary>
        /// 議題_基金組合 ItemUpdateDone
        /// </summary>
        [Route("議題_基金組合_ItemUpdateDone")]
        public virtual async Task<ActionResult> 議題_基金組合_ItemUpdateDone()
        {
            var ret = new ItemReturn<議題_基金組合>();
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                Sql query = Sql.Builder;
                #region select
                query.Append($@"
SELECT *
    FROM [{議題_基金組合.TableName}] 
    WHERE 1=1
");
                #endregion  // select
                if (Request["議題_基金組合_ID"].Nullify() != null)
                {
                    query.Append($@" AND {議題_基金組合.PrimaryKey}=@0", int.Parse(Request["議題_基金組合_ID"]));
                } else {
                    throw new InvalidOperationException("議題_基金組合_ID");
                }
                query.Append($@"ORDER BY {議題_基金組合.PrimaryKey} DESC");

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<議題_基金組合>(query);
                if (!items.Any()) {
                    throw new InvalidOperationException("議題_基金組合_ID");
                }
                var item = items.First();

                #region PropertySet
            // A field is applied only when it is present and non-empty. An empty form field leaves
            // the stored value as it is, so this action cannot set 組別_ID back to null.
            if (!string.IsNullOrEmpty(Request["組別_ID"])) {
                    var paramIn = Request["組別_ID"];
                // StringToTypedValue is handed the property's declared type, found by reflection.
                // The cast that follows expects the result to be a boxed int or null.
                var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(議題_基金組合).GetProperty("組別_ID").PropertyType);
                // The value is assigned only when it differs from the stored one.
                if (item.組別_ID != (int?)paramInValue)
                {
                    item.組別_ID = (int? )paramInValue;
                }
            }
            if (!string.IsNullOrEmpty(Request["FUNDCODE"])) {
                    var paramIn = Request["FUNDCODE"];
                var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(議題_基金組合).GetProperty("FUNDCODE").PropertyType);
                if (item.FUNDCODE != (string)paramInValue)
                {
                    item.FUNDCODE = (string)paramInValue;
                }
            }
            // Both audit fields are taken from the request exactly as posted. This action does not
            // set them from the session or the clock.
            if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"])) {
                    var paramIn = Request["最後修改資料帳戶"];
                var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(議題_基金組合).GetProperty("最後修改資料帳戶").PropertyType);
                if (item.最後修改資料帳戶 != (string)paramInValue)
                {
                    item.最後修改資料帳戶 = (string)paramInValue;
                }
            }
            if (!string.IsNullOrEmpty(Request["最後修改資料時間"])) {
                    var paramIn = Request["最後修改資料時間"];
                var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(議題_基金組合).GetProperty("最後修改資料時間").PropertyType);
                if (item.最後修改資料時間 != (DateTime? )paramInValue)
                {
                    item.最後修改資料時間 = (DateTime? )paramInValue;
                }
            }
                #endregion
                #region Update Validation
                #endregion Update Validation
                // SaveAsync writes the changed row back. The Update Validation region before it is
                // empty.
                await item.SaveAsync();

                #region Update Trigger
                #endregion Update Trigger

                // callbackType "closeCurrent" is set only on the update success payload.
                var ajaxDone = new CMSWeb._Code.Models.AjaxDone() {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "議題_基金組合",
                    navTabId = "議題_基金組合"


                };
                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            } catch (Exception ex) {
                // Like the delete action, every failure becomes a generic "500" JSON result, and
                // the exception is discarded.
                var ajaxDone = new CMSWeb._Code.Models.AjaxDone() {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }

        }
        #endregion // ItemUpdateDone
        }

}
