/*
 * Loads one 基金_關鍵字組合 row, chosen by the 基金_關鍵字組合_ID request value, and renders the update view
 * with it. Access requires a logged-in session. The row is passed to the view in ViewBag.Item,
 * wrapped together with the table's primary key name.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

using CMSWeb._Code;
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb.DB.CMS;

namespace CMSWeb.Controllers
{
	public partial class HomeController : Controller
	{
		[RouteAttribute("基金_關鍵字組合_ItemUpdate")]
		public async virtual Task<ActionResult> 基金_關鍵字組合_ItemUpdate()
		{
			var ret = new ItemReturn<基金_關鍵字組合>();
			// A session that is not logged in gets the retAjaxTimeout text instead of the view.
			if(!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
			try
			{
				Sql query = Sql.Builder;
				query.Append($@"
SELECT *
    FROM [{基金_關鍵字組合.TableName}] 
    WHERE 1=1
");
				// Without an ID the method throws rather than querying the whole table. A
				// non-numeric ID makes int.Parse throw.
				if (Request["基金_關鍵字組合_ID"].Nullify() != null)
				{
					query.Append($" AND {基金_關鍵字組合.PrimaryKey}=@0", int.Parse(Request["基金_關鍵字組合_ID"]));
				}
				else
				{
					throw new InvalidOperationException(基金_關鍵字組合.PrimaryKey);
				}
				query.Append($"ORDER BY {基金_關鍵字組合.PrimaryKey} DESC");
				CMS db = CMS.GetInstance();
				var items = await db.FetchAsync<基金_關鍵字組合>(query);
				// An ID with no matching row also throws, so the view is only rendered with an
				// item.
				if(!items.Any())
				{
					throw new InvalidOperationException(基金_關鍵字組合.PrimaryKey);
				}
				var item = items.First();
				 ret = new ItemReturn<基金_關鍵字組合>{ Item = item, Key = 基金_關鍵字組合.PrimaryKey };
				ViewBag.Item = ret;
				return View(MVC.Home.Views.基金_關鍵字組合_ItemUpdate);
		    }
		    catch (Exception ) 
		    {			
			    throw;
		    }
		}
	}
}
