/*
 * Serves the edit page for one 基金_基金組合 row. After a login check, it reads the ID from the request,
 * fetches the matching row with a parameterised query, and passes it to the update view through
 * ViewBag. A missing or unmatched ID throws instead of rendering.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;


using CMSWeb._Code;
using CMSWeb.DB.CMS;
using Bamboo.BSTL.Extension;
using AsyncPoco;
namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("基金_基金組合_ItemUpdate")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 基金_基金組合_ItemUpdate()
        {
            var ret = new ItemReturn<基金_基金組合>();
            // A request without a logged-in session gets the timeout content before any database
            // work.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                var query = Sql.Builder;

                // WHERE 1=1 lets the ID filter be appended as a plain AND clause.
                query.Append(@"
SELECT *
    FROM [基金_基金組合] 
    WHERE 1=1
");

                if (Request["基金_基金組合_ID"].Nullify() != null)
                {
                    // The ID is bound as parameter @0. int.Parse throws on a non-numeric value
                    // such as "12a".
                    query.Append(" AND 基金_基金組合_ID=@0", (int.Parse(Request["基金_基金組合_ID"])));
                }
                else
                {
                    throw new InvalidOperationException("基金_基金組合_ID");
                }

                query.Append("ORDER BY 基金_基金組合_ID DESC");

                var db = CMS.GetInstance();

                var items = await db.FetchAsync<基金_基金組合>(query);
                // An ID with no matching row throws rather than rendering an empty form.
                if (!items.Any())
                {
                    throw new InvalidOperationException("基金_基金組合_ID");
                }

                var item = items.First();

                // Key carries the ID column's name alongside the fetched row.
                ViewBag.Item = new ItemReturn<基金_基金組合>
                {
                    Item = item,
                    Key = "基金_基金組合_ID"
                };

                return View(MVC.Home.Views.基金_基金組合_ItemUpdate);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
