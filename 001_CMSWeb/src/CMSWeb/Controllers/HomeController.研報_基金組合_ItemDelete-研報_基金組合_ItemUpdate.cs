/*
 * Serves three session-gated actions on one 研報_基金組合 row chosen by the 研報_基金組合_ID request value: a
 * delete, an edit-form loader and the save that applies posted fields. Each action builds the same
 * primary-key SELECT with the AsyncPoco Sql builder, fetches through CMS.GetInstance() and takes
 * the first row. It throws when the ID is absent or matches nothing. The delete and save actions
 * turn any exception into a JSON AjaxDone with statusCode 500, while the form loader lets
 * exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

using Bamboo.BSTL.Extension;

using CMSWeb.DB.CMS;
using CMSWeb._Code.Models;
using AsyncPoco;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
		/// <summary>
		/// Reachable only by POST with a valid anti-forgery token, at the route
		/// 研報_基金組合_ItemDeleteDone rather than one named after the method.
		/// </summary>
		[HttpPost, ValidateAntiForgeryToken]
		[Route("研報_基金組合_ItemDeleteDone")]
		public virtual async Task<ActionResult> 研報_基金組合_ItemDelete()
		{			
			ItemReturn<研報_基金組合> ret = new ItemReturn<研報_基金組合>();

			//判斷，如果session是空則返回重新登入信息.			
            if (!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            
            try
            {
				var query = Sql.Builder;       

                query.Append($@"
SELECT *
    FROM [{研報_基金組合.TableName}] 
    WHERE 1=1
");

			// The ID goes in as parameter @0 instead of being spliced into the SQL text; a
			// non-numeric value makes int.Parse throw, and the catch below turns that into the 500
			// reply.
			if (Request["研報_基金組合_ID"].Nullify() != null)
			{
				query.Append($" AND {研報_基金組合.PrimaryKey}=@0"
								, int.Parse(Request["研報_基金組合_ID"]));
			}
			else
			{
				// Throwing when the ID is missing keeps the action from running an unfiltered
				// SELECT over the whole table and deleting its first row.
				throw new InvalidOperationException(研報_基金組合.PrimaryKey);
			}

                query.Append($"ORDER BY {研報_基金組合.PrimaryKey} DESC");
                
                var db = CMS.GetInstance();

                List<研報_基金組合> items = await db.FetchAsync<研報_基金組合>(query);

                // An ID that matches no row also ends in the failure JSON instead of a null item.
                if (!items.Any()) { throw new InvalidOperationException(研報_基金組合.PrimaryKey); }

                 // The filter is on the primary key, so at most one row is expected and First
                 // takes it.
                 研報_基金組合 item = items.First();

				await item.DeleteAsync();
                
				AjaxDone ajaxDone = new AjaxDone() {
					message="操作成功", 
					statusCode="200", 
					rel= "研報_基金組合", 
					navTabId= "研報_基金組合" 
				};
				ViewBag.AjaxDone = ajaxDone;
				return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception ex)
            {
				// Every failure, whether a bad ID, a missing row or a database error, gets this
				// same body, and no exception detail is returned.
				AjaxDone ajaxDone = new AjaxDone() {
					message="操作失敗", 
					statusCode="500", 
				};
				return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
		}

		[Route("研報_基金組合_ItemUpdateDone")]
		public virtual async Task<ActionResult> 研報_基金組合_ItemUpdateDone()
		{
			ItemReturn<研報_基金組合> ret = new ItemReturn<研報_基金組合>();

			//判斷，如果session是空則返回重新登入信息.			
            if (!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            
            try
            {
				var query = Sql.Builder;

                query.Append($@"
SELECT *
    FROM [{研報_基金組合.TableName}] 
    WHERE 1=1
");

				if (Request["研報_基金組合_ID"].Nullify() != null)
				{
					query.Append($" AND {研報_基金組合.PrimaryKey}=@0"
									, int.Parse(Request["研報_基金組合_ID"]));
				}
				else
				{
					throw new InvalidOperationException(研報_基金組合.PrimaryKey);
				}

                query.Append($"ORDER BY {研報_基金組合.PrimaryKey} DESC");
                
                var db = CMS.GetInstance();

                List<研報_基金組合> items = await db.FetchAsync<研報_基金組合>(query);

                if (!items.Any()) { throw new InvalidOperationException(研報_基金組合.PrimaryKey); }

				研報_基金組合 item = items.First();

// A field is copied only when its request value is non-empty, so a blank or absent input leaves
// the stored value as it was and cannot clear it; posting FUNDCODE as an empty string keeps the
// old FUNDCODE. StringToTypedValue converts the text to the property type found by reflection.
if (!string.IsNullOrEmpty(Request["組別_ID"]))
{
    string paramIn = Request["組別_ID"];
    var paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(研報_基金組合).GetProperty("組別_ID").PropertyType);
    if ((int?)(item.組別_ID) != (paramInValue))
    {
        item.組別_ID = (int?)(paramInValue);
    }
}

if (!string.IsNullOrEmpty(Request["FUNDCODE"]))
{
    string paramIn = Request["FUNDCODE"];
    var paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(研報_基金組合).GetProperty("FUNDCODE").PropertyType);
    if ((string)(item.FUNDCODE) != (paramInValue))
    {
        item.FUNDCODE = (string)(paramInValue);
    }
}

if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
{
    string paramIn = Request["最後修改資料帳戶"];
    var paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(研報_基金組合).GetProperty("最後修改資料帳戶").PropertyType);
    if ((string)(item.最後修改資料帳戶) != (paramInValue))
    {
        item.最後修改資料帳戶 = (string)(paramInValue);
    }
}

if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
{
    string paramIn = Request["最後修改資料時間"];
    var paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(研報_基金組合).GetProperty("最後修改資料時間").PropertyType);
    if ((DateTime?)(item.最後修改資料時間) != (paramInValue))
    {
        item.最後修改資料時間 = (DateTime?)(paramInValue);
    }
}

				// The save runs even when no posted field differed from the stored row.
				await item.SaveAsync();
				
				// This is the delete action's success body with callbackType closeCurrent added.
				AjaxDone ajaxDone = new AjaxDone() {
						message="操作成功", 
						statusCode="200", 
						callbackType="closeCurrent", 
						rel= "研報_基金組合", 
						navTabId= "研報_基金組合" 
					};
				ViewBag.AjaxDone = ajaxDone;
				return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception ex)
            {
				AjaxDone ajaxDone = new AjaxDone() {
					message="操作失敗", 
					statusCode="500", 
				};
				return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
		}

        [Route("研報_基金組合_ItemUpdate")]
        public virtual async Task<ActionResult> 研報_基金組合_ItemUpdate()
        {
            ItemReturn<研報_基金組合> ret = new ItemReturn<研報_基金組合>();

            //判斷，如果session是空則返回重新登入信息.			
            if (!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
				var query = Sql.Builder;       

                query.Append($@"
SELECT *
    FROM [{研報_基金組合.TableName}] 
    WHERE 1=1
");

				if (Request["研報_基金組合_ID"].Nullify() != null)
				{
					query.Append($" AND {研報_基金組合.PrimaryKey}=@0"
									, int.Parse(Request["研報_基金組合_ID"]));
				}
				else
				{
					throw new InvalidOperationException(研報_基金組合.PrimaryKey);
				}

                query.Append($" ORDER BY {研報_基金組合.PrimaryKey} DESC");
                
                var db = CMS.GetInstance();

                List<研報_基金組合> items = await db.FetchAsync<研報_基金組合>(query);

                if (!items.Any()) { throw new InvalidOperationException(研報_基金組合.PrimaryKey); }

                 研報_基金組合 item = items.First();
                // The edit view gets both the row and the name of its key column through
                // ViewBag.Item.
                ViewBag.Item = new ItemReturn<研報_基金組合>()
                {
                    Item = item,
                    Key = 研報_基金組合.PrimaryKey
                };
                
                return View(MVC.Home.Views.研報_基金組合_ItemUpdate);
            }
            catch (Exception)
            {
                // Unlike the two JSON actions, errors here are rethrown, so the framework's error
                // handling deals with them and no AjaxDone body is returned.
                throw;
            }
        }
	}
}
