/*
 * Serves three pages of the Home controller: a filtered, sortable and optionally paged list of 素材
 * rows, a search view for that list, and an add view for 組別. The list action first checks the
 * session. It then turns request fields into an AsyncPoco Sql query with parameterized conditions
 * and an optional ORDER BY, and runs the query paged or unpaged. The result reaches the view as a
 * TableReturn in ViewBag.Table, and the raw sort values go into ViewBag beside it so the view can
 * show the current sort.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Linq.Expressions;

using AsyncPoco;
using CMSWeb._Code;
using CMSWeb.DB.CMS;
using Bamboo.BSTL.Extension;


namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
       
        /// <summary>
        /// Builds the 素材 list from request fields. Each non-empty field adds one condition, and the
        /// conditions are joined by AND, so more fields narrow the result. The action ends by
        /// rendering the 素材_Table view.
        /// </summary>
        [Route("素材_Table")]
        public virtual async Task<ActionResult> 素材_Table()
        {
            // Created before the session check, but it is only filled and used once the session
            // check passes.
            TableReturn<素材> ret = new TableReturn<素材>();

            // A request without a logged-in session gets the retAjaxTimeout content instead of the
            // table, and no query is built.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                // pageNum and numPerPage are read through ParseInt with 1 and 20 as its arguments.
                // A pageNum of -1 later switches paging off.
                int param_CurrentPage = Request["pageNum"].ParseInt(1);
                int param_ItemsPerPage = Request["numPerPage"].ParseInt(20);
                // WHERE 1=1 is always true, so every optional filter below can start with " AND"
                // whether or not an earlier filter was added.
                Sql query = Sql.Builder;
                query.Append(
    string.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", "素材"));
                //索引
                if (Request["素材_ID"].Nullify() != null)
                {
                    // A field is skipped when Nullify returns null for it. Values are passed as
                    // arguments, not spliced into the SQL. In AsyncPoco each Append numbers its
                    // own arguments from @0, so every fragment can use @0 without clashing.
                    query.Append(string.Format(" AND [{0}].{1}=@0", "素材", "素材_ID"),
Request["素材_ID"]);


                }

                //edit
                if (Request["素材代碼"].Nullify() != null)
                {
                    // Text fields match as substrings. For example, 素材代碼=AB becomes the argument
                    // "%AB%", which matches XABY as well as AB.
                    query.Append(
                        string.Format(" AND [{0}].{1} like @0", "素材", "素材代碼"), "%" + Request["素材代碼"] + "%");
                }
                //edit
                if (Request["版位區塊"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1} like @0", "素材", "版位區塊"), "%" + Request["版位區塊"] + "%");
                }
                //edit
                if (Request["素材標題"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1} like @0", "素材", "素材標題"), "%" + Request["素材標題"] + "%");
                }
                //edit
                if (Request["素材摘要"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1} like @0", "素材", "素材摘要"), "%" + Request["素材摘要"] + "%");
                }
                //edit
                if (Request["素材尺寸_寬"].Nullify() != null)
                {
                    // Size fields use exact equality, so the request string must match the stored
                    // value exactly. A partial value matches nothing, unlike the LIKE filters
                    // above.
                    query.Append(string.Format(" AND [{0}].{1}=@0", "素材", "素材尺寸_寬"),
Request["素材尺寸_寬"]);


                }
                //edit
                if (Request["素材尺寸_高"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "素材", "素材尺寸_高"),
Request["素材尺寸_高"]);


                }
                //edit
                if (Request["到達網址"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1} like @0", "素材", "到達網址"), "%" + Request["到達網址"] + "%");
                }
                //edit
                if (Request["替代文字"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1} like @0", "素材", "替代文字"), "%" + Request["替代文字"] + "%");
                }
                //edit
                if (Request["圖片path"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1} like @0", "素材", "圖片path"), "%" + Request["圖片path"] + "%");
                }
                //edit
                if (Request["HTML5碼"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1} like @0", "素材", "HTML5碼"), "%" + Request["HTML5碼"] + "%");
                }
                //edit
                if (Request["目標視窗"].Nullify() != null)
                {
                    // This field and the ones after it, including the two 放送 times, 曝光率權重, 素材有效碼
                    // and the two 最後修改 fields, also use exact equality with the raw request
                    // string.
                    query.Append(string.Format(" AND [{0}].{1}=@0", "素材", "目標視窗"),
Request["目標視窗"]);


                }
                //edit
                if (Request["放送開始時間"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "素材", "放送開始時間"),
Request["放送開始時間"]);


                }
                //edit
                if (Request["放送結束時間"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "素材", "放送結束時間"),
Request["放送結束時間"]);


                }
                //edit
                if (Request["關鍵字組合"].Nullify() != null)
                {
                    query.Append(
                        string.Format(" AND [{0}].{1} like @0", "素材", "關鍵字組合"), "%" + Request["關鍵字組合"] + "%");
                }
                //edit
                if (Request["曝光率權重"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "素材", "曝光率權重"),
Request["曝光率權重"]);


                }
                //edit
                if (Request["素材有效碼"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "素材", "素材有效碼"),
Request["素材有效碼"]);


                }
                //edit
                if (Request["最後修改資料帳戶"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "素材", "最後修改資料帳戶"),
Request["最後修改資料帳戶"]);


                }
                //edit
                if (Request["最後修改資料時間"].Nullify() != null)
                {
                    query.Append(string.Format(" AND [{0}].{1}=@0", "素材", "最後修改資料時間"),
Request["最後修改資料時間"]);


                }

                string orderDirection = "";
                string orderField = "";
                // Missing sort parameters become empty strings, so the comparisons below never see
                // null.
                orderDirection = Request["orderDirection"] == null ? "" : Request["orderDirection"];
                orderField = Request["orderField"] == null ? "" : Request["orderField"];
                // The raw values go to the view even when they are not valid and no ORDER BY is
                // added.
                ViewBag.orderDirection = orderDirection;
                ViewBag.orderField = orderField;

                // Sorting applies only when the direction is exactly "asc" or "desc", in lower
                // case. Any other value, such as "ASC", leaves the query unsorted.
                if (orderDirection == "asc" || orderDirection == "desc")
                {
                    // The column name in the SQL always comes from one of these literals and never
                    // from the request, so only the listed columns can be sorted on. A field that
                    // matches none of them adds no ORDER BY.
                    if (Request["orderField"] == "素材_ID")
                    {
                        // Example: orderField=素材標題 with orderDirection=desc appends "ORDER BY 素材標題
                        // DESC". At most one of these branches can match, because each compares
                        // the field to a different literal.
                        query.Append(string.Format("ORDER BY {0} {1}", "素材_ID", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "素材代碼")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "素材代碼", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "版位區塊")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "版位區塊", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "素材標題")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "素材標題", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "素材摘要")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "素材摘要", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "素材尺寸_寬")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "素材尺寸_寬", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "素材尺寸_高")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "素材尺寸_高", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "到達網址")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "到達網址", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "替代文字")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "替代文字", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "圖片path")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "圖片path", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "HTML5碼")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "HTML5碼", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "目標視窗")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "目標視窗", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "放送開始時間")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "放送開始時間", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "放送結束時間")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "放送結束時間", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "關鍵字組合")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "關鍵字組合", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "曝光率權重")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "曝光率權重", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "素材有效碼")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "素材有效碼", orderDirection.ToUpper()));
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
                //param_CurrentPage=-1 禁用分頁
                CMS db = CMS.GetInstance();
                // Any value other than -1, including 0 or other negatives, is handed to PageAsync
                // unchanged.
                if (param_CurrentPage != -1)
                {
                    // PageAsync runs the filtered and sorted query for a single page. It also
                    // reports the total count, which fills TotalItems and TotalPages.
                    var page = await db.PageAsync<素材>(param_CurrentPage, param_ItemsPerPage, query);
                    ret.Items = page.Items;
                    // The paging figures are copied from the page result, so the view gets the
                    // values that AsyncPoco actually used rather than the raw request numbers.
                    ret.PagingThumb = new PageInfo {
                        CurrentPage = page.CurrentPage,
                        ItemsPerPage = page.ItemsPerPage,
                        TotalItems = page.TotalItems,
                        TotalPages = page.TotalPages
                    };


                    // TableInfo repeats the page number and page size for the view.
                    ret.TableInfo = new TableInfo();
                    ret.TableInfo.PageNumber = page.CurrentPage;
                    ret.TableInfo.NumberPerPage = page.ItemsPerPage;
                }
                else if (param_CurrentPage == -1)
                {
                    // With paging off, every matching row is fetched, and PagingThumb and
                    // TableInfo are left as the new TableReturn set them.
                    ret.Items = await db.FetchAsync<素材>(query);
                }
                // Tells the view which column identifies each row.
                ret.Key = "素材_ID";
                // The view reads the result from ViewBag.Table rather than from a model argument.
                ViewBag.Table = ret;
            }
            catch (Exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace, so query failures
                // reach the caller unchanged.
                throw;
            }
            return View(MVC.Home.Views.素材_Table);
          
        }
        /// <summary>
        /// Renders the search form view for the 素材 list. It does not read the request and does not
        /// check the session.
        /// </summary>
        [Route("素材_TableSearch")]
        public virtual async Task<ActionResult> 素材_TableSearch()    
        { 
            return View(MVC.Home.Views.素材_TableSearch);
        }
        /// <summary>
        /// Renders the add view for 組別 after the same session check that the list action uses. It
        /// queries no data.
        /// </summary>
        [Route("組別_ItemAdd")]
        public virtual async Task<ActionResult> 組別_ItemAdd()
        {
            // Without a logged-in session, the caller gets retAjaxTimeout instead of the view.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

             
            return View(MVC.Home.Views.組別_ItemAdd);
        }
    }
}
