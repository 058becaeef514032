/*
 * Two controller actions that only logged-in users can reach. Each finds one 議題 row by the 議題_ID
 * request value, using the same AsyncPoco SELECT, and treats a missing or unmatched ID as an
 * error. The delete action removes the row and replies with a JSON AjaxDone status, and the update
 * action passes the row to the edit view.
 */
using System;
using System.Web;
using System.Web.Mvc;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using Bamboo.BSTL.Extension;
using System.Threading.Tasks;
using System.Linq;
using AsyncPoco;
using CMSWeb.DB.CMS;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// ItemDelete
        /// 議題 刪除
        /// </summary>
        /// 
        [HttpPost, ValidateAntiForgeryToken]
        [Route("議題_ItemDeleteDone")]
        public virtual async Task<ActionResult> 議題_ItemDelete()
        {
            ItemReturn<議題> ret = new ItemReturn<議題>();

            // A session that is not logged in gets the retAjaxTimeout content, and no database
            // work is done.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                var query = Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{"議題"}] 
    WHERE 1=1
");
                // An absent ID throws here, and the catch below turns it into a failure reply; a
                // non-numeric ID makes int.Parse throw and ends the same way.
                if (Request["議題_ID"].Nullify() != null)
                {
                    // The parsed integer is bound through the @0 parameter instead of being
                    // spliced into the SQL text.
                    query.Append($" AND {"議題_ID"}=@0", int.Parse(Request["議題_ID"])); 
                }
                else
                {
                    throw new InvalidOperationException("議題_ID");
                }

                query.Append($"ORDER BY {"議題_ID"} DESC");
                var db = CMS.GetInstance();
                var items = await db.FetchAsync<議題>(query);

                // An ID that matches no row throws, so the client gets the 500 failure message.
                if (!items.Any())
                {
                    throw new InvalidOperationException("議題_ID");
                }
                var item = items.First();

                // The delete is awaited before the success reply is built, so a failed delete
                // lands in the catch.
                await item.DeleteAsync();

                var ajaxDone = new AjaxDone()
                {
                    message = "操作成功",
                    statusCode = "200",
                    rel = "議題",
                    navTabId = "議題"
                };
                ViewBag.AjaxDone = ajaxDone;
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // Every exception, whether from parsing, lookup or deletion, is reported as the
                // same 500 message without detail.
                var ajaxDone = new AjaxDone()
                {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        /// <summary>
        /// ItemUpdate
        /// 議題 修改
        /// </summary>
        /// 
        [Route("議題_ItemUpdate")]
        public virtual async Task<ActionResult> 議題_ItemUpdate()
        {
            ItemReturn<議題> ret = new ItemReturn<議題>();

            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                var query = Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{"議題"}] 
    WHERE 1=1
");
                // The same ID checks apply here, but the catch rethrows, so errors reach the
                // framework instead of becoming JSON.
                if (Request["議題_ID"].Nullify() != null)
                {
                    query.Append($" AND {"議題_ID"}=@0", int.Parse(Request["議題_ID"])); 
                }
                else
                {
                    throw new InvalidOperationException("議題_ID");
                }

                query.Append($"ORDER BY {"議題_ID"} DESC");
                var db = CMS.GetInstance();
                var items = await db.FetchAsync<議題>(query);

                if (!items.Any())
                {
                    throw new InvalidOperationException("議題_ID");
                }
                var item = items.First();
                // The view reads the row and its key column name from ViewBag.Item.
                ViewBag.Item = new ItemReturn<議題>()
                {
                    Item = item,
                    Key = "議題_ID"
                };

                return View(MVC.Home.Views.議題_ItemUpdate);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
