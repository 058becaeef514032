/*
 * Two MVC actions that load one 議題_關鍵字組合 row, picked by the 議題_關鍵字組合_ID request value. The first
 * passes the row to an edit view. The second copies the non-empty request fields onto the row,
 * saves it, and answers with an AjaxDone JSON object. Both actions first check the session and
 * return the timeout content if no one is logged in. Both build the same query and throw when the
 * id is absent or matches no row.
 */
using System;
using System.Linq;
using Bamboo.BSTL.Extension;

namespace CMSWeb.Controllers {
    public partial class HomeController
    {
        [System.Web.Mvc.RouteAttribute("議題_關鍵字組合_ItemUpdate")]
        public virtual async System.Threading.Tasks.Task<System.Web.Mvc.ActionResult> 議題_關鍵字組合_ItemUpdate()
        {
            var ret = new ItemReturn<CMSWeb.DB.CMS.議題_關鍵字組合>();

            // session time out
            if(!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
	        {
                var query = AsyncPoco.Sql.Builder;
                // The WHERE 1=1 clause lets the id filter be appended with a leading AND.
                query.Append($@"
SELECT *
    FROM [{"議題_關鍵字組合"}] 
    WHERE 1=1
");
                // An id is required, so a request without one throws instead of fetching every
                // row. int.Parse throws a FormatException on a value such as "abc".
                if( Request["議題_關鍵字組合_ID"].Nullify() != null )
                {
                    query.Append($" AND {"議題_關鍵字組合_ID"}=@0",int.Parse( Request["議題_關鍵字組合_ID"]));
                }else{
                    throw new InvalidOperationException("議題_關鍵字組合_ID");
                }
                query.Append($"ORDER BY {"議題_關鍵字組合_ID"} DESC");

                var db = CMSWeb.DB.CMS.CMS.GetInstance();

                var items = await db.FetchAsync<CMSWeb.DB.CMS.議題_關鍵字組合>(query);
                // Filtering by id normally yields zero or one row. Zero rows throws. Otherwise
                // First takes the top row of the descending order.
                if(!items.Any()){
                    throw new InvalidOperationException("議題_關鍵字組合_ID");
                }
                var item = items.First();

                ViewBag.Item = new ItemReturn<CMSWeb.DB.CMS.議題_關鍵字組合>{
                    Item = item,
                    Key = "議題_關鍵字組合_ID",
                };


                // The catch block only rethrows, so errors here surface as ordinary MVC exceptions
                // rather than JSON.
                return View(MVC.Home.Views.議題_關鍵字組合_ItemUpdate);
           }
           catch (Exception)
           {
                throw;
           }
        }
        [System.Web.Mvc.RouteAttribute("議題_關鍵字組合_ItemUpdateDone")]
        public virtual async System.Threading.Tasks.Task<System.Web.Mvc.ActionResult> 議題_關鍵字組合_ItemUpdateDone()
        {
            var ret = new ItemReturn<CMSWeb.DB.CMS.議題_關鍵字組合>();

            // session time out
            if(!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
	        {
                var query = AsyncPoco.Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{"議題_關鍵字組合"}] 
    WHERE 1=1
");
                if( Request["議題_關鍵字組合_ID"].Nullify() != null )
                {
                    // This is the same lookup as the edit action, so the row being edited is
                    // re-read from the database before the form values are applied.
                    query.Append($" AND {"議題_關鍵字組合_ID"}=@0",int.Parse( Request["議題_關鍵字組合_ID"]));
                }else{
                    throw new InvalidOperationException("議題_關鍵字組合_ID");
                }
                query.Append($"ORDER BY {"議題_關鍵字組合_ID"} DESC");

                var db = CMSWeb.DB.CMS.CMS.GetInstance();

                var items = await db.FetchAsync<CMSWeb.DB.CMS.議題_關鍵字組合>(query);
                if(!items.Any()){
                    throw new InvalidOperationException("議題_關鍵字組合_ID");
                }
                var item = items.First();

                //
                // 更新
                //
                
            if(!string.IsNullOrEmpty(Request["組別_ID"])) { 
                   string paramIn = Request["組別_ID"];
                   // The string is converted to the property's declared type, found by reflection.
                   // For example, "5" becomes an int for an int column, so the dynamic comparison
                   // below compares typed values, not text.
                   dynamic paramInValue = CMSWeb._Code.CMSUtils.StringToTypedValue(paramIn, typeof (CMSWeb.DB.CMS.議題_關鍵字組合).GetProperty("組別_ID").PropertyType);
                    if( item.組別_ID !=  paramInValue)
                    {
                        item.組別_ID  = paramInValue;
                    }
                }
            
            if(!string.IsNullOrEmpty(Request["關鍵字_ID"])) { 
                   string paramIn = Request["關鍵字_ID"];
                   dynamic paramInValue = CMSWeb._Code.CMSUtils.StringToTypedValue(paramIn, typeof (CMSWeb.DB.CMS.議題_關鍵字組合).GetProperty("關鍵字_ID").PropertyType);
                    if( item.關鍵字_ID !=  paramInValue)
                    {
                        item.關鍵字_ID  = paramInValue;
                    }
                }
            
            if(!string.IsNullOrEmpty(Request["最後修改資料帳戶"])) { 
                   string paramIn = Request["最後修改資料帳戶"];
                   dynamic paramInValue = CMSWeb._Code.CMSUtils.StringToTypedValue(paramIn, typeof (CMSWeb.DB.CMS.議題_關鍵字組合).GetProperty("最後修改資料帳戶").PropertyType);
                    if( item.最後修改資料帳戶 !=  paramInValue)
                    {
                        item.最後修改資料帳戶  = paramInValue;
                    }
                }
            
            // The modification time is taken from the request as given and is set only when the
            // form sends it.
            if(!string.IsNullOrEmpty(Request["最後修改資料時間"])) { 
                   string paramIn = Request["最後修改資料時間"];
                   dynamic paramInValue = CMSWeb._Code.CMSUtils.StringToTypedValue(paramIn, typeof (CMSWeb.DB.CMS.議題_關鍵字組合).GetProperty("最後修改資料時間").PropertyType);
                    if( item.最後修改資料時間 !=  paramInValue)
                    {
                        item.最後修改資料時間  = paramInValue;
                    }
                }
     
                // All changed properties are persisted in one save after every field has been
                // applied.
                await item.SaveAsync();

                var ajaxDone = new _Code.Models.AjaxDone{
                   message = "操作成功",
                   statusCode = "200", 
                   callbackType = "closeCurrent",
                   rel = "議題_關鍵字組合",
                   navTabId = "議題_關鍵字組合"
                };
                ViewBag.AjaxDone = ajaxDone;
                // The client reads statusCode, callbackType and navTabId from this JSON body to
                // close the dialog and refresh the 議題_關鍵字組合 tab.
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");

           }
           catch (Exception)
           {
                // Any failure lands here, including a missing or non-numeric id, a missing row, a
                // conversion error or a failed save. It is reported as a generic 500 status
                // message with no detail.
                var ajaxDone = new _Code.Models.AjaxDone{
                   message = "操作失敗",
                   statusCode = "500", 
                };
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
           }
        }
    }
}
