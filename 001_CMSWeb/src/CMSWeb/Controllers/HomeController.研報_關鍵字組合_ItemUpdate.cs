/*
 * Loads one 研報_關鍵字組合 row chosen by the request's ID and renders the update view with it. A
 * logged-out session gets the timeout content. A missing ID or an ID with no matching row throws
 * InvalidOperationException carrying the key column name.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Bamboo.BSTL;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb.DB.CMS;
using AsyncPoco;
using System.Threading.Tasks;
using System.Web.Routing;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {

        [Route("研報_關鍵字組合_ItemUpdate")]
        public virtual async Task<ActionResult> 研報_關鍵字組合_ItemUpdate()
        {
            var ret = new ItemReturn<研報_關鍵字組合>();

            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                var query = Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{研報_關鍵字組合.TableName}] 
    WHERE 1=1
");
                // Without an ID the query would return every row, so the handler throws instead of
                // showing an arbitrary one.
                if (Request["研報_關鍵字組合_ID"].Nullify() != null)
                {
                    // int.Parse throws FormatException on a non-numeric ID, which propagates to
                    // the caller.
                    query.Append($" AND {研報_關鍵字組合.PrimaryKey}=@0", int.Parse(Request["研報_關鍵字組合_ID"]));
                }
                else
                {
                    throw new InvalidOperationException(研報_關鍵字組合.PrimaryKey);
                }

                query.Append($"ORDER BY {研報_關鍵字組合.PrimaryKey} DESC");

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<研報_關鍵字組合>(query);
                if (!items.Any())
                {
                    throw new InvalidOperationException(研報_關鍵字組合.PrimaryKey);
                }
                var item = items.First();
                // The view receives the row together with the key column name.
                ViewBag.Item = new ItemReturn<研報_關鍵字組合>()
                {
                    Item = item,
                    Key = 研報_關鍵字組合.PrimaryKey
                };

                return View(MVC.Home.Views.研報_關鍵字組合_ItemUpdate);
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
            }
        }
    }
}
