/*
 * Loads one 關鍵字 row chosen by the 關鍵字_ID request value and renders the 關鍵字_ItemUpdate view with it
 * through ViewBag. A logged-in session is required. A missing ID or an ID with no matching row
 * throws InvalidOperationException, which the catch rethrows unchanged.
 */
#pragma warning disable 1591

namespace CMSWeb.Controllers
{
    using Bamboo.BSTL.Extension;
    using DB.CMS;
    using System;
    using System.Linq;
    using System.Web.Mvc;
    using AsyncPoco;
    using System.Threading.Tasks;
    using _Code;

    public partial class HomeController : Controller
    {
        [Route("關鍵字_ItemUpdate")]
        public virtual async Task<ActionResult> 關鍵字_ItemUpdate()
        {
            var ret = new ItemReturn<關鍵字>();
            // An expired session gets the timeout reply rather than a view.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);
            try
            {
                Sql query = Sql.Builder;
                query.Append(String.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", 關鍵字.TableName));

                if (Request["關鍵字_ID"].Nullify() != null)
                {
                    // The ID is bound as parameter @0, not spliced into the text. int.Parse throws
                    // FormatException on a non-numeric value such as "abc".
                    query.Append(string.Format(" AND {0}=@0", 關鍵字.Columns.關鍵字_ID), int.Parse(Request["關鍵字_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("關鍵字_ID");
                }


                // Ordering by ID descending means First below takes the highest ID if several rows
                // ever match.
                query.Append(String.Format("ORDER BY {0} DESC",關鍵字.Columns.關鍵字_ID));  

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<關鍵字>(query);

                if (!items.Any())
                {
                    throw new InvalidOperationException("關鍵字_ID");
                }

                var item = items.First();


                // The view receives the row and its key column name in ViewBag, not as the view
                // model.
                ViewBag.Item = new ItemReturn<關鍵字> { Item = item, Key = "關鍵字_ID" };

                return View(MVC.Home.Views.關鍵字_ItemUpdate);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
