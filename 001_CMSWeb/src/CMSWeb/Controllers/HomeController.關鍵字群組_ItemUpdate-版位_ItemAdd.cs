/*
 * Serves the CMS pages for the 關鍵字群組 table, plus the add form for 版位. 關鍵字群組_ItemUpdate loads one
 * row by its ID into ViewBag for the edit form. 關鍵字群組_ItemUpdateDone loads the same row, copies
 * non-empty request fields onto it, saves it and answers with a JSON status object. 關鍵字群組_Table
 * builds a filtered, optionally ordered query and returns one page of rows, or all of them. Every
 * action except 關鍵字群組_TableSearch first checks the session login and returns retAjaxTimeout as
 * content when no user is logged in.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using AsyncPoco;
using CMSWeb._Code;
using fastJSON;
using CMSWeb.DB.CMS;
using CMSWeb._Code.Models;
using Bamboo.BSTL.Extension;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("關鍵字群組_ItemUpdate")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 關鍵字群組_ItemUpdate()
        {
            // This empty instance is replaced once the row is found; it is never used before then.
            var ret = new ItemReturn<關鍵字群組>();

            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                var query = Sql.Builder;

                // The table name comes from the entity type's name, and "WHERE 1=1" lets each
                // later filter start with " AND".
                query.Append(String.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", typeof(關鍵字群組).Name));

                if (Request["關鍵字群組_ID"].Nullify() != null)
                {
                    // int.Parse throws FormatException on a non-numeric ID, and the catch below
                    // rethrows it unchanged.
                    query.Append(String.Format(" AND {0}=@0", "關鍵字群組_ID"), int.Parse(Request["關鍵字群組_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("關鍵字群組_ID");
                }

                query.Append(String.Format("ORDER BY {0} DESC", "關鍵字群組_ID"));

                var db = CMS.GetInstance();
                // The ID filter matches at most the rows with that ID; when none match, the check
                // below throws, so the view never receives an empty item.
                var items = (await db.FetchAsync<關鍵字群組>(query));
                if (!items.Any())
                {
                    throw new InvalidOperationException("關鍵字群組_ID");
                }



                var item = items.First();


                ret = new ItemReturn<關鍵字群組>
                    {
                        Item = item,
                        Key = "關鍵字群組_ID"
                    };


                // The edit view reads the row and its key column name from ViewBag.Item rather
                // than from a model.
                ViewBag.Item = ret;

                return View(MVC.Home.Views.關鍵字群組_ItemUpdate);
            }
            catch (Exception)
            { 
                // Rethrowing leaves error handling to the framework, unlike the submit action,
                // which turns failures into JSON.
                throw;
            }
        }


        [Route("關鍵字群組_ItemUpdateDone")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 關鍵字群組_ItemUpdateDone()
        {
            var ret = new ItemReturn<關鍵字群組>();

            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                var query = Sql.Builder;

                query.Append(String.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", typeof(關鍵字群組).Name));

                if (Request["關鍵字群組_ID"].Nullify() != null)
                {
                    query.Append(String.Format(" AND {0}=@0", "關鍵字群組_ID"), int.Parse(Request["關鍵字群組_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("關鍵字群組_ID");
                }

                query.Append(String.Format("ORDER BY {0} DESC", "關鍵字群組_ID"));


                var db = CMS.GetInstance();
                // The row is reloaded from the database so that only the fields posted below
                // overwrite stored values.
                var items = (await db.FetchAsync<關鍵字群組>(query));
                if (!items.Any())
                {
                    throw new InvalidOperationException("關鍵字群組_ID");
                }



                var item = items.First();
                // A missing or empty field leaves the stored value as it is, so a blank input
                // cannot clear a column. For example, posting only 名稱=x changes 名稱 and leaves both
                // 最後修改 columns untouched.
                if (!String.IsNullOrEmpty(Request["名稱"]))
                {
                    string paramIn = Request["名稱"];
                    // The raw string is converted to the declared type of the 名稱 property, found
                    // by reflection, before it is compared and assigned.
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(關鍵字群組).GetProperty("名稱").PropertyType);
                    if (item.名稱 != paramInValue)
                    {
                        item.名稱 = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    string paramIn = Request["最後修改資料帳戶"];
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(關鍵字群組).GetProperty("最後修改資料帳戶").PropertyType);
                    if (item.最後修改資料帳戶 != paramInValue)
                    {
                        item.最後修改資料帳戶 = paramInValue;
                    }
                }
                if (!String.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    string paramIn = Request["最後修改資料時間"];
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(關鍵字群組).GetProperty("最後修改資料時間").PropertyType);
                    if (item.最後修改資料時間 != paramInValue)
                    {
                        item.最後修改資料時間 = paramInValue;
                    }
                }



                // SaveAsync writes the modified row back, which runs only after every posted field
                // has been copied.
                await item.SaveAsync();

                // The JSON body tells the client to close the current dialog and refresh the 關鍵字群組
                // tab; statusCode travels as a string inside the body.
                var ajaxDone = new AjaxDone
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "關鍵字群組",
                    navTabId = "關鍵字群組"
                };
                // ViewBag.AjaxDone is set, but the response is the serialized object itself, not a
                // view.
                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // Every failure here, including a missing or unknown ID, a bad number or a failed
                // save, becomes this JSON body with statusCode "500".
                var ajaxDone = new AjaxDone
               {
                   message = "操作失敗",
                   statusCode = "500",
               };
               
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        [Route("關鍵字群組_Table")]

        public virtual async System.Threading.Tasks.Task<ActionResult> 關鍵字群組_Table()
        {
            var ret = new TableReturn<關鍵字群組>();

            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                // A missing or unparsable pageNum defaults to page 1 and numPerPage to 20;
                // pageNum=-1 selects the unpaged branch below.
                int param_CurrentPage = Request["pageNum"].ParseInt(1);
                int param_ItemsPerPage = Request["numPerPage"].ParseInt(20);

                var query = Sql.Builder;
                query.Append(String.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", "關鍵字群組"));
                #region Search Parameters

                if (Request["關鍵字群組_ID"].Nullify() != null)
                {
                    // Unlike the edit actions, the ID is passed as the raw request string rather
                    // than parsed to int.
                    query.Append(String.Format(" AND [{0}].{1}=@0", "關鍵字群組", "關鍵字群組_ID"), Request["關鍵字群組_ID"]);
                }
                if (Request["名稱"].Nullify() != null)
                {
                    // Text filters match substrings: 名稱=abc becomes the parameter "%abc%" for
                    // LIKE.
                    query.Append(String.Format(" AND [{0}].{1} like @0", "關鍵字群組", "名稱"), "%" + Request["名稱"] + "%");
                }
                if (Request["最後修改資料帳戶"].Nullify() != null)
                {
                    query.Append(String.Format(" AND [{0}].{1} like @0", "關鍵字群組", "最後修改資料帳戶"), "%" + Request["最後修改資料帳戶"] + "%");
                }
                if (Request["最後修改資料時間"].Nullify() != null)
                {
                    // The time filter is an exact match on the raw request string.
                    query.Append(String.Format(" AND [{0}].{1}=@0", "關鍵字群組", "最後修改資料時間"), Request["最後修改資料時間"]);
                }
                #endregion
                #region Ordering Parameters
                string orderDirection = Request["orderDirection"] ?? "";
                string orderField = Request["orderField"] ?? "";
                ViewBag.orderDirection = orderDirection;
                ViewBag.orderField = orderField;
                // Only "asc" or "desc" turns on ordering, and only the four fixed column names are
                // written into ORDER BY, so other orderField values add no ordering clause.
                if (orderDirection == "asc" || orderDirection == "desc")
                {
                    if (Request["orderField"] == "關鍵字群組_ID")
                    {
                        query.Append(String.Format("ORDER BY {0} {1}", "關鍵字群組_ID", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "名稱")
                    {
                        query.Append(String.Format("ORDER BY {0} {1}", "名稱", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "最後修改資料帳戶")
                    {
                        query.Append(String.Format("ORDER BY {0} {1}", "最後修改資料帳戶", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "最後修改資料時間")
                    {
                        query.Append(String.Format("ORDER BY {0} {1}", "最後修改資料時間", orderDirection.ToUpper()));
                    }
                }
                #endregion


                var db = CMS.GetInstance();
                if (param_CurrentPage != -1)
                {
                    // With pageNum=3 and numPerPage=20, PageAsync returns page 3 of 20 rows, and
                    // its counts fill PagingThumb and TableInfo.
                    var page = (await db.PageAsync<關鍵字群組>(param_CurrentPage, param_ItemsPerPage, query));

                    ret.Items = page.Items;
                    ret.PagingThumb = new PageInfo
                        {
                            CurrentPage = page.CurrentPage,
                            ItemsPerPage = page.ItemsPerPage,
                            TotalItems = page.TotalItems,
                            TotalPages = page.TotalPages
                        };
                    ret.TableInfo = new TableInfo();
                    ret.TableInfo.PageNumber = page.CurrentPage;
                    ret.TableInfo.NumberPerPage = page.ItemsPerPage;

                }
                else if (param_CurrentPage == -1)
                {
                    // The unpaged branch loads every matching row and leaves PagingThumb and
                    // TableInfo unset.
                    ret.Items = await db.FetchAsync<關鍵字群組>(query);

                }
                // The view uses Key to know which column identifies each row.
                ret.Key = "關鍵字群組_ID";


                ViewBag.Table = ret;
            }
            catch (Exception)
            { 
                throw;
            }

            return View(MVC.Home.Views.關鍵字群組_Table);
        }

        [Route("關鍵字群組_TableSearch")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 關鍵字群組_TableSearch()
        {
            // This action renders the search form only; it runs no query.
            return View(MVC.Home.Views.關鍵字群組_TableSearch);
        }
        [Route("版位_ItemAdd")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 版位_ItemAdd()
        {


            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            


            // The add form is shown empty, with nothing loaded or placed in ViewBag beforehand.
            return View(MVC.Home.Views.版位_ItemAdd);
        }
	}
}
