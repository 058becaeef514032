/*
 * Lists 議題 rows for an admin table view and inserts new 議題_基金組合 rows, with every action except the
 * search page first checking the SessionObj login state. 議題_Table builds one AsyncPoco query from
 * optional equality filters and an optional sort taken from request fields. It then either pages
 * the query or fetches every row, and hands the result to the view through ViewBag.
 * 議題_基金組合_ItemAddDone fills a new entity from whichever form fields are non-empty, saves it, and
 * answers with an AjaxDone JSON object describing success or failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using CMSWeb.DB.CMS;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using AsyncPoco;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        #region 議題_Table
        /// <summary>
        /// Reads every input from Request rather than action parameters, so the same action serves
        /// both the plain list and the search form's submissions.
        /// </summary>
        [Route("議題_Table")]
        public virtual async Task<ActionResult> 議題_Table()
        {
            TableReturn<議題> ret = new TableReturn<議題>();

            // When the session is not logged in, the retAjaxTimeout content is returned before any
            // query is built or run.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {
                // The second argument to ParseInt is the fallback, page 1 and 20 rows. A pageNum
                // of -1 is treated specially further down and turns paging off.
                int param_CurrentPage = Request["pageNum"].ParseInt(1);
                int param_ItemsPerPage = Request["numPerPage"].ParseInt(20); // items per page

                var query = Sql.Builder;

                // The WHERE 1=1 lets each optional filter below start with AND, whether or not an
                // earlier filter was added.
                query.Append(string.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", 議題.TableName));  // select all columns

                
                // Each filter compares one column for equality with the raw request string.
                // AsyncPoco renumbers @0 within each appended fragment, so every condition binds
                // its own value even though all of them use @0.
                if (Request["議題_ID"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.議題_ID}=@0", Request["議題_ID"]);
                }

                if (Request["大標"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.大標}=@0", Request["大標"]);
                }

                if (Request["小標"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.小標}=@0", Request["小標"]);
                }

                if (Request["摘要"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.摘要}=@0", Request["摘要"]);
                }

                if (Request["圖檔"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.圖檔}=@0", Request["圖檔"]);
                }

                if (Request["內文"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.內文}=@0", Request["內文"]);
                }

                if (Request["開始日期"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.開始日期}=@0", Request["開始日期"]);
                }

                if (Request["結束日期"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.結束日期}=@0", Request["結束日期"]);
                }

                if (Request["曝光率權重"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.曝光率權重}=@0", Request["曝光率權重"]);
                }

                if (Request["有效碼"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.有效碼}=@0", Request["有效碼"]);
                }

                if (Request["最後修改資料帳戶"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.最後修改資料帳戶}=@0", Request["最後修改資料帳戶"]);
                }

                if (Request["最後修改資料時間"].Nullify() != null)
                {
                    query.Append($" AND [{議題.TableName}].{議題.Columns.最後修改資料時間}=@0", Request["最後修改資料時間"]);
                }


                // Missing sort fields become empty strings, so the comparisons below never see
                // null.
                string orderDirection = (Request["orderDirection"] ?? "");
                string orderField = (Request["orderField"] ?? "");

                // The raw sort values go to the view before they are checked, which lets the view
                // echo the requested sort even when no ORDER BY is added.
                ViewBag.orderDirection = orderDirection;
                ViewBag.orderField = orderField;
                // No sort is added unless the direction is exactly "asc" or "desc" and the field
                // matches one of the twelve names below. The direction is upper-cased and the
                // column name comes from 議題.Columns, so no request text reaches the SQL directly.
                // For example, orderField=大標 with orderDirection=desc appends ORDER BY with the 大標
                // column name and DESC.
                if (orderDirection == "asc" || orderDirection == "desc")
                {
                    // The field names are distinct, so at most one of these branches appends an
                    // ORDER BY clause.
                    if (Request["orderField"] == "議題_ID")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.議題_ID, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "大標")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.大標, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "小標")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.小標, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "摘要")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.摘要, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "圖檔")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.圖檔, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "內文")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.內文, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "開始日期")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.開始日期, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "結束日期")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.結束日期, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "曝光率權重")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.曝光率權重, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "有效碼")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.有效碼, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "最後修改資料帳戶")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.最後修改資料帳戶, orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "最後修改資料時間")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", 議題.Columns.最後修改資料時間, orderDirection.ToUpper()));
                    }
                }

                CMS db = CMS.GetInstance();

                // Any page number other than -1, including 0 or a negative value, is passed to
                // PageAsync as is.
                if (param_CurrentPage != -1)
                {
                    // PageAsync runs the same filtered query for both the page's rows and the
                    // total count, and returns them in one Page object.
                    Page<議題> page = await db.PageAsync<議題>(param_CurrentPage, param_ItemsPerPage, query);
                    ret.Items = page.Items;

                    ret.PagingThumb = new PageInfo()
                    {
                        CurrentPage = page.CurrentPage,
                        ItemsPerPage = page.ItemsPerPage,
                        TotalItems = page.TotalItems,
                        TotalPages = page.TotalPages,
                    };

                    // TableInfo repeats the page number and size that AsyncPoco reported, for the
                    // view's paging controls.
                    ret.TableInfo = new TableInfo();
                    ret.TableInfo.PageNumber = page.CurrentPage;
                    ret.TableInfo.NumberPerPage = page.ItemsPerPage;
                }
                else if (param_CurrentPage == -1)
                {
                    // With pageNum=-1 every matching row is fetched, and PagingThumb and TableInfo
                    // stay unset.
                    ret.Items = await db.FetchAsync<議題>(query);
                }

                // The view receives the primary key name along with the rows.
                ret.Key = 議題.PrimaryKey;

                ViewBag.Table = ret;
            }
            catch (Exception)
            {
                throw;
            }

            // The table is handed to the view only through ViewBag.Table, so any change to this
            // action has to keep that key.
            return View(MVC.Home.Views.議題_Table);
        }
        #endregion

        #region 議題_TableSearch
        /// <summary>
        /// Returns the search form view without checking the login state.
        /// </summary>
        [Route("議題_TableSearch")]
        public virtual async Task<ActionResult> 議題_TableSearch()
        {
            return View(MVC.Home.Views.議題_TableSearch);
        }
        #endregion

        #region 議題_基金組合_ItemAdd
        /// <summary>
        /// Shows the entry form whose submission is handled by 議題_基金組合_ItemAddDone.
        /// </summary>
        [Route("議題_基金組合_ItemAdd")]
        public virtual async Task<ActionResult> 議題_基金組合_ItemAdd()
        {
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);
            return View(MVC.Home.Views.議題_基金組合_ItemAdd);
        }
        #endregion

        #region 議題_基金組合_ItemAddDone
        [Route("議題_基金組合_ItemAddDone")]
        public virtual async Task<ActionResult> 議題_基金組合_ItemAddDone()
        {
            // ret is created but is not used later in this action.
            ItemReturn<議題_基金組合> ret = new ItemReturn<議題_基金組合>();

            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {
                議題_基金組合 item = new 議題_基金組合();
                // OnLoaded runs before any request values are applied, so whatever it sets is
                // overwritten only by fields the form actually supplies.
                item.OnLoaded();

                // Empty or missing fields are skipped, which leaves the entity's existing value in
                // place rather than clearing it.
                if (!string.IsNullOrEmpty(Request["組別_ID"]))
                {
                    string paramIn = Request["組別_ID"];
                    // Reflection looks up the declared type of the 組別_ID property, and CMSUtils
                    // converts the string to it. The result is dynamic so it can be compared with
                    // and assigned to the typed property below.
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題_基金組合).GetProperty("組別_ID").PropertyType); ;

                    // The value is assigned only when it differs from the current one. The same
                    // convert-compare-assign pattern repeats for FUNDCODE, 最後修改資料帳戶 and 最後修改資料時間.
                    if (item.組別_ID != paramInValue)
                    {
                        item.組別_ID = paramInValue;
                    }
                }

                if (!string.IsNullOrEmpty(Request["FUNDCODE"]))
                {
                    string paramIn = Request["FUNDCODE"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題_基金組合).GetProperty("FUNDCODE").PropertyType); ;

                    if (item.FUNDCODE != paramInValue)
                    {
                        item.FUNDCODE = paramInValue;
                    }
                }

                if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
                {
                    string paramIn = Request["最後修改資料帳戶"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題_基金組合).GetProperty("最後修改資料帳戶").PropertyType); ;

                    if (item.最後修改資料帳戶 != paramInValue)
                    {
                        item.最後修改資料帳戶 = paramInValue;
                    }
                }

                if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
                {
                    string paramIn = Request["最後修改資料時間"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題_基金組合).GetProperty("最後修改資料時間").PropertyType); ;

                    if (item.最後修改資料時間 != paramInValue)
                    {
                        item.最後修改資料時間 = paramInValue;
                    }
                }


                // The entity is saved only after all fields are applied. Any exception from the
                // conversions or the save goes to the catch block below.
                await item.SaveAsync();

                AjaxDone ajaxDone = new AjaxDone();
                ajaxDone.message = "操作成功";
                ajaxDone.statusCode = "200";
                // closeCurrent, together with rel and navTabId set to 議題_基金組合, tells the client
                // script which dialog to close and which tab the result belongs to.
                ajaxDone.callbackType = "closeCurrent";
                ajaxDone.rel = "議題_基金組合";
                ajaxDone.navTabId = "議題_基金組合";

                ViewBag.AjaxDone = ajaxDone;

                // The reply is serialized by fastJSON and sent as application/json, so the ViewBag
                // assignment above does not reach any view.
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // Every exception is turned into a status-500 AjaxDone carrying only a message. No
                // callback or target tab is set, and the exception details are not returned.
                AjaxDone ajaxDone = new AjaxDone();
                ajaxDone.message = "操作失敗";
                ajaxDone.statusCode = "500";

                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }
        #endregion
    }
}
