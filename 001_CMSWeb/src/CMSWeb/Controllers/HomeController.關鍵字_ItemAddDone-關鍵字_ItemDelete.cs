/*
 * Two AJAX endpoints that create and delete 關鍵字 records. The add action builds a new record and
 * copies each non-empty request field into it, converting the text to that property's type. It
 * then saves the record and replies with a JSON status object. The delete action fetches the
 * record matching the posted 關鍵字_ID, deletes it and replies the same way. Both reply with
 * retAjaxTimeout when the session isn't logged in, and turn any exception into a JSON reply with
 * status 500.
 */
using System; 
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using Bamboo.BSTL.Extension;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("關鍵字_ItemAddDone")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 關鍵字_ItemAddDone()
        {
            var ret = new ItemReturn<DB.CMS.關鍵字>();
            // The login check sits outside the try block, so a logged-out caller gets the timeout
            // payload rather than the 500 failure reply.
            if (!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                var item = new DB.CMS.關鍵字();
                item.OnLoaded();
                
                
                // A field that is missing or empty is skipped, so the new item keeps whatever
                // value it already holds for that property.
                if (!String.IsNullOrEmpty(Request["關鍵字群組_ID"]))
                {
                    string paramIn = Request["關鍵字群組_ID"];
                    // The target type is read by reflection from the matching 關鍵字 property, so the
                    // same conversion call serves every column.
                    dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.關鍵字).GetProperty("關鍵字群組_ID").PropertyType);
                    // The comparison and the assignment are resolved at run time because
                    // paramInValue is dynamic; the property is only written when the converted
                    // value differs.
                    if (item.關鍵字群組_ID != paramInValue)
                    {
                        item.關鍵字群組_ID = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["關鍵字詞"]))
                {
                    string paramIn = Request["關鍵字詞"];
                    dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.關鍵字).GetProperty("關鍵字詞").PropertyType);
                    if (item.關鍵字詞 != paramInValue)
                    {
                        item.關鍵字詞 = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["內容描述"]))
                {
                    string paramIn = Request["內容描述"];
                    dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.關鍵字).GetProperty("內容描述").PropertyType);
                    if (item.內容描述 != paramInValue)
                    {
                        item.內容描述 = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["有效碼"]))
                {
                    string paramIn = Request["有效碼"];
                    dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.關鍵字).GetProperty("有效碼").PropertyType);
                    if (item.有效碼 != paramInValue)
                    {
                        item.有效碼 = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    string paramIn = Request["最後修改資料帳戶"];
                    dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.關鍵字).GetProperty("最後修改資料帳戶").PropertyType);
                    if (item.最後修改資料帳戶 != paramInValue)
                    {
                        item.最後修改資料帳戶 = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    string paramIn = Request["最後修改資料時間"];
                    dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.關鍵字).GetProperty("最後修改資料時間").PropertyType);
                    if (item.最後修改資料時間 != paramInValue)
                    {
                        item.最後修改資料時間 = paramInValue;
                    }
                }
                    //==============================================[關聯資料表]
                    if (!String.IsNullOrEmpty(Request["bringback1.關鍵字群組_ID"]))
                    {
                        // This runs after the plain 關鍵字群組_ID field, so when the request carries
                        // both, for example 3 and 7, the item ends up with 7.
                        string paramIn = Request["bringback1.關鍵字群組_ID"];
                        dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.關鍵字).GetProperty("關鍵字群組_ID").PropertyType);
                        if (item.關鍵字群組_ID != paramInValue)
                        {
                            item.關鍵字群組_ID = paramInValue;
                        }
                    }
                    


                // The record is saved only after all fields are applied; an exception here falls
                // to the catch block and the client gets status 500.
                await item.SaveAsync();
                var ajaxDone = new _Code.Models.AjaxDone()
                                {
                                    message="操作成功", statusCode="200", 
                                    callbackType="closeCurrent", 
                                    rel="關鍵字", 
                                    navTabId="關鍵字"
                                };
                // The same AjaxDone object is stored in ViewBag and also serialized as the JSON
                // response body.
                ViewBag.AjaxDone = ajaxDone;
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception ex)
            {
                // The exception detail is dropped; the client sees only the failure message and
                // status code 500.
                var ajaxDone = new _Code.Models.AjaxDone() { message = "操作失敗", statusCode = "500" };
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }
        
        /// <summary>
        /// Unlike the add action, this one requires a POST carrying an anti-forgery token, and its
        /// route name differs from the method name.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [Route("關鍵字_ItemDeleteDone")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 關鍵字_ItemDelete()
        {
            var ret = new ItemReturn<DB.CMS.關鍵字>();
            if (!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
            
                // WHERE 1=1 lets every later condition be appended with a leading AND.
                AsyncPoco.Sql query = AsyncPoco.Sql.Builder.Append(String.Format(
@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", "關鍵字"));

                if (Request["關鍵字_ID"].Nullify() != null)
                {
                    // The ID is passed as parameter @0 rather than pasted into the SQL text; a
                    // non-numeric value makes int.Parse throw, which ends in the 500 reply.
                    query.Append(String.Format(" AND {0}=@0", "關鍵字_ID"), int.Parse(Request["關鍵字_ID"]));
                }
                else
                {
                    // A request without 關鍵字_ID never reaches the database; the exception is caught
                    // below and answered with status 500.
                    throw new InvalidOperationException("關鍵字_ID");
                }

                query.Append(String.Format("ORDER BY {0} DESC", "關鍵字_ID"));

                var db = DB.CMS.CMS.GetInstance();
                var items = await db.FetchAsync<DB.CMS.關鍵字>(query);
                // No matching row is treated as a failure, giving the 500 reply instead of a
                // silent success.
                if (!items.Any())
                {
                    throw new InvalidOperationException("關鍵字_ID");
                }
                // Results are ordered by 關鍵字_ID descending, so if several rows matched, the one
                // with the highest ID would be deleted.
                var item = items.First();
                
                

                await item.DeleteAsync();
                var ajaxDone = new _Code.Models.AjaxDone() { message = "操作成功", statusCode = "200", 
                                    rel = "關鍵字", 
                                    navTabId = "關鍵字" 
                                };
                ViewBag.AjaxDone = ajaxDone;
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception ex)
            {
                var ajaxDone = new _Code.Models.AjaxDone() { message = "操作失敗", statusCode = "500" };
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }
    }
}
