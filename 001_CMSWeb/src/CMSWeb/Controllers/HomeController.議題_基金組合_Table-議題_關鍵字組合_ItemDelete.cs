/*
 * Serves the admin grid for the 議題_基金組合 table and the add and delete actions for 議題_關鍵字組合 rows, as
 * parts of the partial HomeController. The table action builds an AsyncPoco SQL query from
 * optional request filters and a whitelisted sort. It then either pages that query or fetches
 * every row, and passes the result to its view through ViewBag. The add and delete actions return
 * a JSON AjaxDone object instead of a view, with statusCode 200 on success and 500 for any
 * exception. Every action except 議題_基金組合_TableSearch first checks the session login and returns
 * retAjaxTimeout when that check fails.
 */
using CMSWeb._Code;
using CMSWeb._Code.Models;
using CMSWeb.DB.CMS;
using fastJSON;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using AsyncPoco;
using Bamboo.BSTL.Extension;
using System.Collections.Generic;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
// 議題_基金組合_Table

        [Route("議題_基金組合_Table")]
        public virtual async Task<ActionResult> 議題_基金組合_Table()
        {
            TableReturn<議題_基金組合> ret = new TableReturn<議題_基金組合>();

            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
               
int param_CurrentPage = Request["pageNum"].ParseInt(1); // default is page 1
int param_ItemsPerPage = Request["numPerPage"].ParseInt(20); // default is 20 items per page
Sql query = Sql.Builder;
// WHERE 1=1 lets each optional filter below be appended the same way as an AND clause, whether or
// not another filter came before it.
query.Append($@"
SELECT *
    FROM [{"議題_基金組合"}] 
    WHERE 1=1
");
// A filter is added only when its request value is non-null after Nullify. The value is bound as a
// parameter, and AsyncPoco numbers @0 per appended segment, so several filters each bind their own
// argument.
if (Request["議題_基金組合_ID"].Nullify() != null)
{
    query.Append($" AND [{"議題_基金組合"}].{"議題_基金組合_ID"}=@0", Request["議題_基金組合_ID"]);
}
if (Request["組別_ID"].Nullify() != null)
{
    query.Append($" AND [{"議題_基金組合"}].{"組別_ID"}=@0", Request["組別_ID"]);
}
if (Request["FUNDCODE"].Nullify() != null)
{
    query.Append($" AND [{"議題_基金組合"}].{"FUNDCODE"}=@0", Request["FUNDCODE"]);
}
if (Request["最後修改資料帳戶"].Nullify() != null)
{
    query.Append($" AND [{"議題_基金組合"}].{"最後修改資料帳戶"}=@0", Request["最後修改資料帳戶"]);
}
if (Request["最後修改資料時間"].Nullify() != null)
{
    query.Append($" AND [{"議題_基金組合"}].{"最後修改資料時間"}=@0", Request["最後修改資料時間"]);
}
// Both sort values are handed to the view as received, before they are checked below.
string orderDirection = Request["orderDirection"] ?? "";
string orderField = Request["orderField"] ?? "";
ViewBag.orderDirection =orderDirection;
ViewBag.orderField =orderField;
// An ORDER BY is added only for the exact lowercase strings asc or desc together with one of the
// five listed column names. Any other combination leaves the query unsorted, so the request's text
// is not placed in the SQL.
if (orderDirection == "asc" || orderDirection == "desc")
{
    if (Request["orderField"] == "議題_基金組合_ID")
    {
        query.Append($"ORDER BY {"議題_基金組合_ID"} {orderDirection.ToUpper()}");
    }
    if (Request["orderField"] == "組別_ID")
    {
        query.Append($"ORDER BY {"組別_ID"} {orderDirection.ToUpper()}");
    }
    if (Request["orderField"] == "FUNDCODE")
    {
        query.Append($"ORDER BY {"FUNDCODE"} {orderDirection.ToUpper()}");
    }
    if (Request["orderField"] == "最後修改資料帳戶")
    {
        query.Append($"ORDER BY {"最後修改資料帳戶"} {orderDirection.ToUpper()}");
    }
    if (Request["orderField"] == "最後修改資料時間")
    {
        query.Append($"ORDER BY {"最後修改資料時間"} {orderDirection.ToUpper()}");
    }
}
                CMS db = CMS.GetInstance();
                // With pageNum=3 and numPerPage=20, PageAsync returns rows 41 to 60 plus the
                // totals. A pageNum of -1 instead fetches every matching row and leaves
                // PagingThumb and TableInfo unset.
                if (param_CurrentPage != -1)
                {
                    var page = await db.PageAsync<議題_基金組合>(param_CurrentPage, param_ItemsPerPage, query);
                    ret.Items = page.Items;

                    ret.PagingThumb = new PageInfo
                    {
                        CurrentPage = page.CurrentPage,
                        ItemsPerPage = page.ItemsPerPage,
                        TotalItems = page.TotalItems,
                        TotalPages = page.TotalPages,
                    };

                    ret.TableInfo = new TableInfo();
                    ret.TableInfo.PageNumber = page.CurrentPage;
                    ret.TableInfo.NumberPerPage = page.ItemsPerPage;
                }
                else if (param_CurrentPage == -1)
                {
                    ret.Items = await db.FetchAsync<議題_基金組合>(query);
                }
                // Key records the primary-key column name next to the rows handed to the view.
                ret.Key = "議題_基金組合_ID";
                ViewBag.Table = ret;
            }
            catch (Exception ex)
            {
                throw;
            }
           
            return View(MVC.Home.Views.議題_基金組合_Table);
        }


// 議題_基金組合_TableSearch

        [Route("議題_基金組合_TableSearch")]
        public virtual async Task<ActionResult> 議題_基金組合_TableSearch()
        {
            return View(MVC.Home.Views.議題_基金組合_TableSearch);
        }

