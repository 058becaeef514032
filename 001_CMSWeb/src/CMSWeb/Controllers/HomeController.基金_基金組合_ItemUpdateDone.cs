/*
 * Handles the edit form post for one 基金_基金組合 row. It loads the row named by the posted 基金_基金組合_ID,
 * copies each non-empty posted field onto it, saves it, runs Write_DependentTable, and replies
 * with an AjaxDone JSON object. The login check runs before the try block, so a timed-out session
 * gets retAjaxTimeout rather than a failure JSON. Inside the try, every error gives the same
 * status 500 reply: a missing or non-numeric ID, no matching row, a failed conversion, or a failed
 * save.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using CMSWeb.DB.CMS;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using AsyncPoco;
using Bamboo.BSTL.Extension;
using System.Threading.Tasks;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("基金_基金組合_ItemUpdateDone")]
        public virtual async Task<ActionResult> 基金_基金組合_ItemUpdateDone()
        {
            var ret = new ItemReturn<基金_基金組合>();

            // 登入逾時檢查
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {
                // The WHERE 1=1 lets the ID condition be appended with a leading AND.
                Sql query = Sql.Builder;

                query.Append(String.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", "基金_基金組合"));

                // The ID is required. A non-numeric value such as "abc" makes int.Parse throw,
                // which ends in the 500 reply.
                if (Request["基金_基金組合_ID"].Nullify() != null) {
                    query.Append(String.Format(@" AND {0}=@0", "基金_基金組合_ID"), int.Parse(Request["基金_基金組合_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("基金_基金組合_ID");
                }

                // The ID filter is an equality match, so the DESC order only decides which row
                // First takes if several share the ID.
                query.Append(String.Format("ORDER BY {0} DESC", "基金_基金組合_ID"));

                // sql --> db
                var db = CMS.GetInstance();
                var items = await db.FetchAsync<基金_基金組合>(query);
                // A well-formed ID with no stored row is treated the same as a missing ID.
                if (!items.Any())
                {
                    throw new InvalidOperationException("基金_基金組合_ID");
                }
                
                // 取出結果
                var item = items.First();

                // An absent or empty field leaves the stored value as it is, so this action cannot
                // set a column to empty.
                if (!String.IsNullOrEmpty(Request["組別_ID"]))
                {
                    var paramIn = Request["組別_ID"];
                    // The text is converted using the type found by reflection on the entity
                    // property, so it follows the property's declared type.
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_基金組合).GetProperty("組別_ID").PropertyType);

                    if (item.組別_ID!=paramInValue) {
                        item.組別_ID = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["基金_ID"]))
                {
                    var paramIn = Request["基金_ID"];
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_基金組合).GetProperty("基金_ID").PropertyType);

                    if (item.基金_ID!=paramInValue) {
                        item.基金_ID = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["FUNDCODE"]))
                {
                    var paramIn = Request["FUNDCODE"];
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_基金組合).GetProperty("FUNDCODE").PropertyType);

                    if (item.FUNDCODE!=paramInValue) {
                        item.FUNDCODE = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    var paramIn = Request["最後修改資料帳戶"];
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_基金組合).GetProperty("最後修改資料帳戶").PropertyType);

                    if (item.最後修改資料帳戶!=paramInValue) {
                        item.最後修改資料帳戶 = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    var paramIn = Request["最後修改資料時間"];
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_基金組合).GetProperty("最後修改資料時間").PropertyType);

                    if (item.最後修改資料時間!=paramInValue) {
                        item.最後修改資料時間 = paramInValue;
                    }
                }

                // The bringback fields are applied after the plain fields, so they win. If 組別_ID=3
                // and bringback1.組別_ID=5 are both posted, the row is saved with 5.
                if (!String.IsNullOrEmpty(Request["bringback1.組別_ID"]))
                {
                    var paramIn = Request["bringback1.組別_ID"];
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_基金組合).GetProperty("組別_ID").PropertyType);
                    
                    if (item.組別_ID!=paramInValue)
                    {
                        item.組別_ID = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["bringback2.FundCode"]))
                {
                    var paramIn = Request["bringback2.FundCode"];
                    // bringback2.FundCode is mapped onto the FUNDCODE column, despite the
                    // different capitalisation.
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.基金_基金組合).GetProperty("FUNDCODE").PropertyType);
                    
                    if (item.FUNDCODE!=paramInValue)
                    {
                        item.FUNDCODE = paramInValue;
                    }
                }

                // 執行資料修改

                await item.SaveAsync();
                
                
                // This runs only after SaveAsync has finished. If it throws, the row is already
                // saved, yet the client still gets the 500 reply.
                await item.Write_DependentTable();
                

                AjaxDone ajaxDone = new AjaxDone()
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "基金_基金組合",
                    navTabId = "基金_基金組合",
                };

                ViewBag.AjaxDone = ajaxDone;

                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // The exception is discarded, so the client sees only the generic failure message.
                AjaxDone ajaxDone = new AjaxDone()
                {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }
    }
}
