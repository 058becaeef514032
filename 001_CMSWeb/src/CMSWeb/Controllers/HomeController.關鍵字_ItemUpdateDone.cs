/*
 * Updates one 關鍵字 record from an AJAX post. It requires a logged-in session, loads the row by the
 * posted 關鍵字_ID, and copies each non-empty posted field onto it after converting the string to the
 * property's type. It then saves the row and answers with a JSON AjaxDone status. Any exception
 * inside the try becomes a JSON reply with status 500, including a missing, non-numeric or unknown
 * ID.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using CMSWeb.DB.CMS;
using fastJSON;

namespace CMSWeb.Controllers
{
	public partial class HomeController : Controller
	{
		[Route("關鍵字_ItemUpdateDone")]
		public virtual async Task<ActionResult> 關鍵字_ItemUpdateDone()
		{
			ItemReturn<關鍵字> ret = new ItemReturn<關鍵字>();
			// An expired session gets the timeout content before any database work is done.
			if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
			try
			{
				var query = Sql.Builder;
				query.Append($@"
SELECT *
    FROM [{"關鍵字"}] 
    WHERE 1=1
");
				// The ID is mandatory; int.Parse throws on non-numeric input, and the catch turns
				// that into a 500 reply.
				if (Request["關鍵字_ID"].Nullify() != null)
				{
					query.Append($@" AND {"關鍵字_ID"}=@0", int.Parse(Request["關鍵字_ID"]));
				}
				else
				{
					throw new InvalidOperationException("關鍵字_ID");
				}
				query.Append($"ORDER BY {"關鍵字_ID"} DESC");

				var db = CMS.GetInstance();
				var items = await db.FetchAsync<關鍵字>(query);
				// No matching row is treated as an error rather than an insert.
				if (!items.Any())
				{
					throw new InvalidOperationException("關鍵字_ID");
				}
				var item = items.First();
				// An absent or empty field keeps the stored value, so no column can be cleared to
				// empty through this action.
				if (!String.IsNullOrEmpty(Request["關鍵字群組_ID"]))
				{
					var paramIn = Request["關鍵字群組_ID"];
					var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(關鍵字).GetProperty("關鍵字群組_ID").PropertyType);
					if (item.關鍵字群組_ID != paramInValue)
					{
						item.關鍵字群組_ID = paramInValue;
					}
				}
				if (!String.IsNullOrEmpty(Request["關鍵字詞"]))
				{
					var paramIn = Request["關鍵字詞"];
					var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(關鍵字).GetProperty("關鍵字詞").PropertyType);
					if (item.關鍵字詞 != paramInValue)
					{
						item.關鍵字詞 = paramInValue;
					}
				}
				if (!String.IsNullOrEmpty(Request["內容描述"]))
				{
					var paramIn = Request["內容描述"];
					var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(關鍵字).GetProperty("內容描述").PropertyType);
					if (item.內容描述 != paramInValue)
					{
						item.內容描述 = paramInValue;
					}
				}
				if (!String.IsNullOrEmpty(Request["有效碼"]))
				{
					var paramIn = Request["有效碼"];
					var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(關鍵字).GetProperty("有效碼").PropertyType);
					if (item.有效碼 != paramInValue)
					{
						item.有效碼 = paramInValue;
					}
				}
				if (!String.IsNullOrEmpty(Request["最後修改資料帳戶"]))
				{
					var paramIn = Request["最後修改資料帳戶"];
					var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(關鍵字).GetProperty("最後修改資料帳戶").PropertyType);
					if (item.最後修改資料帳戶 != paramInValue)
					{
						item.最後修改資料帳戶 = paramInValue;
					}
				}
				if (!String.IsNullOrEmpty(Request["最後修改資料時間"]))
				{
					var paramIn = Request["最後修改資料時間"];
					var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(關鍵字).GetProperty("最後修改資料時間").PropertyType);
					if (item.最後修改資料時間 != paramInValue)
					{
						item.最後修改資料時間 = paramInValue;
					}
				}
				// This runs after the plain 關鍵字群組_ID block, so when both are posted the bringback
				// value is the one saved.
				if (!String.IsNullOrEmpty(Request["bringback1.關鍵字群組_ID"]))
				{
					var paramIn = Request["bringback1.關鍵字群組_ID"];
					var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(關鍵字).GetProperty("關鍵字群組_ID").PropertyType);
					if (item.關鍵字群組_ID != paramInValue)
					{
						item.關鍵字群組_ID = paramInValue;
					}
				}

				await item.SaveAsync();
				// statusCode "200" and closeCurrent go to the client together with rel and
				// navTabId.
				var ajaxDone = new AjaxDone {message = "操作成功", statusCode = "200", callbackType = "closeCurrent", rel = "關鍵字", navTabId = "關鍵字"};
				ViewBag.AjaxDone = ajaxDone;
				return Content(JSON.ToJSON(ajaxDone), "application/json");

			}
			catch (Exception)
			{
				var ajaxDone = new AjaxDone {message = "操作失敗", statusCode = "500"};
				return Content(JSON.ToJSON(ajaxDone), "application/json");
			}
        }

	}
}
