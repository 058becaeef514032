/*
 * Serves two login-gated MVC actions for the 版位 table: one builds a filtered, optionally sorted
 * query and returns either one page or every row, and the other loads a single row by its numeric
 * 版位_ID for an update form. Each action first checks the session and, when not logged in, returns
 * the retAjaxTimeout JSON text instead of a view. Query text is built with AsyncPoco's Sql
 * builder, with request values passed as @0 parameters, then run through the shared CMS database
 * instance. Results are wrapped in TableReturn or ItemReturn, together with the key column name
 * "版位_ID", and handed to the views through ViewBag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using Bamboo.BSTL.Extension;
using AsyncPoco;

namespace CMSWeb.Controllers
{
    public partial class HomeController
    {
        /// <summary>
        /// Carries list state back to the view; 版位_Table fills only PageNumber and NumberPerPage,
        /// and only on the paged path.
        /// </summary>
        public class TableInfo {
            public String Status;
            public string Keywords;
            // page info
            public long PageNumber;
            public long NumberPerPage;
            // orderBy info
            public String OrderField;
        }
        /// <summary>
        /// Copied field by field from AsyncPoco's page result, so counts and the page number follow
        /// AsyncPoco's 1-based paging.
        /// </summary>
        public class PageInfo
        {
            public long CurrentPage;
            public long ItemsPerPage;
            public long TotalItems;
            public long TotalPages;
        }
        /// <summary>
        /// Items is always set by 版位_Table, but PagingThumb and TableInfo stay null when the whole
        /// table is fetched with pageNum -1.
        /// </summary>
        public class TableReturn<T>
        {
            public IList<T> Items;
            public PageInfo PagingThumb;
            public TableInfo TableInfo;
            public String Key;
        }
        
        /// <summary>
        /// Single-row counterpart of TableReturn, used by 版位_ItemUpdate.
        /// </summary>
        public class ItemReturn<T>
        {
            public T Item;
            public String Key;
        }
		/// <summary>
		/// Both actions return this JSON text as plain content, with statusCode "301", in place of
		/// a view when the session is not logged in.
		/// </summary>
		public static string retAjaxTimeout = @"{
	""statusCode"":""301"",
	""message"":""\u4f1a\u8bdd\u8d85\u65f6\uff0c\u8bf7\u91cd\u65b0\u767b\u5f55\u3002"",
	""navTabId"":"""",
	""callbackType"":"""",
	""forwardUrl"":""""
}";
        // retAttachmentBringback(id:'', fileName:'', attachmentPath:'', attachmentSize:'')
        public static string retAttachmentBringback = @"{
    ""id"":""1000"",
    ""fileName"":""测试文件.txt"",
    ""attachmentPath"":""/upload/测试文件.txt"",
    ""attachmentSize"":""1024""
}";
        
            [Route("版位_Table")]
            public virtual async Task<ActionResult> 版位_Table()
            {
                TableReturn<CMSWeb.DB.CMS.版位> ret = new TableReturn<CMSWeb.DB.CMS.版位>();
                if (!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
                try
                {
                    // A pageNum of -1 switches to fetching all rows unpaged (see the branch
                    // below); any other value is treated as a page number.
                    int param_CurrentPage = Request["pageNum"].ParseInt(1); // default currentPage = 1
                    int param_ItemsPerPage = Request["numPerPage"].ParseInt(20); // default itemsPerPage = 20
                    
                    // "WHERE 1=1" lets every optional filter below be appended uniformly as " AND
                    // ...", whichever of them are present.
                    Sql query = Sql.Builder;
                    query.Append($@"
SELECT *
    FROM [{"版位"}] 
    WHERE 1=1
");
                    
                    // A filter is added only when its request value passes Nullify. Exact-match
                    // columns compare with =, while text columns use LIKE with % on both sides, so
                    // "A1" matches "XA1Y".
                    if (Request["版位_ID"].Nullify() != null) { query.Append($" AND [{"版位"}].{"版位_ID"}=@0", Request["版位_ID"]); } 
                    if (Request["版位代碼"].Nullify() != null) { query.Append($" AND [{"版位"}].{"版位代碼"} like N'%' + @0 + N'%'", Request["版位代碼"].ToString()); }
                    if (Request["內容描述"].Nullify() != null) { query.Append($" AND [{"版位"}].{"內容描述"} like N'%' + @0 + N'%'", Request["內容描述"].ToString()); }
                    if (Request["版位尺寸"].Nullify() != null) { query.Append($" AND [{"版位"}].{"版位尺寸"} like N'%' + @0 + N'%'", Request["版位尺寸"].ToString()); }
                    if (Request["格式型態"].Nullify() != null) { query.Append($" AND [{"版位"}].{"格式型態"}=@0", Request["格式型態"]); } 
                    if (Request["輪撥方式"].Nullify() != null) { query.Append($" AND [{"版位"}].{"輪撥方式"}=@0", Request["輪撥方式"]); } 
                    if (Request["版位有效碼"].Nullify() != null) { query.Append($" AND [{"版位"}].{"版位有效碼"}=@0", Request["版位有效碼"]); } 
                    if (Request["最後修改資料帳戶"].Nullify() != null) { query.Append($" AND [{"版位"}].{"最後修改資料帳戶"} like N'%' + @0 + N'%'", Request["最後修改資料帳戶"].ToString()); }
                    if (Request["最後修改資料時間"].Nullify() != null) { query.Append($" AND [{"版位"}].{"最後修改資料時間"}=@0", Request["最後修改資料時間"]); } 
                    // order handle
                    var orderDirection = Request["orderDirection"] ?? ""; 
                    var orderField = Request["orderField"] ?? ""; 
                    // Raw request values go to the view before they are checked, so the view
                    // echoes them even when they are ignored for sorting.
                    ViewBag.orderDirection = orderDirection;
                    ViewBag.orderField = orderField;
                    
                    // Only the exact lowercase strings "asc" and "desc" enable sorting; "ASC" or
                    // an unknown orderField leaves the query unsorted. The column name in ORDER BY
                    // comes from a literal, never from the request text.
                    if (orderDirection == "asc" || orderDirection == "desc") {
                        
                        if (Request["orderField"] == "版位_ID") {
                            query.Append($"ORDER BY {"版位_ID"} {orderDirection.ToUpper()}");
                        }
                        if (Request["orderField"] == "版位代碼") {
                            query.Append($"ORDER BY {"版位代碼"} {orderDirection.ToUpper()}");
                        }
                        if (Request["orderField"] == "內容描述") {
                            query.Append($"ORDER BY {"內容描述"} {orderDirection.ToUpper()}");
                        }
                        if (Request["orderField"] == "版位尺寸") {
                            query.Append($"ORDER BY {"版位尺寸"} {orderDirection.ToUpper()}");
                        }
                        if (Request["orderField"] == "格式型態") {
                            query.Append($"ORDER BY {"格式型態"} {orderDirection.ToUpper()}");
                        }
                        if (Request["orderField"] == "輪撥方式") {
                            query.Append($"ORDER BY {"輪撥方式"} {orderDirection.ToUpper()}");
                        }
                        if (Request["orderField"] == "版位有效碼") {
                            query.Append($"ORDER BY {"版位有效碼"} {orderDirection.ToUpper()}");
                        }
                        if (Request["orderField"] == "最後修改資料帳戶") {
                            query.Append($"ORDER BY {"最後修改資料帳戶"} {orderDirection.ToUpper()}");
                        }
                        if (Request["orderField"] == "最後修改資料時間") {
                            query.Append($"ORDER BY {"最後修改資料時間"} {orderDirection.ToUpper()}");
                        }
                    }
                    CMSWeb.DB.CMS.CMS db = CMSWeb.DB.CMS.CMS.GetInstance();
                    // With pageNum=3 and numPerPage=20, PageAsync returns rows 41–60 plus total
                    // counts. The else-if condition is always true when it is reached.
                    if (param_CurrentPage != -1) {
                        var page = await db.PageAsync<CMSWeb.DB.CMS.版位>(param_CurrentPage, param_ItemsPerPage, query);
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
                    }   else if (param_CurrentPage == -1)
                    {
                        ret.Items = await db.FetchAsync<CMSWeb.DB.CMS.版位>(query);
                    }
                        // Names the primary key column so the view can build per-row links or
                        // actions.
                        ret.Key = "版位_ID";

                        ViewBag.Table = ret;
                    }
                    catch (Exception) {
                        throw;
                    }
                    return View(MVC.Home.Views.版位_Table);
            }
            
            [Route("版位_ItemUpdate")]
            public virtual async Task<ActionResult> 版位_ItemUpdate() {
                ItemReturn<CMSWeb.DB.CMS.版位> ret = new ItemReturn<CMSWeb.DB.CMS.版位>();
                if (!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
                try {
                    Sql query = Sql.Builder;
                    query.Append($@"
SELECT *
    FROM [{"版位"}] 
    WHERE 1=1
");
                    // A missing id throws InvalidOperationException, and a non-numeric id makes
                    // int.Parse throw FormatException before any query runs.
                    if (Request["版位_ID"].Nullify() != null) { query.Append($" AND {"版位_ID"}=@0", int.Parse(Request["版位_ID"]));} else {
                        throw new InvalidOperationException("版位_ID"); // primary key format error 
                    }
                    // If several rows ever match, the DESC order plus First below picks the
                    // highest id.
                    query.Append($"ORDER BY {"版位_ID"} DESC");
                    
                    CMSWeb.DB.CMS.CMS db = CMSWeb.DB.CMS.CMS.GetInstance();
                    var items = await db.FetchAsync<CMSWeb.DB.CMS.版位>(query);
                    // An id with no matching row throws the same InvalidOperationException message
                    // as a missing id.
                    if (!items.Any()) {
                        throw new InvalidOperationException("版位_ID"); // relative check failed
                    }
                    var item = items.First();
                    // Replaces the empty instance created at the start, which is used only if the
                    // code returns early.
                    ret = new ItemReturn<CMSWeb.DB.CMS.版位>{ Item = item, Key = "版位_ID" };
                    ViewBag.Item = ret;
                } catch (Exception) {
                    throw;
                }
                return View(MVC.Home.Views.版位_ItemUpdate);
            }
        }
}
