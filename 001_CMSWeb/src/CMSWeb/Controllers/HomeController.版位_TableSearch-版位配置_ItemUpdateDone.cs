/*
 * Controller actions that list, add, delete and edit 版位配置 rows. Every action except 版位_TableSearch
 * first checks the login through SessionObj and returns retAjaxTimeout as content when the check
 * fails. The delete, update-form and update-done actions load one row the same way: an AsyncPoco
 * query filtered on the primary key parsed from Request["版位配置_ID"]. Add and update-done copy the
 * optional 版位_ID and 素材_ID request fields onto the item, save it, and reply with an AjaxDone
 * serialized to JSON. A caught exception in those write actions becomes an AjaxDone with
 * statusCode "500", so the outcome is carried in the JSON body rather than the HTTP status.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CMSWeb._Code;
using fastJSON;
using System.Data.SqlClient;
using CMSWeb.DB.CMS;
using System.Threading.Tasks;
using CMSWeb._Code.Models;
using AsyncPoco;
using Bamboo.BSTL.Extension;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization.Json;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        #region 版位_TableSearch
        /// <summary>
        /// Renders the search view with no model and no login check.
        /// </summary>
        [Route("版位_TableSearch")]
		public virtual async Task<ActionResult> 版位_TableSearch()
        {
                return View(MVC.Home.Views.版位_TableSearch);
        }

        #endregion

        #region 版位配置_ItemAdd
        [Route("版位配置_ItemAdd")]
		public virtual async Task<ActionResult> 版位配置_ItemAdd()
        {
            // Returns the timeout content instead of the form when the session is not logged in.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);            
            return View(MVC.Home.Views.版位配置_ItemAdd);
        }

        [Route("版位配置_ItemAddDone")]
		public virtual async Task<ActionResult> 版位配置_ItemAddDone()
        {
            ItemReturn<版位配置> ret = new ItemReturn<版位配置>();
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);
            try
            {
                // OnLoaded runs before the request values are applied, so any property it sets can
                // still be replaced by the request fields below.
                var item = new 版位配置();
                item.OnLoaded();

                // A missing or empty field leaves the property at its current value, so a form
                // that omits 版位_ID keeps whatever the new item already holds.
                if (!string.IsNullOrEmpty(Request["版位_ID"]))
                {
                    var paramIn = Request["版位_ID"];
                    
                    // The target type comes from the property by reflection, and dynamic makes the
                    // comparison and the assignment below resolve at runtime against that type.
                    dynamic paramInValue = CMSUtils.StringToTypedValue(
                            paramIn, typeof(版位配置).GetProperty("版位_ID").PropertyType);

                    // The property is assigned only when the converted value differs from the
                    // current one.
                    if (item.版位_ID != paramInValue)
                        item.版位_ID = paramInValue;
                }

                if (!string.IsNullOrEmpty(Request["素材_ID"]))
                {
                    var paramIn = Request["素材_ID"];
                    
                    dynamic paramInValue = CMSUtils.StringToTypedValue(
                            paramIn, typeof(版位配置).GetProperty("素材_ID").PropertyType);

                    if (item.素材_ID != paramInValue)
                        item.素材_ID = paramInValue;
                }


                
                // Any failure here, or in the conversions above, reaches the catch below and is
                // reported as "操作失敗".
                await item.SaveAsync();

                // These fields go into the JSON string sent back to the client; callbackType
                // "closeCurrent" is set here and in the update reply but not in the delete reply.
                var ajaxDone = new AjaxDone()
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "版位配置",
                    navTabId = "版位配置"
                };
                // The same object is also placed in ViewBag, but the response itself is the JSON
                // content below.
                ViewBag.AjaxDone = ajaxDone;
                
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception ex)
            {
                // Every exception type ends here with the same message and statusCode "500" in the
                // body.
                var ajaxDone = new AjaxDone()
                {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        #endregion

        #region 版位配置_ItemDelete       
        /// <summary>
        /// Delete accepts only POST with a valid anti-forgery token and is routed as
        /// 版位配置_ItemDeleteDone.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [Route("版位配置_ItemDeleteDone")]
		public virtual async Task<ActionResult> 版位配置_ItemDelete()
        {
            ItemReturn<版位配置> ret = new ItemReturn<版位配置>();
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);
            try
            {
                // Sql.Builder starts a new AsyncPoco query, and the value passed with @0 is sent
                // as a parameter rather than pasted into the SQL text.
                var query = Sql.Builder;
                // "WHERE 1=1" lets the key filter be appended as a plain AND clause.
                query.Append($@"
SELECT *
    FROM [{版位配置.TableName}] 
    WHERE 1=1
");
                // A request without a usable id throws, which the catch turns into a failure
                // reply; a non-numeric id such as "abc" makes int.Parse throw with the same
                // result.
                if (Request["版位配置_ID"].Nullify() != null)
                {
                    query.Append($" AND {版位配置.PrimaryKey}=@0", int.Parse(Request["版位配置_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("版位配置_ID");
                }
                query.Append($"ORDER BY {版位配置.PrimaryKey} DESC");

                var db = CMS.GetInstance();
                // The filter is on the primary key, so the fetch yields at most one row and the
                // ORDER BY does not change which row First picks.
                var items = await db.FetchAsync<版位配置>(query);

                // An id that matches no row is treated the same as a missing id.
                if (!items.Any())
                {
                    throw new InvalidOperationException("版位配置_ID");
                }

                var item = items.First();
                
                // The row is removed through its own DeleteAsync.
                await item.DeleteAsync();
                
                var ajaxDone = new AjaxDone()
                {
                    message = "操作成功",
                    statusCode = "200",
                    rel = "版位配置",
                    navTabId = "版位配置"
                };
                ViewBag.AjaxDone = ajaxDone;

                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception ex)
            {
                var ajaxDone = new AjaxDone()
                {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        #endregion
        #region 版位配置_ItemUpdate
        /// <summary>
        /// Loads the row for the edit form; unlike the other actions, errors here are rethrown
        /// rather than converted into JSON.
        /// </summary>
        [Route("版位配置_ItemUpdate")]
        public virtual async Task<ActionResult> 版位配置_ItemUpdate()
        {
            ItemReturn<版位配置> ret = new ItemReturn<版位配置>();
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);
            try
            {
                var query = Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{版位配置.TableName}] 
    WHERE 1=1
");

                if (Request["版位配置_ID"].Nullify() != null)
                {
                    query.Append($" AND {版位配置.PrimaryKey}=@0", int.Parse(Request["版位配置_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("版位配置_ID");
                }
                query.Append($"ORDER BY {版位配置.PrimaryKey} DESC");

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<版位配置>(query);

                if (!items.Any())
                {
                    throw new InvalidOperationException("版位配置_ID");
                }

                var item = items.First();
                
                // Key tells the view which field holds the row id.
                var itemReturn = new ItemReturn<版位配置>()
                {
                    Item = item,
                    Key = "版位配置_ID"
                };

                ViewBag.Item = itemReturn;

                return View(MVC.Home.Views.版位配置_ItemUpdate);
            }
            catch (Exception ex)
            {
                // The rethrow keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Applies the submitted field values to an existing row and saves it, following the same
        /// steps as the add action.
        /// </summary>
        [Route("版位配置_ItemUpdateDone")]
        public virtual async Task<ActionResult> 版位配置_ItemUpdateDone()
        {
            ItemReturn<版位配置> ret = new ItemReturn<版位配置>();
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);
            try
            {
                var query = Sql.Builder;
                query.Append($@"
SELECT *
    FROM [{版位配置.TableName}] 
    WHERE 1=1
");
                if (Request["版位配置_ID"].Nullify() != null)
                {
                    query.Append($" AND {版位配置.PrimaryKey}=@0", int.Parse(Request["版位配置_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("版位配置_ID");
                }
                query.Append($"ORDER BY {版位配置.PrimaryKey} DESC");

                var db = CMS.GetInstance();
                var items = await db.FetchAsync<版位配置>(query);

                if (!items.Any())
                {
                    throw new InvalidOperationException("版位配置_ID");
                }

                // The row loaded from the database is the base, so a field the form leaves empty
                // keeps its stored value.
                var item = items.First();

                if (!string.IsNullOrEmpty(Request["版位_ID"]))
                {
                    var paramIn = Request["版位_ID"];

                    dynamic paramInValue = CMSUtils.StringToTypedValue(
                            paramIn, typeof(版位配置).GetProperty("版位_ID").PropertyType);

                    if (item.版位_ID != paramInValue)
                        item.版位_ID = paramInValue;
                }

                if (!string.IsNullOrEmpty(Request["素材_ID"]))
                {
                    var paramIn = Request["素材_ID"];

                    dynamic paramInValue = CMSUtils.StringToTypedValue(
                            paramIn, typeof(版位配置).GetProperty("素材_ID").PropertyType);

                    if (item.素材_ID != paramInValue)
                        item.素材_ID = paramInValue;
                }

                

                // This saves the loaded row rather than a new one, so the changes are written to
                // the same primary key.
                await item.SaveAsync();

                var ajaxDone = new AjaxDone()
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "版位配置",
                    navTabId = "版位配置"
                };
                ViewBag.AjaxDone = ajaxDone;
                
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception ex)
            {
                var ajaxDone = new AjaxDone()
                {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }
        #endregion
    }
}
