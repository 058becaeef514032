/*
 * Serves three routed HomeController pages: a filtered, sortable and optionally paged list of
 * 研報_基金組合 rows, its search form, and the add form for 研報_關鍵字組合. The list action builds one
 * AsyncPoco Sql query from request fields, runs it through CMS.GetInstance(), and hands the result
 * to its view via ViewBag.Table. The list and add actions first check the session and return
 * retAjaxTimeout as plain content instead of a view when nobody is logged in.
 */
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb;
using CMSWeb._Code;
using CMSWeb.DB.CMS;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;

using CMSWeb.DB;
using fastJSON;
using System.Threading.Tasks;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("研報_基金組合_Table")]
        public async virtual Task<ActionResult> 研報_基金組合_Table()
        {
            // Filled in stages: Items always, paging data only on the paged path, and Key last.
            TableReturn<研報_基金組合> ret = new TableReturn<研報_基金組合>();
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            try
            {
                // Page number and page size come from the pageNum and numPerPage request fields,
                // with 1 and 20 given to ParseInt; a page number of -1 selects the unpaged path
                // below.
                int param_CurrentPage = Request["pageNum"].ParseInt(1);
                int param_ItemsPerPage = Request["numPerPage"].ParseInt(20);
                // WHERE 1=1 lets every optional filter start with AND, whichever of them are
                // present.
                Sql query = Sql.Builder;
                query.Append(@"
SELECT *
    FROM [研報_基金組合] 
    WHERE 1=1
");

                //Single text filter
                if (Request["研報_基金組合_ID"].Nullify() != null)
                {
                    // Each Append numbers its own arguments from @0, so every filter binds only
                    // its own request value.
                    query.Append(" AND [研報_基金組合].研報_基金組合_ID=@0", Request["研報_基金組合_ID"]);
                }
                //Single text filter
                if (Request["組別_ID"].Nullify() != null)
                {
                    query.Append(" AND [研報_基金組合].組別_ID=@0", Request["組別_ID"]);
                }
                //Single text filter
                if (Request["FUNDCODE"].Nullify() != null)
                {
                    query.Append(" AND [研報_基金組合].FUNDCODE=@0", Request["FUNDCODE"]);
                }
                //Single text filter
                if (Request["最後修改資料帳戶"].Nullify() != null)
                {
                    query.Append(" AND [研報_基金組合].最後修改資料帳戶=@0", Request["最後修改資料帳戶"]);
                }
                //Single Date filter
                if (Request["最後修改資料時間"].Nullify() != null)
                {
                    query.Append(" AND [研報_基金組合].最後修改資料時間=@0", Request["最後修改資料時間"]);
                }
                // Both values go back to the view through ViewBag, even when they do not lead to
                // an ORDER BY clause.
                string orderDirection = Request["orderDirection"] ?? ""; //Order direction
                string orderField = Request["orderField"] ?? ""; //Order field
                ViewBag.orderDirection = orderDirection;
                ViewBag.orderField = orderField;
                //Order By filed
                if (orderDirection == "asc" || orderDirection == "desc")
                {

                    // Only asc or desc reach the interpolated SQL, and only these five column
                    // names are matched, so any other orderField leaves the query unsorted.
                    if (Request["orderField"] == "研報_基金組合_ID")
                    {
                        query.Append($"ORDER BY 研報_基金組合_ID {orderDirection.ToUpper()}");
                    }

                    if (Request["orderField"] == "組別_ID")
                    {
                        query.Append($"ORDER BY 組別_ID {orderDirection.ToUpper()}");
                    }

                    if (Request["orderField"] == "FUNDCODE")
                    {
                        query.Append($"ORDER BY FUNDCODE {orderDirection.ToUpper()}");
                    }

                    if (Request["orderField"] == "最後修改資料帳戶")
                    {
                        query.Append($"ORDER BY 最後修改資料帳戶 {orderDirection.ToUpper()}");
                    }

                    if (Request["orderField"] == "最後修改資料時間")
                    {
                        query.Append($"ORDER BY 最後修改資料時間 {orderDirection.ToUpper()}");
                    }

                }
                var db = CMS.GetInstance();

                // For example, pageNum=3 and numPerPage=20 ask PageAsync for rows 41 to 60
                // together with total counts, while -1 fetches every matching row through
                // FetchAsync without PagingThumb or TableInfo.
                if (param_CurrentPage != -1)
                {
                    var page = await db.PageAsync<研報_基金組合>(param_CurrentPage, param_ItemsPerPage, query);
                    ret.Items = page.Items;
                    ret.PagingThumb = new PageInfo() { CurrentPage = page.CurrentPage, ItemsPerPage = page.ItemsPerPage, TotalItems = page.TotalItems, TotalPages = page.TotalPages };
                    ret.TableInfo = new TableInfo();
                    ret.TableInfo.PageNumber = page.CurrentPage;
                    ret.TableInfo.NumberPerPage = page.ItemsPerPage;
                }
                else if (param_CurrentPage == -1)
                {
                    ret.Items = await db.FetchAsync<研報_基金組合>(query);
                }

                // Names the column the view uses to identify each row.
                ret.Key = "研報_基金組合_ID";
                ViewBag.Table = ret;
            }
            catch (Exception)
            {
                throw;
            }
            return View(MVC.Home.Views.研報_基金組合_Table);
        }

        [Route("研報_基金組合_TableSearch")]
        public async virtual Task<ActionResult> 研報_基金組合_TableSearch()
        {
            // Renders only the search form; it queries no data and has no login check.
            return View(MVC.Home.Views.研報_基金組合_TableSearch);
        }
        [Route("研報_關鍵字組合_ItemAdd")]
        public async virtual Task<ActionResult> 研報_關鍵字組合_ItemAdd()
        {
            // Same login check as the list action, so a timed-out session gets retAjaxTimeout
            // instead of the add form.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            return View(MVC.Home.Views.研報_關鍵字組合_ItemAdd);
        }





    }


}
