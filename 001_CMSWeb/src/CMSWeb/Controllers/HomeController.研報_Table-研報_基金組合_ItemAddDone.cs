/*
 * Serves the 研報 table listing, its search view and the form and save action for adding a 研報_基金組合
 * record, all behind the same session login check. 研報_Table builds a parameterised query from
 * whichever request fields are filled, adds an optional whitelisted sort, and then runs it paged
 * or unpaged before handing the result to the view through ViewBag. 研報_基金組合_ItemAdd shows the
 * entry form, and 研報_基金組合_ItemAddDone takes that form's fields, converts each one to its
 * property's type, saves the record and answers with a JSON status object.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        #region ""
        [Route("研報_Table")]
        public virtual async Task<ActionResult> 研報_Table()
        {
            // Filled in below and passed to the view as ViewBag.Table, so the view sees Items, the
            // paging data and Key together.
            var ret = new TableReturn<DB.CMS.研報>();

            // When no one is logged in, the timeout content is returned instead of the view, and
            // no query runs.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {
                // The page number and page size fall back to 1 and 20, and a page number of -1
                // later switches to fetching every row unpaged.
                Int32 param_CurrentPage = Request["pageNum"].ParseInt(1);
                Int32 param_ItemsPerPage = Request["numPerPage"].ParseInt(20);

                var query = AsyncPoco.Sql.Builder;

                // "WHERE 1=1" lets every optional filter below be appended as " AND ..." whatever
                // filters come before it.
                query.Append(string.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", "研報"));

                // Each filter is added only when its request field has a value after Nullify, and
                // it tests for equality only. The value is bound as the @0 parameter of that
                // Append, so request text never enters the SQL string itself.
                if (Request["研報_ID"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "研報_ID"), Request["研報_ID"]);
                }

                if (Request["研報標題"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "研報標題"), Request["研報標題"]);
                }

                if (Request["研報摘要"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "研報摘要"), Request["研報摘要"]);
                }

                if (Request["提供單位"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "提供單位"), Request["提供單位"]);
                }

                if (Request["實體檔案"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "實體檔案"), Request["實體檔案"]);
                }

                if (Request["開始日期"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "開始日期"), Request["開始日期"]);
                }

                if (Request["結束日期"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "結束日期"), Request["結束日期"]);
                }

                if (Request["曝光點閱數"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "曝光點閱數"), Request["曝光點閱數"]);
                }

                if (Request["實際點閱數"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "實際點閱數"), Request["實際點閱數"]);
                }

                if (Request["有效碼"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "有效碼"), Request["有效碼"]);
                }

                if (Request["最後修改資料帳戶"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "最後修改資料帳戶"), Request["最後修改資料帳戶"]);
                }

                if (Request["最後修改資料時間"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "研報", "最後修改資料時間"), Request["最後修改資料時間"]);
                }

                // Both values are also echoed to the view so it can mark the current sort column
                // and direction.
                var orderDirection = Request["orderDirection"] ?? "";
                var orderField = Request["orderField"] ?? "";

                ViewBag.orderDirection = orderDirection;
                ViewBag.orderField = orderField;
                // The direction must be exactly "asc" or "desc" in lower case, so "ASC" or any
                // other value means no ORDER BY is added.
                if (orderDirection == "asc" || orderDirection == "desc")
                {
                    // Sort columns come from this fixed list of names and never from the request
                    // text itself, and a field not in the list gives an unsorted query.
                    if (Request["orderField"] == "研報_ID")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "研報_ID", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "研報標題")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "研報標題", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "研報摘要")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "研報摘要", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "提供單位")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "提供單位", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "實體檔案")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "實體檔案", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "開始日期")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "開始日期", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "結束日期")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "結束日期", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "曝光點閱數")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "曝光點閱數", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "實際點閱數")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "實際點閱數", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "有效碼")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "有效碼", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "最後修改資料帳戶")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "最後修改資料帳戶", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "最後修改資料時間")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "最後修改資料時間", orderDirection.ToUpper()));
                    }
                }

                var db = DB.CMS.CMS.GetInstance();

                // The paged branch runs the query through PageAsync and copies the page data into
                // both PagingThumb and TableInfo. For example, pageNum=2 and numPerPage=20 give a
                // TableInfo with PageNumber 2 and NumberPerPage 20.
                if (param_CurrentPage != -1)
                {
                    var page = await db.PageAsync<DB.CMS.研報>(param_CurrentPage, param_ItemsPerPage, query);

                    ret.Items = page.Items;

                    ret.PagingThumb = new PageInfo()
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
                    ret.Items = await db.FetchAsync<DB.CMS.研報>(query);
                }


                // Names the column the view treats as each row's key.
                ret.Key = "研報_ID";
                ViewBag.Table = ret;
            }
            catch (Exception)
            {
                throw;
            }

            return View(MVC.Home.Views.研報_Table);
        }


        /// <summary>
        /// Only returns the search view, with no login check and no query.
        /// </summary>
        [Route("研報_TableSearch")]
        public virtual async Task<ActionResult> 研報_TableSearch()
        {
            return View(MVC.Home.Views.研報_TableSearch);
        }


        [Route("研報_基金組合_ItemAdd")]
        public virtual async Task<ActionResult> 研報_基金組合_ItemAdd()
        {
            // The same login check as the table action guards the add form.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            return View(MVC.Home.Views.研報_基金組合_ItemAdd);
        }

        [Route("研報_基金組合_ItemAddDone")]
        public virtual async Task<ActionResult> 研報_基金組合_ItemAddDone()
        {
            var ret = new ItemReturn<DB.CMS.研報_基金組合>();

            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {
                // A new in-memory record, with OnLoaded called on it before any request value is
                // applied.
                var item = new DB.CMS.研報_基金組合();

                item.OnLoaded();


                // Fields left empty in the request are skipped, so the record keeps whatever value
                // it had after OnLoaded for that property.
                if (!string.IsNullOrEmpty(Request["組別_ID"]))
                {
                    var paramIn = Request["組別_ID"];
                    // The text is converted through reflection to the declared type of the
                    // matching property, so the same pattern works for any column type. The
                    // property name string must match the property exactly.
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.研報_基金組合).GetProperty("組別_ID").PropertyType);
                    if (item.組別_ID != paramInValue)
                        item.組別_ID = paramInValue;
                }


                if (!string.IsNullOrEmpty(Request["FUNDCODE"]))
                {
                    var paramIn = Request["FUNDCODE"];
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.研報_基金組合).GetProperty("FUNDCODE").PropertyType);
                    if (item.FUNDCODE != paramInValue)
                        item.FUNDCODE = paramInValue;
                }


                if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    var paramIn = Request["最後修改資料帳戶"];
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.研報_基金組合).GetProperty("最後修改資料帳戶").PropertyType);
                    if (item.最後修改資料帳戶 != paramInValue)
                        item.最後修改資料帳戶 = paramInValue;
                }


                if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    var paramIn = Request["最後修改資料時間"];
                    var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.研報_基金組合).GetProperty("最後修改資料時間").PropertyType);
                    if (item.最後修改資料時間 != paramInValue)
                        item.最後修改資料時間 = paramInValue;
                }


                // Nothing above checks for required fields, so the save runs with whatever subset
                // the request filled in.
                await item.SaveAsync();

                // The client reads this object: statusCode "200" reports success, callbackType
                // "closeCurrent" closes the dialog, and rel and navTabId name the 研報_基金組合 tab.
                var ajaxDone = new _Code.Models.AjaxDone(){ message = "操作成功", statusCode = "200", callbackType = "closeCurrent",  rel = "研報_基金組合", navTabId = "研報_基金組合"  };
                ViewBag.AjaxDone = ajaxDone;
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // Any exception from the conversions or the save is turned into this JSON with
                // statusCode "500" and no rel or navTabId. The response itself is still sent as
                // normal content, so the client must check statusCode to tell failure from
                // success.
                var ajaxDone = new _Code.Models.AjaxDone() { message = "操作失敗", statusCode = "500" };
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }

        #endregion
    }
}
