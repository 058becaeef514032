/*
 * Handles the delete and edit-form actions for a single 基金 row in the back office. Both actions
 * first check the session, then look the row up by the 基金_ID request value through a parameterised
 * AsyncPoco query. Delete removes the row and answers with an AjaxDone JSON object. Update passes
 * the row to its view.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using CMSWeb.DB.CMS;
using fastJSON;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        #region 基金
        #region 基金刪除
        [HttpPost, ValidateAntiForgeryToken]
        [Route("基金_ItemDeleteDone")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 基金_ItemDelete()
        {
            var ret = new ItemReturn<基金>();
            // When the user is not logged in, the timeout content is returned before any database
            // work.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                var query = AsyncPoco.Sql.Builder;
                // WHERE 1=1 lets each filter be appended as " AND ...".
                query.Append($@"
SELECT *
    FROM [{基金.TableName}] 
    WHERE 1=1
");
                
                if (Request["基金_ID"].Nullify() != null)
                {
                    // @0 binds the first argument of this Append as a parameter. A non-numeric ID
                    // makes int.Parse throw, which ends in the failure JSON.
                    query.Append($" AND {nameof(基金.基金_ID)}=@0", int.Parse(Request["基金_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("基金_ID");
                }
                query.Append($"ORDER BY {nameof(基金.基金_ID)} DESC");

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<基金>(query);
                // A missing row is treated the same as a missing ID.
                if (!items.Any())
                {
                    throw new InvalidOperationException("基金_ID");
                }
                
                
                var item = items.First();
		
                // If DeleteAsync throws, no success object is built and the catch answers instead.
                await item.DeleteAsync();
                
                //如果以上的SQL沒出錯，才會往以下執行
                AjaxDone ajaxDone = new AjaxDone {
                    message = "操作成功", statusCode = "200", rel = "基金", navTabId = "基金"
                };
                ViewBag.AjaxDone = ajaxDone;

                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception ex)
            {
                // Every error ends here: missing ID, parse failure, no row or SQL error. All of
                // them give the same message with statusCode "500" inside a normal content result.
                AjaxDone ajaxDone = new AjaxDone {
                    message = "操作失敗", statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }
        #endregion
        #region 基金
        /// <summary>
		/// 基金修改
		/// </summary>
		/// <returns></returns>
        [Route("基金_ItemUpdate")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 基金_ItemUpdate()
        {
            var ret = new ItemReturn<基金>();
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                var query = AsyncPoco.Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{基金.TableName}] 
    WHERE 1=1
");

                if (Request["基金_ID"].Nullify() != null)
                {
                    // The lookup is the same as in the delete action.
                    query.Append($" AND {nameof(基金.基金_ID)}=@0", int.Parse(Request["基金_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("基金_ID");
                }
                query.Append($"ORDER BY {nameof(基金.基金_ID)} DESC"); 

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<基金>(query);
                if (!items.Any())
                {
                    throw new InvalidOperationException("基金_ID");
                }
            
                
                var item = items.First();
                // The view reads both the row and its primary key name from ViewBag.Item.
                ViewBag.Item = new ItemReturn<基金>()
                {
                    Item = item,
                    Key = 基金.PrimaryKey
                };

                return View(MVC.Home.Views.基金_ItemUpdate);
            }
            catch (Exception ex)
            {
                // Unlike the delete action, errors here reach the MVC pipeline instead of becoming
                // JSON.
                throw;
            }
        }
        #endregion
        #endregion
    }
}
