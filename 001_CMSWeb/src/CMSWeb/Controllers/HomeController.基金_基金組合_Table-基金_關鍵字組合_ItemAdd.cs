/*
 * Serves a filtered, sortable, paged table of 基金_基金組合 rows, plus two actions that only render
 * views. The table action first checks the session, then builds an AsyncPoco SQL query. Each
 * non-empty request field adds one parameterized condition. An ORDER BY is added only for a known
 * column and direction. The rows are then either paged or fetched in full, and the result is
 * handed to the view through ViewBag.Table, with the sort settings echoed in ViewBag.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using CMSWeb._Code;
using Bamboo.BSTL.Extension;
using CMSWeb.DB.CMS;
namespace CMSWeb.Controllers
{ 
    public partial class HomeController : Controller
    {
     [Route("基金_基金組合_Table")]public virtual async Task<ActionResult> 基金_基金組合_Table()
    {
        var ret = new TableReturn<基金_基金組合>();
        // A caller who is not logged in gets the retAjaxTimeout content instead of the table view,
        // before any request field is read.
        if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
        try {
            var param_CurrentPage = Request["pageNum"].ParseInt(1);
            var param_ItemsPerPage = Request["numPerPage"].ParseInt(20);
            AsyncPoco.Sql query = AsyncPoco.Sql.Builder;
            // "WHERE 1=1" lets every optional filter below start with " AND" without tracking
            // whether it is the first condition.
            query.Append(@"
SELECT *
    FROM [基金_基金組合] 
    WHERE 1=1
");
            //關鍵字搜尋
            if (Request["基金_基金組合_ID"].Nullify() != null)
            {
                // Parameter numbering restarts at @0 in each Append call, and the request value
                // goes in as a parameter rather than as SQL text.
                query.Append(" AND [基金_基金組合].基金_基金組合_ID=@0", Request["基金_基金組合_ID"]);
            }

            //關鍵字搜尋
            if (Request["組別_ID"].Nullify() != null)
            {
                query.Append(" AND [基金_基金組合].組別_ID=@0", Request["組別_ID"]);
            }

            //關鍵字搜尋
            if (Request["基金_ID"].Nullify() != null)
            {
                query.Append(" AND [基金_基金組合].基金_ID=@0", Request["基金_ID"]);
            }

            //關鍵字搜尋
            if (Request["FUNDCODE"].Nullify() != null)
            {
                // The value is wrapped in % for a substring match; for example, FUNDCODE "AB"
                // becomes "%AB%" and matches any code containing AB.
                query.Append(" AND [基金_基金組合].FUNDCODE like @0", "%" + Request["FUNDCODE"].ToString() + "%");
            }

            //關鍵字搜尋
            if (Request["最後修改資料帳戶"].Nullify() != null)
            {
                query.Append(" AND [基金_基金組合].最後修改資料帳戶 like @0", "%" + Request["最後修改資料帳戶"].ToString() + "%");
            }

            //關鍵字搜尋
            if (Request["最後修改資料時間"].Nullify() != null)
            {
                query.Append(" AND [基金_基金組合].最後修改資料時間=@0", Request["最後修改資料時間"]);
            }

            string orderDirection = Request["orderDirection"] ?? "";
            string orderField = Request["orderField"] ?? "";
            ViewBag.orderDirection = orderDirection;
            ViewBag.orderField = orderField;

            // The direction is placed directly into the SQL text, so it is used only when it is
            // exactly "asc" or "desc".
            if (orderDirection == "asc" || orderDirection == "desc")
            {
                // Each branch writes a literal column name, not the request value, so at most one
                // ORDER BY is added, and an unknown orderField adds none.
                if (Request["orderField"] == "基金_基金組合_ID")
                {
                    query.Append($"ORDER BY 基金_基金組合_ID {orderDirection.ToUpper()}");
                }
                if (Request["orderField"] == "組別_ID")
                {
                    query.Append($"ORDER BY 組別_ID {orderDirection.ToUpper()}");
                }
                if (Request["orderField"] == "基金_ID")
                {
                    query.Append($"ORDER BY 基金_ID {orderDirection.ToUpper()}");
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

            CMS db = CMS.GetInstance();
            // A pageNum of -1 fetches every matching row unpaged; in that case PagingThumb and
            // TableInfo stay unset, and Read_DependentTable is not called.
            if (param_CurrentPage != -1)
            {
                var page = await db.PageAsync<基金_基金組合>(param_CurrentPage, param_ItemsPerPage, query);
                ret.Items = page.Items;
                // Read_DependentTable runs for every row on the page at once, and the method waits
                // for all of them before building the paging info.
                await Task.WhenAll(page.Items.Select(r => r.Read_DependentTable()));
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
                ret.Items = await db.FetchAsync<基金_基金組合>(query);
            }
            // Key tells the view which column identifies each row.
            ret.Key = "基金_基金組合_ID";
        } catch (Exception) {
            throw;
        }
        ViewBag.Table = ret;
        return View(MVC.Home.Views.基金_基金組合_Table);
    }

     /// <summary>
     /// Renders the search form only; it runs no query and does no session check.
     /// </summary>
     [Route("基金_基金組合_TableSearch")]public virtual async Task<ActionResult> 基金_基金組合_TableSearch()
    {
        return View(MVC.Home.Views.基金_基金組合_TableSearch);
    }

     [Route("基金_關鍵字組合_ItemAdd")]public virtual async Task<ActionResult> 基金_關鍵字組合_ItemAdd()
    {
        if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
        return View(MVC.Home.Views.基金_關鍵字組合_ItemAdd);
    }
    }
}
