/*
 * Serves list, search, add and delete endpoints for keyword and keyword-group data in the CMS back
 * office. The keyword table action builds a filtered, optionally sorted AsyncPoco query from
 * request fields. It then either pages that query or fetches every row, and hands the result to
 * its view through ViewBag. The keyword-group add and delete actions write to the database and
 * answer with a JSON AjaxDone object: 200 on success, 500 when any exception is raised. Every
 * action except the search view first checks the session login and returns the timeout content
 * when not logged in.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;

using Bamboo.BSTL.Extension;
using AsyncPoco;


namespace CMSWeb.Controllers
{
	public partial class HomeController : Controller
	{

		[Route("關鍵字_Table")]
		public virtual async Task<ActionResult> 關鍵字_Table()
		{
			var ret = new TableReturn<DB.CMS.關鍵字>();
			if ( !_Code.SessionObj.GetInstance().IsLogged() )
				return Content(retAjaxTimeout);

			try
			{
				// pageNum and numPerPage are parsed with 1 and 20 passed as fallbacks; a page
				// number of -1 later switches to fetching all rows.
				int param_CurrentPage = Request["pageNum"].ParseInt(1);
				int param_ItemsPerPage = Request["numPerPage"].ParseInt(20);

				// WHERE 1=1 lets each optional filter below be appended as an AND clause,
				// whichever subset of filters is present.
				Sql query = Sql.Builder
				.Append($@"
SELECT *
    FROM [{DB.CMS.關鍵字.TableName}] 
    WHERE 1=1
");
				// A filter is added only when Nullify of its request value is non-null. AsyncPoco
				// renumbers each Append's own @0, so several filters can reuse that placeholder
				// name.
				if (Request["關鍵字_ID"].Nullify() != null) {
					query.Append($" AND [{DB.CMS.關鍵字.TableName}].{DB.CMS.關鍵字.Columns.關鍵字_ID}=@0", Request["關鍵字_ID"]);
				}
				if (Request["關鍵字群組_ID"].Nullify() != null) {
					query.Append($" AND [{DB.CMS.關鍵字.TableName}].{DB.CMS.關鍵字.Columns.關鍵字群組_ID}=@0", Request["關鍵字群組_ID"]);
				}
				if (Request["關鍵字詞"].Nullify() != null) {
					// Keyword text matches as a substring, so abc matches xabcy. The last-modified
					// account filter works the same way, while the other fields require equality.
					query.Append($" AND [{DB.CMS.關鍵字.TableName}].{DB.CMS.關鍵字.Columns.關鍵字詞} like N'%' + @0 + N'%'", Request["關鍵字詞"]);
				}
				if (Request["內容描述"].Nullify() != null) {
					query.Append($" AND [{DB.CMS.關鍵字.TableName}].{DB.CMS.關鍵字.Columns.內容描述}=@0", Request["內容描述"]);
				}
				if (Request["有效碼"].Nullify() != null) {
					query.Append($" AND [{DB.CMS.關鍵字.TableName}].{DB.CMS.關鍵字.Columns.有效碼}=@0", Request["有效碼"]);
				}
				if (Request["最後修改資料帳戶"].Nullify() != null) {
					query.Append($" AND [{DB.CMS.關鍵字.TableName}].{DB.CMS.關鍵字.Columns.最後修改資料帳戶} like N'%' + @0 + N'%'", Request["最後修改資料帳戶"]);
				}
				if (Request["最後修改資料時間"].Nullify() != null) {
					query.Append($" AND [{DB.CMS.關鍵字.TableName}].{DB.CMS.關鍵字.Columns.最後修改資料時間}=@0", Request["最後修改資料時間"]);
				}

				// The sort settings are passed to the view through ViewBag even when they are not
				// applied to the query.
				var orderDirection = Request["orderDirection"] ?? "";
				var orderField = Request["orderField"] ?? "";
				ViewBag.orderDirection = orderDirection;
				ViewBag.orderField = orderField;

				// ORDER BY is added only when the direction is exactly asc or desc and orderField
				// equals one of the listed column names; otherwise no ordering is requested.
				if (orderDirection == "asc" || orderDirection == "desc")
				{
					if (Request["orderField"] == "關鍵字_ID") {
						query.Append( $"ORDER BY {DB.CMS.關鍵字.Columns.關鍵字_ID} {orderDirection.ToUpper()}" );
					}
					if (Request["orderField"] == "關鍵字群組_ID") {
						query.Append( $"ORDER BY {DB.CMS.關鍵字.Columns.關鍵字群組_ID} {orderDirection.ToUpper()}" );
					}
					if (Request["orderField"] == "關鍵字詞") {
						query.Append( $"ORDER BY {DB.CMS.關鍵字.Columns.關鍵字詞} {orderDirection.ToUpper()}" );
					}
					if (Request["orderField"] == "內容描述") {
						query.Append( $"ORDER BY {DB.CMS.關鍵字.Columns.內容描述} {orderDirection.ToUpper()}" );
					}
					if (Request["orderField"] == "有效碼") {
						query.Append( $"ORDER BY {DB.CMS.關鍵字.Columns.有效碼} {orderDirection.ToUpper()}" );
					}
					if (Request["orderField"] == "最後修改資料帳戶") {
						query.Append( $"ORDER BY {DB.CMS.關鍵字.Columns.最後修改資料帳戶} {orderDirection.ToUpper()}" );
					}
					if (Request["orderField"] == "最後修改資料時間") {
						query.Append( $"ORDER BY {DB.CMS.關鍵字.Columns.最後修改資料時間} {orderDirection.ToUpper()}" );
					}
				}

				DB.CMS.CMS db = DB.CMS.CMS.GetInstance();

				// AsyncPoco pages are 1-based, so pageNum 3 with numPerPage 20 returns rows 41 to
				// 60. Its totals are copied into PagingThumb and TableInfo.
				if (param_CurrentPage != -1) {
					var page = await db.PageAsync<DB.CMS.關鍵字>(param_CurrentPage, param_ItemsPerPage, query);

					ret.Items = page.Items;
					ret.PagingThumb = new PageInfo{
						CurrentPage = page.CurrentPage,
						ItemsPerPage = page.ItemsPerPage,
						TotalItems = page.TotalItems,
						TotalPages = page.TotalPages
					};
					ret.TableInfo = new TableInfo();
					ret.TableInfo.PageNumber = page.CurrentPage;
					ret.TableInfo.NumberPerPage = page.ItemsPerPage;
				}
				else if (param_CurrentPage == -1) {
					// A page number of -1 returns every matching row and leaves PagingThumb and
					// TableInfo unset.
					ret.Items = await db.FetchAsync<DB.CMS.關鍵字>(query);
				}

				// Key holds the ID column name for the view.
				ret.Key = "關鍵字_ID";
				ViewBag.Table = ret;

			} catch (Exception) {
				throw;
			}

			return View(MVC.Home.Views.關鍵字_Table);
		}

		[Route("關鍵字_TableSearch")]
		public virtual async Task<ActionResult> 關鍵字_TableSearch()
		{
			// Renders the search form view without querying any data.
			return View(MVC.Home.Views.關鍵字_TableSearch);
		}

	}
}



namespace CMSWeb.Controllers
{
	public partial class HomeController : Controller
	{
		[Route("關鍵字群組_ItemAdd")]
		public virtual async Task<ActionResult> 關鍵字群組_ItemAdd()
		{
			// Renders the empty add form once the login check passes.
			if ( !_Code.SessionObj.GetInstance().IsLogged() )
				return Content(retAjaxTimeout);

			return View(MVC.Home.Views.關鍵字群組_ItemAdd);
		}

		[Route("關鍵字群組_ItemAddDone")]
		public virtual async Task<ActionResult> 關鍵字群組_ItemAddDone()
		{
			var ret = new ItemReturn<DB.CMS.關鍵字群組>();
			if ( !_Code.SessionObj.GetInstance().IsLogged() )
				return Content(retAjaxTimeout);

			try
			{
				DB.CMS.關鍵字群組 item = new DB.CMS.關鍵字群組();
				item.OnLoaded();

				// Only non-empty request fields are converted by StringToTypedValue to the
				// property's type and assigned. Empty fields leave the new object's values as
				// OnLoaded set them.
				if(!string.IsNullOrEmpty(Request["名稱"])) {
					string paramIn = Request["名稱"];
					dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.關鍵字群組).GetProperty("名稱").PropertyType);
					if (item.名稱 != paramInValue) {
						item.名稱 = (string) paramInValue;
					}
				}
				if(!string.IsNullOrEmpty(Request["最後修改資料帳戶"])) {
					string paramIn = Request["最後修改資料帳戶"];
					dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.關鍵字群組).GetProperty("最後修改資料帳戶").PropertyType);
					if (item.最後修改資料帳戶 != paramInValue) {
						item.最後修改資料帳戶 = (string) paramInValue;
					}
				}
				if(!string.IsNullOrEmpty(Request["最後修改資料時間"])) {
					string paramIn = Request["最後修改資料時間"];
					dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.關鍵字群組).GetProperty("最後修改資料時間").PropertyType);
					if (item.最後修改資料時間 != paramInValue) {
						item.最後修改資料時間 = (DateTime?) paramInValue;
					}
				}
				// SaveAsync inserts the new row, and any failure falls through to the 500
				// response.
				await item.SaveAsync();

				// closeCurrent, rel and navTabId are returned to the client alongside the success
				// message.
				_Code.Models.AjaxDone ajaxDone = new _Code.Models.AjaxDone {
					message = "操作成功",
					statusCode = "200",
					callbackType = "closeCurrent",
					rel = "關鍵字群組",
					navTabId = "關鍵字群組"
				};

				ViewBag.AjaxDone = ajaxDone;

				return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");

			} catch (Exception) {
				// Any exception, such as a failed conversion or a failed save, yields this 500
				// JSON status.
				_Code.Models.AjaxDone ajaxDone = new _Code.Models.AjaxDone {
					message = "操作失敗",
					statusCode = "500"
				};
				return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
			}
		}
	}
}



namespace CMSWeb.Controllers
{
	public partial class HomeController : Controller
	{
		/// <summary>
		/// Accepts only POSTs to the _ItemDeleteDone route that carry a valid anti-forgery token.
		/// </summary>
		[HttpPost, ValidateAntiForgeryToken]
		[Route("關鍵字群組_ItemDeleteDone")]
		public virtual async Task<ActionResult> 關鍵字群組_ItemDelete()
		{
			var ret = new ItemReturn<DB.CMS.關鍵字群組>();
			if ( !_Code.SessionObj.GetInstance().IsLogged() )
				return Content(retAjaxTimeout);

			try
			{
				Sql query = Sql.Builder
				.Append($@"
SELECT *
    FROM [{DB.CMS.關鍵字群組.TableName}] 
    WHERE 1=1
");

				// A missing ID throws, and a non-integer ID makes int.Parse throw; both cases end
				// in the 500 response below.
				if (Request["關鍵字群組_ID"].Nullify() != null) {
					query.Append($" AND {DB.CMS.關鍵字群組.PrimaryKey}=@0", int.Parse(Request["關鍵字群組_ID"]));
				} else {
					throw new InvalidOperationException(DB.CMS.關鍵字群組.PrimaryKey);
				}
				query.Append( $"ORDER BY {DB.CMS.關鍵字群組.PrimaryKey} DESC" );

				DB.CMS.CMS db = DB.CMS.CMS.GetInstance();

				var items = await db.FetchAsync<DB.CMS.關鍵字群組>(query);

				// When no row matches, an exception is thrown, so deleting an absent group reports
				// failure instead of success.
				if (!items.Any()) {
					throw new InvalidOperationException(DB.CMS.關鍵字群組.PrimaryKey);
				}
				// Only the first fetched row is deleted.
				DB.CMS.關鍵字群組 item = items.First();

				await item.DeleteAsync();

				var ajaxDone = new _Code.Models.AjaxDone {
					message = "操作成功",
					statusCode = "200",
					rel = "關鍵字群組",
					navTabId = "關鍵字群組"
				};

				ViewBag.AjaxDone = ajaxDone;

				return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");

			} catch (Exception) {
				// Every failure path, including a missing ID, a bad ID or a missing row, returns
				// this same 500 JSON.
				var ajaxDone = new _Code.Models.AjaxDone {
					message = "操作失敗",
					statusCode = "500"
				};
				return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
			}
		}
	}
}
