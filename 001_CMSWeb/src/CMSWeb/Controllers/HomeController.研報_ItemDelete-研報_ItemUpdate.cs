/*
 * Two actions, each open only to a logged-in session, look up one 研報 row by the 研報_ID request
 * value. The delete action removes that row and replies with a JSON status. The update action
 * passes the row to an edit view. Both run the same parameterized SELECT through the CMS database
 * instance, and both treat a blank ID or an empty result as an error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using CMSWeb.DB.CMS;
using fastJSON;

namespace CMSWeb.Controllers
{
    public partial class HomeController
    {
        [HttpPost, ValidateAntiForgeryToken]
        [Route("研報_ItemDeleteDone")]
        public virtual async Task<ActionResult> 研報_ItemDelete()
        {
            // When the session is not logged in, the action returns retAjaxTimeout before touching
            // the database.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                var query = Sql.Builder;
                query.Append(@"
SELECT *
    FROM [研報] 
    WHERE 1=1
");
                // A blank or missing ID throws, and so does a non-numeric one through int.Parse.
                // Either way the catch below turns it into the failure JSON.
                if (Request["研報_ID"].Nullify() != null)
                    query.Append(" AND 研報_ID=@0", int.Parse(Request["研報_ID"]));
                else
                    throw new InvalidOperationException("研報_ID");

                query.Append("ORDER BY 研報_ID DESC");

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<研報>(query);

                if (!items.Any())
                {
                    throw new InvalidOperationException("研報_ID");
                }

                // Only the first fetched row is deleted.
                var item = items.First();
                await item.DeleteAsync();

                ViewBag.AjaxDone = new AjaxDone {message = "操作成功", statusCode = "200", rel = "研報" , navTabId = "研報"};
                return Content(JSON.ToJSON(ViewBag.AjaxDone), "application/json");
            }
            catch (Exception)
            {
                // Every exception, whether from parsing, fetching or deleting, produces the same
                // status-500 reply, and the exception's details are discarded.
                var ajaxDone = new AjaxDone {message = "操作失敗", statusCode = "500"};
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        [Route("研報_ItemUpdate")]
        public virtual async Task<ActionResult> 研報_ItemUpdate()
        {
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                var query = Sql.Builder;
                query.Append(@"
SELECT *
    FROM [研報] 
    WHERE 1=1
");
                if (Request["研報_ID"].Nullify() != null)
                    query.Append(" AND 研報_ID=@0", int.Parse(Request["研報_ID"]));
                else
                    throw new InvalidOperationException("研報_ID");

                query.Append("ORDER BY 研報_ID DESC");

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<研報>(query);

                if (!items.Any())
                {
                    throw new InvalidOperationException("研報_ID");
                }

                var item = items.First();
                // The view gets the row paired with the name of its key column.
                ViewBag.Item = new ItemReturn<研報>
                {
                    Item = item,
                    Key = "研報_ID"
                };
                return View(MVC.Home.Views.研報_ItemUpdate);
            }
            catch (Exception)
            {
                // Unlike the delete action, this one rethrows its errors to MVC instead of turning
                // them into JSON.
                throw;
            }
        }
    }
}
