/*
 * Handles a logged-in user's AJAX request to update one 研報 record. It loads the row whose primary
 * key equals the posted 研報_ID and overwrites each field for which the request carries a non-empty
 * value. It then saves the row and answers with a JSON AjaxDone status. Queries go through
 * AsyncPoco's Sql builder on the CMS instance, and each value is typed per property by
 * CMSUtils.StringToTypedValue before assignment. Any exception in the update path becomes a
 * 500-status JSON reply, while a missing login returns the timeout content before any query runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Bamboo.BSTL.Extension;
using CMSWeb.DB.CMS;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using System.Threading.Tasks;
using AsyncPoco;
using fastJSON;



namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        #region （異步方法）更新主檔

        /// <summary>
        /// All inputs are read through the Request indexer, so fields may come from the query
        /// string or the posted form without a model binder.
        /// </summary>
        [Route("研報_ItemUpdateDone")]
        public virtual async Task<ActionResult> 研報_ItemUpdateDone()
        {
            var ret = new ItemReturn<研報>();

            // The login check sits before the try block, so a timeout answers with retAjaxTimeout
            // content rather than the JSON failure object.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                // WHERE 1=1 lets every later filter start with AND. Table and key names are
                // formatted into the SQL text, while the ID value is passed separately as the @0
                // parameter.
                var query =
                    Sql.Builder.Append(string.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", 研報.TableName));

                // The ID is required. A missing 研報_ID throws, and a non-numeric one fails in
                // int.Parse. Either way the catch below returns 操作失敗.
                if (Request["研報_ID"].Nullify() != null)
                {
                    query.Append(string.Format(" AND {0}=@0", 研報.PrimaryKey), int.Parse(Request["研報_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("研報_ID");
                }

                // Rows are sorted by the primary key in descending order, which decides which row
                // First() picks below.
                query.Append(string.Format("ORDER BY {0} DESC", 研報.PrimaryKey));


                var db = CMS.GetInstance();

                List<研報> items = await db.FetchAsync<研報>(query);

                // An ID that matches no row is handled like a missing ID and ends in the failure
                // reply.
                if (!items.Any())
                {
                    throw new InvalidOperationException("研報_ID");
                }

                // Only the first row of the key-filtered result is edited and saved.
                研報 item = items.First();
                
                // Every block below follows one rule: a field is changed only when its request
                // value is non-empty, so omitted or blank inputs keep the stored value and cannot
                // clear it. The string is typed from the property's declared type found by
                // reflection, compared dynamically, and cast to the property type on assignment,
                // e.g. string here, DateTime? for dates, int? for counters.
                if (!string.IsNullOrEmpty(Request["研報標題"]))
                {
                    string paramIn = Request["研報標題"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("研報標題").PropertyType);
                    
                    if (item.研報標題 != paramInValue) 
                    {
                        item.研報標題 = (string)(paramInValue);
                    }
                    
                    
                }
                
                if (!string.IsNullOrEmpty(Request["研報摘要"]))
                {
                    string paramIn = Request["研報摘要"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("研報摘要").PropertyType);
                    
                    if (item.研報摘要 != paramInValue) 
                    {
                        item.研報摘要 = (string)(paramInValue);
                    }
                    
                    
                }
                
                if (!string.IsNullOrEmpty(Request["提供單位"]))
                {
                    string paramIn = Request["提供單位"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("提供單位").PropertyType);
                    
                    if (item.提供單位 != paramInValue) 
                    {
                        item.提供單位 = (string)(paramInValue);
                    }
                    
                    
                }
                
                if (!string.IsNullOrEmpty(Request["實體檔案"]))
                {
                    string paramIn = Request["實體檔案"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("實體檔案").PropertyType);
                    
                    if (item.實體檔案 != paramInValue) 
                    {
                        item.實體檔案 = (string)(paramInValue);
                    }
                    
                    
                }
                
                // Date fields take the typed value as DateTime?. If the cast throws, the update
                // stops before saving and the failure reply is returned.
                if (!string.IsNullOrEmpty(Request["開始日期"]))
                {
                    string paramIn = Request["開始日期"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("開始日期").PropertyType);
                    
                    if (item.開始日期 != paramInValue) 
                    {
                        item.開始日期 = (DateTime?)(paramInValue);
                    }
                    
                    
                }
                
                if (!string.IsNullOrEmpty(Request["結束日期"]))
                {
                    string paramIn = Request["結束日期"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("結束日期").PropertyType);
                    
                    if (item.結束日期 != paramInValue) 
                    {
                        item.結束日期 = (DateTime?)(paramInValue);
                    }
                    
                    
                }
                
                // Counter fields are cast to int?, the same way as 實際點閱數 and 有效碼 below.
                if (!string.IsNullOrEmpty(Request["曝光點閱數"]))
                {
                    string paramIn = Request["曝光點閱數"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("曝光點閱數").PropertyType);
                    
                    if (item.曝光點閱數 != paramInValue) 
                    {
                        item.曝光點閱數 = (int?)(paramInValue);
                    }
                    
                    
                }
                
                if (!string.IsNullOrEmpty(Request["實際點閱數"]))
                {
                    string paramIn = Request["實際點閱數"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("實際點閱數").PropertyType);
                    
                    if (item.實際點閱數 != paramInValue) 
                    {
                        item.實際點閱數 = (int?)(paramInValue);
                    }
                    
                    
                }
                
                if (!string.IsNullOrEmpty(Request["有效碼"]))
                {
                    string paramIn = Request["有效碼"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("有效碼").PropertyType);
                    
                    if (item.有效碼 != paramInValue) 
                    {
                        item.有效碼 = (int?)(paramInValue);
                    }
                    
                    
                }
                
                // The last-modified account and time change only when the client sends them.
                // Nothing in this method fills them from the session or the clock.
                if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    string paramIn = Request["最後修改資料帳戶"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("最後修改資料帳戶").PropertyType);
                    
                    if (item.最後修改資料帳戶 != paramInValue) 
                    {
                        item.最後修改資料帳戶 = (string)(paramInValue);
                    }
                    
                    
                }
                
                if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    string paramIn = Request["最後修改資料時間"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(研報).GetProperty("最後修改資料時間").PropertyType);
                    
                    if (item.最後修改資料時間 != paramInValue) 
                    {
                        item.最後修改資料時間 = (DateTime?)(paramInValue);
                    }
                    
                    
                }
                

                // The save runs once, after all fields are applied, so an exception in any field
                // block stops the method before anything is written.
                await item.SaveAsync();

                
				// On success the AjaxDone is stored on ViewBag and also serialized with fastJSON
				// as the application/json body. statusCode is the string "200", not a number.
				ViewBag.AjaxDone = new AjaxDone() { message ="操作成功", statusCode = "200", callbackType ="closeCurrent", rel="研報", navTabId="研報" };
                return Content(JSON.ToJSON(ViewBag.AjaxDone), "application/json");
                
            }
            catch (Exception)
            {
                // Every exception type ends here. The reply carries only message and statusCode
                // "500", with no detail of which step failed.
                var ajaxDone = new AjaxDone() { message ="操作失敗", statusCode = "500"};
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        #endregion
    }
}