// 議題_關鍵字組合_ItemAdd

        [Route("議題_關鍵字組合_ItemAdd")]
        public virtual async Task<ActionResult> 議題_關鍵字組合_ItemAdd()
        {
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            return View(MVC.Home.Views.議題_關鍵字組合_ItemAdd);
        }

        [Route("議題_關鍵字組合_ItemAddDone")]
        public virtual async Task<ActionResult> 議題_關鍵字組合_ItemAddDone()
        {
            ItemReturn<議題_關鍵字組合> ret = new ItemReturn<議題_關鍵字組合>();
           
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                
                
                var item = new 議題_關鍵字組合();
                // OnLoaded runs before the request values are copied in, so any values it sets
                // remain for the fields that the request leaves empty.
                item.OnLoaded();
                if (!string.IsNullOrEmpty(Request[nameof(item.組別_ID)]))
                {
	                string paramIn = Request[nameof(item.組別_ID)];
		            // The request string is converted to the property's own type, found by
		            // reflection, and assigned through dynamic, so the same block serves any
		            // column type. The assignment happens only when the converted value differs
		            // from the current one.
		            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(議題_關鍵字組合).GetProperty(nameof(item.組別_ID)).PropertyType);
	                if (item.組別_ID != paramInValue)
	                {
	                    item.組別_ID = paramInValue;
	                }
                }
                
                
                // Same conversion and conditional assignment as above, for 關鍵字_ID.
                if (!string.IsNullOrEmpty(Request[nameof(item.關鍵字_ID)]))
                {
	                string paramIn = Request[nameof(item.關鍵字_ID)];
		            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(議題_關鍵字組合).GetProperty(nameof(item.關鍵字_ID)).PropertyType);
	                if (item.關鍵字_ID != paramInValue)
	                {
	                    item.關鍵字_ID = paramInValue;
	                }
                }
                
                
                if (!string.IsNullOrEmpty(Request[nameof(item.最後修改資料帳戶)]))
                {
	                string paramIn = Request[nameof(item.最後修改資料帳戶)];
		            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(議題_關鍵字組合).GetProperty(nameof(item.最後修改資料帳戶)).PropertyType);
	                if (item.最後修改資料帳戶 != paramInValue)
	                {
	                    item.最後修改資料帳戶 = paramInValue;
	                }
                }
                
                
                // Same pattern for the timestamp; an unparsable value would throw inside the
                // conversion and end in the 500 reply.
                if (!string.IsNullOrEmpty(Request[nameof(item.最後修改資料時間)]))
                {
	                string paramIn = Request[nameof(item.最後修改資料時間)];
		            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(議題_關鍵字組合).GetProperty(nameof(item.最後修改資料時間)).PropertyType);
	                if (item.最後修改資料時間 != paramInValue)
	                {
	                    item.最後修改資料時間 = paramInValue;
	                }
                }
                
                
                
                // The new row is written with whatever the four blocks above set; 議題_關鍵字組合_ID is
                // not read from the request.
                await item.SaveAsync();

                // The success JSON sends callbackType closeCurrent and the rel and navTabId names
                // back to the client.
                AjaxDone ajaxDone = new AjaxDone
                {
                    message = "操作成功" ,
                    statusCode = "200",
                    callbackType = "closeCurrent" ,
                    rel = "議題_關鍵字組合",
                    navTabId = "議題_關鍵字組合",
                };
                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception ex)
            {
                // Any exception, from conversion or from saving, produces this generic 500
                // message, and the exception details are not included in the reply.
                AjaxDone ajaxDone = new AjaxDone
                {
                    message = "操作失敗" ,
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }

// 議題_關鍵字組合_ItemDelete

        [HttpPost, ValidateAntiForgeryToken]
        [Route("議題_關鍵字組合_ItemDeleteDone")]
        public virtual async Task<ActionResult> 議題_關鍵字組合_ItemDelete()
        {
            
            ItemReturn<議題_關鍵字組合> ret = new ItemReturn<議題_關鍵字組合>();
           
            // This action accepts only a POST carrying a valid anti-forgery token, on the
            // ItemDeleteDone route.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
	
                Sql query = Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{"議題_關鍵字組合"}] 
    WHERE 1=1
");
                // The ID is required. A missing ID throws InvalidOperationException, and a
                // non-numeric ID makes int.Parse throw FormatException; both end in the 500 reply.
                if (Request["議題_關鍵字組合_ID"].Nullify() != null)
                {
                    query.Append($" AND {"議題_關鍵字組合_ID"}=@0", int.Parse(Request["議題_關鍵字組合_ID"]));
                }
				else
				{
					throw new InvalidOperationException("議題_關鍵字組合_ID");
				}
                query.Append($"ORDER BY {"議題_關鍵字組合_ID"} DESC");
                CMS db = CMS.GetInstance();
                List<議題_關鍵字組合> items = await db.FetchAsync<議題_關鍵字組合>(query);
                // An ID that matches no row is handled the same way as a missing ID.
                if (!items.Any())
                {
                    throw new InvalidOperationException("議題_關鍵字組合_ID");
                }

                // Only the first fetched row is deleted.
                議題_關鍵字組合 item = items.First();
                await item.DeleteAsync();

                AjaxDone ajaxDone = new AjaxDone
                {
                    message = "操作成功" ,
                    statusCode = "200",
                    rel = "議題_關鍵字組合",
                    navTabId = "議題_關鍵字組合",
                };
                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception ex)
            {
                // Failures from missing, bad or unknown IDs and from DeleteAsync all produce the
                // same 500 message.
                AjaxDone ajaxDone = new AjaxDone
                {
                    message = "操作失敗" ,
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }
    }
}
