/*
 * Serves the 研報_關鍵字組合 list page. After a login check it reads filter, sort and paging values from
 * the request and builds one SQL SELECT over the 研報_關鍵字組合 table with AsyncPoco's Sql builder. It
 * then runs that query either as one page or as a full fetch. The rows and paging data go into a
 * TableReturn stored in ViewBag.Table, and the sort settings are stored in ViewBag beside it.
 */
using Bamboo.BSTL.Extension;
using CMSWeb.DB.CMS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using AsyncPoco;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {

        [Route("研報_關鍵字組合_Table")]
        public virtual async Task<ActionResult> 研報_關鍵字組合_Table()
        {
            var ret = new TableReturn<研報_關鍵字組合>();

            // Without a logged-in session the response is just the retAjaxTimeout text, and no
            // query runs.
            if (!CMSWeb._Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            try
            {

                // ParseInt gets 1 and 20 as fallbacks; a pageNum of -1 is kept and later means no
                // paging.
                int param_CurrentPage = Request["pageNum"].ParseInt(1);
 int param_ItemsPerPage = Request["numPerPage"].ParseInt(20);
 Sql query = Sql.Builder;
          // WHERE 1=1 lets every optional filter below start with AND, whether or not an earlier
          // one was added.
          query.Append($@"
SELECT *
    FROM [{typeof(研報_關鍵字組合).Name}] 
    WHERE 1=1
");
          // A filter is added only when its value is non-empty after Nullify, and it tests exact
          // equality. Each fragment uses @0 because the Sql builder numbers arguments per Append
          // and renumbers them when joining, so values go in as parameters.
          if (Request["研報_關鍵字組合_ID"].Nullify() != null)
               {
                    query.Append($" AND [{typeof(研報_關鍵字組合).Name}].{nameof(研報_關鍵字組合.研報_關鍵字組合_ID)}=@0", Request["研報_關鍵字組合_ID"]);
               }
               if (Request["組別_ID"].Nullify() != null)
               {
                    query.Append($" AND [{typeof(研報_關鍵字組合).Name}].{nameof(研報_關鍵字組合.組別_ID)}=@0", Request["組別_ID"]);
               }
               if (Request["關鍵字_ID"].Nullify() != null)
               {
                    query.Append($" AND [{typeof(研報_關鍵字組合).Name}].{nameof(研報_關鍵字組合.關鍵字_ID)}=@0", Request["關鍵字_ID"]);
               }
               if (Request["關鍵字詞"].Nullify() != null)
               {
                    query.Append($" AND [{typeof(研報_關鍵字組合).Name}].{nameof(研報_關鍵字組合.關鍵字詞)}=@0", Request["關鍵字詞"]);
               }
               if (Request["權重"].Nullify() != null)
               {
                    query.Append($" AND [{typeof(研報_關鍵字組合).Name}].{nameof(研報_關鍵字組合.權重)}=@0", Request["權重"]);
               }
               if (Request["有效碼"].Nullify() != null)
               {
                    query.Append($" AND [{typeof(研報_關鍵字組合).Name}].{nameof(研報_關鍵字組合.有效碼)}=@0", Request["有效碼"]);
               }
               if (Request["最後修改資料帳戶"].Nullify() != null)
               {
                    query.Append($" AND [{typeof(研報_關鍵字組合).Name}].{nameof(研報_關鍵字組合.最後修改資料帳戶)}=@0", Request["最後修改資料帳戶"]);
               }
               if (Request["最後修改資料時間"].Nullify() != null)
               {
                    query.Append($" AND [{typeof(研報_關鍵字組合).Name}].{nameof(研報_關鍵字組合.最後修改資料時間)}=@0", Request["最後修改資料時間"]);
               }
               // The raw sort values go to the view even when the query ignores them.
               string orderDirection = Request["orderDirection"] ?? "";
          string orderField = Request["orderField"] ?? "";
          ViewBag.orderDirection = orderDirection;
          ViewBag.orderField = orderField;
          // Only asc or desc reaches the SQL, and only one of the eight column names below adds an
          // ORDER BY. For example, orderField=權重 with desc gives ORDER BY 權重 DESC, while an
          // unknown field leaves rows unsorted.
          if (orderDirection == "asc" || orderDirection == "desc")
               {
                    if (Request["orderField"] == "研報_關鍵字組合_ID")
                    {
                         query.Append($"ORDER BY {nameof(研報_關鍵字組合.研報_關鍵字組合_ID)} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "組別_ID")
                    {
                         query.Append($"ORDER BY {nameof(研報_關鍵字組合.組別_ID)} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "關鍵字_ID")
                    {
                         query.Append($"ORDER BY {nameof(研報_關鍵字組合.關鍵字_ID)} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "關鍵字詞")
                    {
                         query.Append($"ORDER BY {nameof(研報_關鍵字組合.關鍵字詞)} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "權重")
                    {
                         query.Append($"ORDER BY {nameof(研報_關鍵字組合.權重)} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "有效碼")
                    {
                         query.Append($"ORDER BY {nameof(研報_關鍵字組合.有效碼)} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "最後修改資料帳戶")
                    {
                         query.Append($"ORDER BY {nameof(研報_關鍵字組合.最後修改資料帳戶)} {orderDirection.ToUpper()}");
                    }
                    if (Request["orderField"] == "最後修改資料時間")
                    {
                         query.Append($"ORDER BY {nameof(研報_關鍵字組合.最後修改資料時間)} {orderDirection.ToUpper()}");
                    }
               }
               CMS db = CMS.GetInstance();
               // Any pageNum but -1 runs a paged query; pageNum=3 with numPerPage=20 asks for rows
               // 41 to 60, plus total row and page counts.
               if (param_CurrentPage != -1)
               {
                    var page = await db.PageAsync<研報_關鍵字組合>(param_CurrentPage, param_ItemsPerPage, query);
		
		    ret.Items = page.Items;

		
		    // Page position is copied from the result, not from the request values.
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
		    // With pageNum -1, every matching row is fetched and PagingThumb and TableInfo are not
		    // set here.
		    ret.Items = await db.FetchAsync<研報_關鍵字組合>(query);

               }
		
               ret.Key = "研報_關鍵字組合_ID";

               ViewBag.Table = ret;
          }

          catch (Exception)
          {
               throw;
          }

            // The data reaches the view only through ViewBag, as no model is passed.
            return View(MVC.Home.Views.研報_關鍵字組合_Table);
        }
    }
}
