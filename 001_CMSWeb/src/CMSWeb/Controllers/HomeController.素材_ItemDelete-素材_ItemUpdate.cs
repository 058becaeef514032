/*
 * Handles two actions on one 素材 row chosen by the 素材_ID request value, and only for a logged
 * session. The delete action removes the row and answers with a JSON status object, while the
 * update action loads the row and renders the update view. Both build the same parameterised
 * SELECT on the primary key and treat a missing ID or an empty result as an error.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using fastJSON;
using System.Threading.Tasks;
using System.Data.SqlClient;
using AsyncPoco;
using Bamboo.BSTL;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using CMSWeb.DB.CMS;


namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [HttpPost, ValidateAntiForgeryToken]
        [Route(nameof(素材_ItemDelete) + "Done")]
        public virtual async Task<ActionResult> 素材_ItemDelete()
        {
            ItemReturn<素材> ret = new ItemReturn<素材>();
            // With no logged session, the retAjaxTimeout content is returned before any database
            // work.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                Sql query = Sql.Builder
                    .Append(@"
SELECT *
    FROM [" + 素材.TableName + @"] 
    WHERE 1=1
");
                if (Request["素材_ID"].Nullify() != null)
                {
                    // The ID is bound as the @0 parameter; int.Parse throws on a non-numeric
                    // value, which the catch below turns into a 500 answer.
                    query.Append(" AND " + 素材.PrimaryKey + "=@0", int.Parse(Request["素材_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("素材_ID");
                }


                query.Append("ORDER BY " + 素材.PrimaryKey + " DESC");
                CMS db = CMS.GetInstance();
                var items = await db.FetchAsync<素材>(query);
                // Filtering on the primary key gives at most one row, so an empty result means the
                // ID does not exist.
                if (!items.Any())
                {
                    throw new InvalidOperationException("素材_ID");
                }
                素材 item = items.First();
                await item.DeleteAsync();
                // statusCode is the string "200", and rel and navTabId both carry the entity name.
                AjaxDone ajaxDone = new AjaxDone { message = "操作成功", statusCode = "200", rel = nameof(素材) , navTabId=nameof(素材) };
                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // Any failure, from parsing to the delete itself, ends here with statusCode "500"
                // and no rel or navTabId.
                AjaxDone ajaxDone = new AjaxDone() { message = "操作失敗", statusCode = "500" };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        [Route(nameof(素材_ItemUpdate))]
        public virtual async Task<ActionResult> 素材_ItemUpdate()
        {
            ItemReturn <素材> ret = new ItemReturn<素材>();
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                Sql query = Sql.Builder
                    .Append(@"
SELECT *
    FROM [" + 素材.TableName+ @"] 
    WHERE 1=1
");
                if (Request["素材_ID"].Nullify() != null)
                {
                    query.Append(" AND " + 素材.PrimaryKey + "=@0", int.Parse(Request["素材_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("素材_ID");
                }
                

                query.Append("ORDER BY " + 素材.PrimaryKey + " DESC");
                var items = await CMS.GetInstance().FetchAsync<素材>(query);
                if (!items.Any())
                {
                    throw new InvalidOperationException("素材_ID");
                }
                素材 item = items.First();
                // The view reads both the row and its key name from ViewBag.Item.
                ViewBag.Item = new ItemReturn<素材>{Item = item,Key="素材_ID" };
                return View(MVC.Home.Views.素材_ItemUpdate);
            }
            catch (Exception)
            {
                // Unlike the delete action, errors are rethrown unchanged, so a bad ID propagates
                // instead of becoming JSON.
                throw;
            }
        }
    }
}
