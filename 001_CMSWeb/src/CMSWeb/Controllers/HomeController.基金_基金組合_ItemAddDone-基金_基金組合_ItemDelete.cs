/*
 * Two AJAX endpoints for 基金_基金組合 records. One builds a new record from request values and saves it
 * along with its dependent table. The other fetches a record by its ID and deletes it. Both first
 * check the session login and return retAjaxTimeout as raw content when it fails. Otherwise each
 * returns an AjaxDone object serialized to JSON by fastJSON, with statusCode "200" on success and
 * "500" when anything inside the try block throws.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using CMSWeb.DB.CMS;
using AsyncPoco;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("基金_基金組合_ItemAddDone")]
        public virtual async Task<ActionResult> 基金_基金組合_ItemAddDone()
        {
            var ret = new ItemReturn<基金_基金組合>();

            if (!SessionObj.GetInstance().IsLogged())
            {
                return Content(retAjaxTimeout);
            }

            try
            {
                // OnLoaded runs before any request value is applied, so every request value
                // written below takes precedence over whatever the item holds after that call.
                基金_基金組合 item = new 基金_基金組合();
                item.OnLoaded();

                #region Auto Fill parameter start

                // A field is set only when its request key is non-empty; a missing or empty key
                // leaves the item's current value. The string is converted to the property's
                // declared type, found by reflection, and the dynamic result resolves the !=
                // comparison and the assignment at runtime.
                if (!string.IsNullOrEmpty(Request["組別_ID"]))
                {
                    var paramIn = Request["組別_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.基金_基金組合).GetProperty("組別_ID").PropertyType);
                    if (item.組別_ID != paramInValue)
                        item.組別_ID = paramInValue;
                }


                if (!string.IsNullOrEmpty(Request["基金_ID"]))
                {
                    var paramIn = Request["基金_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.基金_基金組合).GetProperty("基金_ID").PropertyType);
                    if (item.基金_ID != paramInValue)
                        item.基金_ID = paramInValue;
                }


                if (!string.IsNullOrEmpty(Request["FUNDCODE"]))
                {
                    var paramIn = Request["FUNDCODE"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.基金_基金組合).GetProperty("FUNDCODE").PropertyType);
                    if (item.FUNDCODE != paramInValue)
                        item.FUNDCODE = paramInValue;
                }


                if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    var paramIn = Request["最後修改資料帳戶"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.基金_基金組合).GetProperty("最後修改資料帳戶").PropertyType);
                    if (item.最後修改資料帳戶 != paramInValue)
                        item.最後修改資料帳戶 = paramInValue;
                }


                if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    var paramIn = Request["最後修改資料時間"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.基金_基金組合).GetProperty("最後修改資料時間").PropertyType);
                    if (item.最後修改資料時間 != paramInValue)
                        item.最後修改資料時間 = paramInValue;
                }


                // The bringback keys are read after the plain keys, so they win when both are
                // sent. For example, 組別_ID=3 with bringback1.組別_ID=7 leaves the item with 7.
                if (!string.IsNullOrEmpty(Request["bringback1.組別_ID"]))
                {
                    var paramIn = Request["bringback1.組別_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.基金_基金組合).GetProperty("組別_ID").PropertyType);
                    if (item.組別_ID != paramInValue)
                        item.組別_ID = paramInValue;
                }


                // The key is spelled FundCode, but it writes the FUNDCODE property.
                if (!string.IsNullOrEmpty(Request["bringback2.FundCode"]))
                {
                    var paramIn = Request["bringback2.FundCode"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.基金_基金組合).GetProperty("FUNDCODE").PropertyType);
                    if (item.FUNDCODE != paramInValue)
                        item.FUNDCODE = paramInValue;
                }

                #endregion

                // The two awaited calls run in sequence, so Write_DependentTable starts only after
                // SaveAsync completes. A throw from either lands in the catch.
                await item.SaveAsync();
                await item.Write_DependentTable();

                AjaxDone ajaxDone = new AjaxDone();
                ajaxDone.message = "操作成功";
                ajaxDone.statusCode = "200";
                // closeCurrent is sent only on a successful add; the delete response leaves
                // callbackType unset.
                ajaxDone.callbackType = "closeCurrent";
                ajaxDone.rel = "基金_基金組合";
                ajaxDone.navTabId = "基金_基金組合";
                ViewBag.AjaxDone = ajaxDone;

                // The ViewBag assignment above has no effect on this reply, because the JSON
                // content is returned instead of a view.
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                AjaxDone ajaxDone = new AjaxDone();
                ajaxDone.message = "操作失敗";
                ajaxDone.statusCode = "500";
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        /// <summary>
        /// Unlike the add endpoint, this one accepts only POST and requires a valid anti-forgery
        /// token. Its route ends in ItemDeleteDone although the method is named ItemDelete.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [Route("基金_基金組合_ItemDeleteDone")]
        public virtual async Task<ActionResult> 基金_基金組合_ItemDelete()
        {
            var ret = new ItemReturn<基金_基金組合>();

            if (!SessionObj.GetInstance().IsLogged())
            {
                return Content(retAjaxTimeout);
            }
            try
            {
                Sql query = Sql.Builder;
                query.Append(@"
SELECT *
    FROM [基金_基金組合] 
    WHERE 1=1
");
                // The ID is mandatory; without it the method throws, which becomes a "500" reply.
                // A non-numeric value makes int.Parse throw, with the same outcome. The parsed
                // number is bound as parameter @0 rather than pasted into the SQL.
                if (Request["基金_基金組合_ID"].Nullify() != null)
                {
                    query.Append(" AND 基金_基金組合_ID=@0", int.Parse(Request["基金_基金組合_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("基金_基金組合_ID");
                }

                // If several rows ever matched, First below would take the one with the highest ID
                // because of the DESC ordering.
                query.Append("ORDER BY 基金_基金組合_ID DESC");

                CMS db = CMS.GetInstance();
                var items = await db.FetchAsync<基金_基金組合>(query);
                // An ID with no matching row is reported the same way as a missing ID, as a "500"
                // failure.
                if (!items.Any())
                {
                    throw new InvalidOperationException("基金_基金組合_ID");
                }

                基金_基金組合 item = items.First();

                await item.DeleteAsync();

                AjaxDone ajaxDone = new AjaxDone();
                ajaxDone.message = "操作成功";
                ajaxDone.statusCode = "200";
                ajaxDone.rel = "基金_基金組合";
                ajaxDone.navTabId = "基金_基金組合";
                ViewBag.AjaxDone = ajaxDone;

                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                AjaxDone ajaxDone = new AjaxDone();
                ajaxDone.message = "操作失敗";
                ajaxDone.statusCode = "500";
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }
    }
}
