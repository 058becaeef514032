/*
 * Deletes a 組別 row or loads one for editing, using the request value 組別_ID as its primary key.
 * Both actions first require a logged-in session and otherwise return retAjaxTimeout. Each then
 * builds the same SELECT filtered by that key and throws when the id is absent or matches no row.
 * Delete removes the row and answers with AjaxDone JSON, while update hands the row to its view.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb._Code.Models;
using fastJSON;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Only POST with a valid anti-forgery token reaches this action, and every error after the
        /// login check becomes a 500 JSON reply rather than an error page.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [Route("組別_ItemDeleteDone")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 組別_ItemDelete()
        {
            var ret = new ItemReturn<DB.CMS.組別>();
            if (!CMSWeb._Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                var query = Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{DB.CMS.組別.TableName}] 
    WHERE 1=1
");

                // Without an id the action throws here, so the SELECT never runs unfiltered.
                if (Request["組別_ID"].Nullify() != null)
                {
                    // The id is bound as parameter @0, and a non-numeric value such as "abc" makes
                    // int.Parse throw, which the catch turns into the 500 reply.
                    query.Append($" AND {DB.CMS.組別.PrimaryKey}=@0", int.Parse(Request["組別_ID"]));
                }
                else
                {
                    throw new InvalidOperationException(DB.CMS.組別.PrimaryKey);
                }

                query.Append($"ORDER BY {DB.CMS.組別.PrimaryKey} DESC");
                var db = DB.CMS.CMS.GetInstance();
                var items = await db.FetchAsync<DB.CMS.組別>(query);

                // An id with no matching row also ends in the 500 reply.
                if (!items.Any())
                {
                    throw new InvalidOperationException(DB.CMS.組別.PrimaryKey);
                }

                var item = items.First();
                await item.DeleteAsync();

                ViewBag.AjaxDone = new AjaxDone
                {
                    message = "操作成功",
                    statusCode = "200",
                    rel = "組別",
                    navTabId = "組別"
                };


                return Content(JSON.ToJSON(ViewBag.AjaxDone), "application/json");
            }
            catch (Exception)
            {
                // The exception is discarded, so the client sees only this message and the status
                // code.
                var ajaxDone = new AjaxDone
                {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        /// <summary>
        /// This action has no HttpPost attribute, so it also answers GET requests.
        /// </summary>
        [Route("組別_ItemUpdate")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 組別_ItemUpdate()
        {
            var ret = new ItemReturn<DB.CMS.組別>();
            if (!CMSWeb._Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                var query = Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{DB.CMS.組別.TableName}] 
    WHERE 1=1
");

                if (Request["組別_ID"].Nullify() != null)
                {
                    query.Append($" AND {DB.CMS.組別.PrimaryKey}=@0", int.Parse(Request["組別_ID"]));
                }
                else
                {
                    throw new InvalidOperationException(DB.CMS.組別.PrimaryKey);
                }

                query.Append($"ORDER BY {DB.CMS.組別.PrimaryKey} DESC");
                var db = DB.CMS.CMS.GetInstance();
                var items = await db.FetchAsync<DB.CMS.組別>(query);

                if (!items.Any())
                {
                    throw new InvalidOperationException(DB.CMS.組別.PrimaryKey);
                }

                var item = items.First();
                ret.Item = item;
                // Key carries the request field name for the view along with the row.
                ret.Key = "組別_ID";
                ViewBag.Item = ret;

                return View(MVC.Home.Views.組別_ItemUpdate);
            }
            catch (Exception)
            {
                // Unlike delete, errors here propagate to the caller instead of becoming JSON.
                throw;
            }
        }
    }
}
