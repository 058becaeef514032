/*
 * Shows 組別 records as a table, filtered and sorted by request values, and serves the search view
 * and the 議題 add form. 組別_Table checks the login, builds one SQL statement from the optional
 * request fields, and may add an ORDER BY clause. It then either loads one page and the dependent
 * data for each row, or loads every matching row when pageNum is -1. The result goes to the view
 * through ViewBag.Table.
 */
using CMSWeb.DB;
using CMSWeb.DB.CMS;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Bamboo.BSTL.Extension;
using AsyncPoco;


namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        #region 組別 -- Table, Add, Search, 編輯表頭, 編輯內容

        [Route("組別_Table")]
        public virtual async Task<ActionResult> 組別_Table()
        {
            // Collects the rows, the paging data and the key column name for the view. It stays
            // empty if no query branch runs.
            var ret = new TableReturn<組別>();

            // Authorization
            if (!_Code.SessionObj.GetInstance().IsLogged()) { return Content(retAjaxTimeout); }

            try
            {
                // A pageNum of -1 selects the unpaged fetch below. Any other value is passed to
                // PageAsync as the page number.
                int param_CurrentPage = Request["pageNum"].ParseInt(1);
                int param_ItemsPerPage = Request["numPerPage"].ParseInt(20);

                // Additional column and row filtering here
                var query = Sql.Builder;
                // WHERE 1=1 lets every optional filter below begin with AND, whichever filters are
                // present.
                query.Append($@"
SELECT *
    FROM [{組別.TableName}] 
    WHERE 1=1
");
                // Each Append has its own argument list, so @0 binds to that call's value. The
                // request text is sent as a parameter and is not spliced into the SQL.
                if (Request["組別_ID"].Nullify() != null)
                {
                    query.Append($@" AND [{組別.TableName}].{組別.Columns.組別_ID}=@0", Request["組別_ID"]);
                }
                if (Request["組別類別_ID"].Nullify() != null)
                {
                    query.Append($@" AND [{組別.TableName}].{組別.Columns.組別類別_ID}=@0", Request["組別類別_ID"]);
                }
                if (Request["組別名稱"].Nullify() != null)
                {
                    // The name filter wraps the value in % for a substring match. For example,
                    // 組別名稱=abc matches "xabcx", while the ID filters need an exact value.
                    query.Append($@" AND [{組別.TableName}].{組別.Columns.組別名稱} like @0", "%" + Request["組別名稱"] + "%");
                }
                if (Request["組別內容描述"].Nullify() != null)
                {
                    query.Append($@" AND [{組別.TableName}].{組別.Columns.組別內容描述}=@0", Request["組別內容描述"]);
                }
                if (Request["關鍵字_ID"].Nullify() != null)
                {
                    query.Append($@" AND [{組別.TableName}].{組別.Columns.關鍵字_ID}=@0", Request["關鍵字_ID"]);
                }
                if (Request["基金_ID"].Nullify() != null)
                {
                    query.Append($@" AND [{組別.TableName}].{組別.Columns.基金_ID}=@0", Request["基金_ID"]);
                }
                if (Request["組別有效碼"].Nullify() != null)
                {
                    query.Append($@" AND [{組別.TableName}].{組別.Columns.組別有效碼}=@0", Request["組別有效碼"]);
                }
                if (Request["最後修改資料帳戶"].Nullify() != null)
                {
                    query.Append($@" AND [{組別.TableName}].{組別.Columns.最後修改資料帳戶} like @0", "%" + Request["最後修改資料帳戶"] + "%");
                }
                if (Request["最後修改資料時間"].Nullify() != null)
                {
                    query.Append($@" AND [{組別.TableName}].{組別.Columns.最後修改資料時間}=@0", Request["最後修改資料時間"]);
                }

                // The raw values go to ViewBag even when they are not applied, so the view can
                // show the requested sort state.
                var orderDirection = Request["orderDirection"] ?? "";
                var orderField = Request["orderField"] ?? "";
                ViewBag.orderDirection = orderDirection;
                ViewBag.orderField = orderField;
                // Only "asc" and "desc" pass this check, since the direction is interpolated into
                // the SQL text. An orderField that is not in the list below adds no ORDER BY.
                if (orderDirection == "asc" || orderDirection == "desc")
                {
                    if (Request["orderField"] == "組別_ID")
                    {
                        query.Append($@"ORDER BY {組別.Columns.組別_ID} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "組別類別_ID")
                    {
                        query.Append($@"ORDER BY {組別.Columns.組別類別_ID} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "組別名稱")
                    {
                        query.Append($@"ORDER BY {組別.Columns.組別名稱} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "組別內容描述")
                    {
                        query.Append($@"ORDER BY {組別.Columns.組別內容描述} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "關鍵字_ID")
                    {
                        query.Append($@"ORDER BY {組別.Columns.關鍵字_ID} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "基金_ID")
                    {
                        query.Append($@"ORDER BY {組別.Columns.基金_ID} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "組別有效碼")
                    {
                        query.Append($@"ORDER BY {組別.Columns.組別有效碼} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "最後修改資料帳戶")
                    {
                        query.Append($@"ORDER BY {組別.Columns.最後修改資料帳戶} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "最後修改資料時間")
                    {
                        query.Append($@"ORDER BY {組別.Columns.最後修改資料時間} {orderDirection.ToUpper()}");
                    }
                }
                var db = CMS.GetInstance();
                // Query
                if (param_CurrentPage != -1)
                {
                    // AsyncPoco's PageAsync runs a count query and a page query. TotalItems and
                    // TotalPages come from the count, and page numbers start at 1.
                    var page = await db
                        .PageAsync<組別>(
                            param_CurrentPage,
                            param_ItemsPerPage,
                            query
                        );
                    ret.Items = page.Items;
                    // Starts Read_DependentTable for every row on this page at once and waits for
                    // all of them before rendering. Rows from the unpaged branch are not loaded
                    // this way.
                    await Task.WhenAll(page.Items.Select(r => r.Read_DependentTable()));
                    ret.PagingThumb = new PageInfo()
                    {
                        CurrentPage = page.CurrentPage,
                        ItemsPerPage = page.ItemsPerPage,
                        TotalItems = page.TotalItems,
                        TotalPages = page.TotalPages
                    };
                    // Copies the page number and page size as returned by the database layer, not
                    // the raw request values.
                    ret.TableInfo = new TableInfo();
                    ret.TableInfo.PageNumber = page.CurrentPage;
                    ret.TableInfo.NumberPerPage = page.ItemsPerPage;
                }

                else if (param_CurrentPage == -1)
                {
                    // Returns all matching rows. PagingThumb and TableInfo stay unset, so the view
                    // must handle them being absent.
                    ret.Items = await db
                    .FetchAsync<組別>(
                        query
                    );
                }
                // Tells the view which column identifies each row.
                ret.Key = "組別_ID";
                ViewBag.Table = ret;

            }
            catch (Exception) { throw; }
            // Renders the table view. Exceptions from the query are rethrown unchanged, so this
            // line is reached only on success or on the not-logged-in early return above.
            return View(MVC.Home.Views.組別_Table_OW);
        }
        [Route("組別_TableSearch")]
        public virtual async Task<ActionResult> 組別_TableSearch()
        {
            // Unlike the other actions here, this one makes no login check before returning its
            // view.
            return View(MVC.Home.Views.組別_TableSearch);
        }

        #endregion 組別 -- Table, Add, Search, 編輯表頭, 編輯內容

        #region 議題_Table -- Table, Add, Search

        [Route("議題_ItemAdd")]
        public virtual async Task<ActionResult> 議題_ItemAdd()
        {
            // Authorization
            if (!_Code.SessionObj.GetInstance().IsLogged()) { return Content(retAjaxTimeout); }
            // Returns the add form for 議題 without loading any data. The login check comes first,
            // so a logged-out caller gets retAjaxTimeout instead of the form.
            return View(MVC.Home.Views.議題_ItemAdd);
        }
        #endregion 議題_ItemAdd -- Table, Add, Search

    }
}
