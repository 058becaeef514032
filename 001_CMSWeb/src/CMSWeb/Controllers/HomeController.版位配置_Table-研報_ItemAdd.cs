/*
 * Builds a query over the 版位配置 table from the request's filter and sort parameters, runs it
 * through AsyncPoco either one page at a time or in full, and passes the result to the view
 * through ViewBag.Table. The search and 研報 add actions only render their views, and the add action
 * runs the same login check first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb.DB.CMS;
using fastJSON;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("版位配置_Table")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 版位配置_Table()
        {
            var ret = new TableReturn<版位配置>();

            // A session that is not logged in gets the retAjaxTimeout text instead of the view,
            // before any query is built or run.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {
                var param_CurrentPage = Request["pageNum"].ParseInt(1);
                var param_ItemsPerPage = Request["numPerPage"].ParseInt(20);
                var query = Sql.Builder;

                #region 查詢條件
                // WHERE 1=1 lets each optional filter below be appended as " AND ..." whether or
                // not an earlier filter was added.
                query.Append(string.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", "版位配置"));

                if (Request["版位配置_ID"].Nullify() != null)
                {
                    // Each filter value is bound as @0 of its own fragment, and the Sql builder
                    // renumbers parameters per Append, so two or three filters can each use @0
                    // without clashing.
                    query.Append(string.Format(" AND [{0}].{1}=@0",
                        "版位配置", "版位配置_ID"),
                        Request["版位配置_ID"]);
                }

                if (Request["版位_ID"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0",
                        "版位配置", "版位_ID"),
                        Request["版位_ID"]);
                }

                if (Request["素材_ID"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0",
                        "版位配置", "素材_ID"),
                        Request["素材_ID"]);
                }

                #endregion

                #region 排序
                var orderDirection = Request["orderDirection"] ?? "";
                var orderField = Request["orderField"] ?? "";
                // The raw sort values go to the view even when they are empty or were not used in
                // the query.
                ViewBag.orderDirection = orderDirection;
                ViewBag.orderField = orderField;

                // Only "asc" or "desc" reach the SQL, and the column comes from three fixed
                // literals, so request text never enters ORDER BY; any other orderField leaves the
                // query unsorted.
                if (orderDirection == "asc" || orderDirection == "desc")
                {

                    if (Request["orderField"] == "版位配置_ID")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}",
                            "版位配置_ID", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "版位_ID")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}",
                            "版位_ID", orderDirection.ToUpper()));
                    }

                    if (Request["orderField"] == "素材_ID")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}",
                            "素材_ID", orderDirection.ToUpper()));
                    }
                }
                #endregion

                var db = CMS.GetInstance();
                // A pageNum of -1 fetches every matching row without paging or paging info; any
                // other value is paged, e.g. pageNum=3 with numPerPage=20 asks for rows 41 to 60.
                if (param_CurrentPage != -1)
                {
                    var page = await db.PageAsync<版位配置>(param_CurrentPage, param_ItemsPerPage, query);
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
                    ret.Items = await db.FetchAsync<版位配置>(query);
                }

                // Key names the column used to identify each row of the returned table.
                ret.Key = "版位配置_ID";
                ViewBag.Table = ret;
            }
            catch (Exception)
            {
                throw;
            }

            return View(MVC.Home.Views.版位配置_Table);
        }

        [Route("版位配置_TableSearch")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 版位配置_TableSearch()
        {
            return View(MVC.Home.Views.版位配置_TableSearch);
        }
        [Route("研報_ItemAdd")]
        public virtual async System.Threading.Tasks.Task<ActionResult> 研報_ItemAdd()
        {
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            return View(MVC.Home.Views.研報_ItemAdd);
        }
    }
    
}
