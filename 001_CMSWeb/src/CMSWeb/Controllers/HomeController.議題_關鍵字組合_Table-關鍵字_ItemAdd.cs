/*
 * Serves three views. The first is a filtered, sortable and optionally paged listing of 議題_關鍵字組合
 * rows read through AsyncPoco. The second is its search form. The third is the 關鍵字_ItemAdd form.
 * The listing builds one Sql query in a fixed order: the base SELECT, then optional AND filters,
 * then an optional ORDER BY. It then hands that query to either PageAsync or FetchAsync and passes
 * the result to the view through ViewBag.Table.
 */
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb.DB.CMS;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        [Route("議題_關鍵字組合_Table")]
        public virtual async Task<ActionResult> 議題_關鍵字組合_Table()
        {
            var ret = new TableReturn<議題_關鍵字組合>();

            // When the session is not logged in, the action returns the retAjaxTimeout content
            // instead of the view, and no query is built or run.
            if (SessionObj.GetInstance().IsLogged() == false) return Content(retAjaxTimeout);
            try
            {

                // A pageNum of -1 is checked later to choose an unpaged fetch of every matching
                // row. Any other value is passed to PageAsync as the page number.
                int param_CurrentPage = Request["pageNum"].ParseInt(1);
                int param_ItemsPerPage = Request["numPerPage"].ParseInt(20);

                // The WHERE 1=1 base lets each optional filter below start with AND, whichever
                // filters are present.
                Sql query = Sql.Builder;
                query.Append(string.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", 議題_關鍵字組合.TableName));
                // Each filter puts only a column name from the model's constants into the SQL
                // text. The request value goes in as the @0 parameter. Filters that apply combine
                // with AND.
                if (Request["議題_關鍵字組合_ID"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1}=@0", 議題_關鍵字組合.TableName, 議題_關鍵字組合.PrimaryKey),
                        Request["議題_關鍵字組合_ID"]);
                }
                if (Request["組別_ID"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1}=@0", 議題_關鍵字組合.TableName, 議題_關鍵字組合.Columns.組別_ID),
                        Request["組別_ID"]);
                }
                if (Request["關鍵字_ID"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1}=@0", 議題_關鍵字組合.TableName, 議題_關鍵字組合.Columns.關鍵字_ID),
                        Request["關鍵字_ID"]);
                }
                if (Request["最後修改資料帳戶"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1}=@0", 議題_關鍵字組合.TableName, 議題_關鍵字組合.Columns.最後修改資料帳戶),
                        Request["最後修改資料帳戶"]);
                }
                if (Request["最後修改資料時間"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1}=@0", 議題_關鍵字組合.TableName, 議題_關鍵字組合.Columns.最後修改資料時間),
                        Request["最後修改資料時間"]);
                }



                string orderDirection = Request["orderDirection"] ?? "";
                string orderField = Request["orderField"] ?? "";

                // Both order values are copied to the view as received, even when the direction is
                // not valid and no sorting is applied.
                ViewBag.orderDirection = orderDirection;
                ViewBag.orderField = orderField;

                // Sorting is added only when the direction is exactly "asc" or "desc". The field
                // must also equal one of the five names below. Only a known column constant
                // reaches the ORDER BY, and at most one branch can match.
                if (orderDirection == "asc" || orderDirection == "desc")
                {
                    if (Request["orderField"] == "議題_關鍵字組合_ID")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}",議題_關鍵字組合.PrimaryKey, orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "組別_ID")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}",議題_關鍵字組合.Columns.組別_ID, orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "關鍵字_ID")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}",議題_關鍵字組合.Columns.關鍵字_ID, orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "最後修改資料帳戶")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}",議題_關鍵字組合.Columns.最後修改資料帳戶, orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "最後修改資料時間")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}",議題_關鍵字組合.Columns.最後修改資料時間, orderDirection.ToUpper()));
                    }
                }


                var db = CMS.GetInstance();
                // For example, pageNum=3 and numPerPage=20 call PageAsync(3, 20, query). AsyncPoco
                // pages are 1-based, so this returns rows 41 to 60 with the total counts.
                if (param_CurrentPage != -1)
                {
                    Page<議題_關鍵字組合> page = await db.PageAsync<議題_關鍵字組合>(param_CurrentPage, param_ItemsPerPage, query);

                    ret.Items = page.Items;
                    ret.PagingThumb = new PageInfo
                    {
                        CurrentPage = page.CurrentPage,
                        ItemsPerPage = page.ItemsPerPage,
                        TotalItems = page.TotalItems,
                        TotalPages = page.TotalPages,
                    };
                    ret.TableInfo = new TableInfo();
                    ret.TableInfo.PageNumber = page.CurrentPage;
                    ret.TableInfo.NumberPerPage = page.ItemsPerPage;
                }
                else if (param_CurrentPage == -1)
                {
                    // The unpaged path fills only Items. PagingThumb and TableInfo are left unset,
                    // so the view must handle them being absent.
                    ret.Items = await db.FetchAsync<議題_關鍵字組合>(query);
                }
                // Key tells the view which column identifies each row.
                ret.Key = 議題_關鍵字組合.PrimaryKey;

                ViewBag.Table = ret;
            }
            catch (System.Exception)
            {
                throw;
            }

            return View(MVC.Home.Views.議題_關鍵字組合_Table);
        }

        [Route("議題_關鍵字組合_TableSearch")]
        public virtual async Task<ActionResult> 議題_關鍵字組合_TableSearch()
        {

            // Returns the search form directly. Unlike the other two actions, it performs no login
            // check.
            return View(MVC.Home.Views.議題_關鍵字組合_TableSearch);
        }

        [Route("關鍵字_ItemAdd")]
        public virtual async Task<ActionResult> 關鍵字_ItemAdd()
        {
            // Uses the same login guard as the table action before showing the add form.
            if (SessionObj.GetInstance().IsLogged() == false) return Content(retAjaxTimeout);
            return View(MVC.Home.Views.關鍵字_ItemAdd);
        }
    }
}
