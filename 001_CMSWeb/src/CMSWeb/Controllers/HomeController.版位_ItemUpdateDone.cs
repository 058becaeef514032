/*
 * Updates one row of the 版位 table from posted form values and answers with a JSON status object. A
 * logged-in session is required first; the row is then loaded by its 版位_ID, each non-empty request
 * field is converted to the matching property type and copied onto the row, and the row is saved.
 * Any exception along the way, including a missing or unparsable ID or a missing row, is turned
 * into a failure object rather than an error page.
 */
using Bamboo.BSTL.Extension;
using CMSWeb.DB.CMS;
using AsyncPoco;
using fastJSON;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using CMSWeb._Code;
using CMSWeb._Code.Models;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {

        /// <summary>
        /// Reads every input from Request by name, so it works with form posts or query strings
        /// alike; the route is fixed and has no route parameters.
        /// </summary>
        [Route("版位_ItemUpdateDone")]
        public virtual async Task<ActionResult> 版位_ItemUpdateDone()
        {
            ItemReturn<版位> ret = new ItemReturn<版位>();

            // Without a logged-in session the method returns retAjaxTimeout as plain content and
            // never touches the database.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {
                Sql query = Sql.Builder
                #region SQL TEXT

                .Append(string.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", "版位"));

                // 版位_ID is mandatory: an absent value throws, and a value such as "abc" makes
                // int.Parse throw, and both end in the failure response. The ID is passed as
                // parameter @0, not spliced into the SQL text.
                if (Request["版位_ID"].Nullify() != null)
                    query = query.Append(string.Format(" AND {0}=@0", "版位_ID"), int.Parse(Request["版位_ID"]));
                else
                    throw new InvalidOperationException("版位_ID");

                query = query.Append(string.Format("ORDER BY {0} DESC", "版位_ID"));
                #endregion//SQL TEXT

                CMS db = CMS.GetInstance();
                var items = await db.FetchAsync<版位>(query);
                // An ID that matches no row throws, so a stale or wrong ID reports failure instead
                // of saving anything.
                if (!items.Any())
                {
                    throw new InvalidOperationException("版位_ID");
                }

                // Only the first row is edited, and it is the one whose 版位_ID was asked for.
                var item = items.First();

                // Each field below follows the same rule: an empty or absent value leaves the
                // stored value unchanged. For example, posting 版位代碼= keeps the old code, so these
                // fields cannot be cleared through this action.
                if (!string.IsNullOrEmpty(Request["版位代碼"]))
                {
                    string paramIn =  Request["版位代碼"];
                    // The text is converted to the property's declared type, found by reflection,
                    // so a typed column receives a typed value and not a raw string.
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(版位).GetProperty("版位代碼").PropertyType);
                    // The comparison is dynamic, so it is resolved at run time using the converted
                    // value's actual type.
                    if (item.版位代碼 != paramInValue)
                    {
                    item.版位代碼 = paramInValue;
                    }
                }

                if (!string.IsNullOrEmpty(Request["內容描述"]))
                {
                    string paramIn =  Request["內容描述"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(版位).GetProperty("內容描述").PropertyType);
                    if (item.內容描述 != paramInValue)
                    {
                    item.內容描述 = paramInValue;
                    }
                }

                if (!string.IsNullOrEmpty(Request["版位尺寸"]))
                {
                    string paramIn =  Request["版位尺寸"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(版位).GetProperty("版位尺寸").PropertyType);
                    if (item.版位尺寸 != paramInValue)
                    {
                    item.版位尺寸 = paramInValue;
                    }
                }

                if (!string.IsNullOrEmpty(Request["格式型態"]))
                {
                    string paramIn =  Request["格式型態"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(版位).GetProperty("格式型態").PropertyType);
                    if (item.格式型態 != paramInValue)
                    {
                    item.格式型態 = paramInValue;
                    }
                }

                if (!string.IsNullOrEmpty(Request["輪撥方式"]))
                {
                    string paramIn =  Request["輪撥方式"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(版位).GetProperty("輪撥方式").PropertyType);
                    if (item.輪撥方式 != paramInValue)
                    {
                    item.輪撥方式 = paramInValue;
                    }
                }

                if (!string.IsNullOrEmpty(Request["版位有效碼"]))
                {
                    string paramIn =  Request["版位有效碼"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(版位).GetProperty("版位有效碼").PropertyType);
                    if (item.版位有效碼 != paramInValue)
                    {
                    item.版位有效碼 = paramInValue;
                    }
                }

                // The last-modified account and time are set only from the request; this method
                // does not fill them in itself.
                if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    string paramIn =  Request["最後修改資料帳戶"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(版位).GetProperty("最後修改資料帳戶").PropertyType);
                    if (item.最後修改資料帳戶 != paramInValue)
                    {
                    item.最後修改資料帳戶 = paramInValue;
                    }
                }

                if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    string paramIn =  Request["最後修改資料時間"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(版位).GetProperty("最後修改資料時間").PropertyType);
                    if (item.最後修改資料時間 != paramInValue)
                    {
                    item.最後修改資料時間 = paramInValue;
                    }
                }

                // One save writes the row back after all fields have been applied.
                await item.SaveAsync();

                var ajaxDone = new AjaxDone() { message = "操作成功", statusCode = "200", callbackType = "closeCurrent", rel = "版位", navTabId = "版位" };
                ViewBag.AjaxDone = ajaxDone;

                // The JSON carries statusCode "200" and closeCurrent, which the calling page
                // reads.
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // statusCode "500" travels inside the JSON body only, and the caught exception's
                // details are not included.
                var ajaxDone = new AjaxDone() { message = "操作失敗", statusCode = "500" };
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }

    }


}
