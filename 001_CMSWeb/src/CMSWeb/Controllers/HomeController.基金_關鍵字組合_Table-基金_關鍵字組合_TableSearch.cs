/*
 * Serves a listing of the 基金_關鍵字組合 table to logged-in users, narrowed by optional request fields
 * and sorted by an optional column. 基金_關鍵字組合_Table builds an AsyncPoco query from the request. It
 * runs the query either as one page or, when pageNum is -1, as a full fetch for export. The result
 * goes to its view as a TableReturn in ViewBag. 基金_關鍵字組合_TableSearch only returns its view and
 * runs no query.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using AsyncPoco;
using Microsoft.Owin.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Configuration;
using System.Net.Mail;
using CMSWeb.DB.CMS;
using CMSWeb._Code;
using Bamboo.BSTL.Extension;

namespace CMSWeb.Controllers
{
  public partial class HomeController : Controller
  {
    #region 基金_關鍵字組合

    [Route("基金_關鍵字組合_Table")]
    public async virtual Task<ActionResult> 基金_關鍵字組合_Table()
    {
      var ret = new TableReturn<基金_關鍵字組合>();
      // The session check runs before any query is built, so a caller who is not logged in gets
      // the retAjaxTimeout content instead of the view.
      if (!SessionObj.GetInstance().IsLogged())
        return Content(retAjaxTimeout);

      try
      {
        //Paging Control
        int param_CurrentPage = Request["pageNum"].ParseInt(1);
        int param_ItemsPerPage = Request["numPerPage"].ParseInt(20);

        //Sql Command
        Sql query = Sql.Builder;
        // WHERE 1=1 lets each optional filter below begin with AND, whichever of them are present.
        query.Append($@"
SELECT *
    FROM [基金_關鍵字組合] 
    WHERE 1=1
");
         if (Request["基金_關鍵字組合_ID"].Nullify() != null)
        {
          // Each filter passes its request value as @0 of its own appended fragment, so the value
          // travels as a parameter rather than as SQL text.
          query.Append($@" AND [基金_關鍵字組合].基金_關鍵字組合_ID=@0", Request["基金_關鍵字組合_ID"]);
        }
         if (Request["組別_ID"].Nullify() != null)
        {
          query.Append($@" AND [基金_關鍵字組合].組別_ID=@0", Request["組別_ID"]);
        }
         if (Request["關鍵字_ID"].Nullify() != null)
        {
          query.Append($@" AND [基金_關鍵字組合].關鍵字_ID=@0", Request["關鍵字_ID"]);
        }
         if (Request["關鍵字詞"].Nullify() != null)
        {
          query.Append($@" AND [基金_關鍵字組合].關鍵字詞=@0", Request["關鍵字詞"]);
        }
         if (Request["權重"].Nullify() != null)
        {
          query.Append($@" AND [基金_關鍵字組合].權重=@0", Request["權重"]);
        }
         if (Request["有效碼"].Nullify() != null)
        {
          query.Append($@" AND [基金_關鍵字組合].有效碼=@0", Request["有效碼"]);
        }
         if (Request["最後修改資料帳戶"].Nullify() != null)
        {
          query.Append($@" AND [基金_關鍵字組合].最後修改資料帳戶=@0", Request["最後修改資料帳戶"]);
        }
        if (Request["最後修改資料時間"].Nullify() != null)
        {
          query.Append($@" AND [基金_關鍵字組合].最後修改資料時間=@0", Request["最後修改資料時間"]);
        }
        string orderDirection = Request["orderDirection"] ?? "";
        string orderField = Request["orderField"] ?? "";
        ViewBag.orderDirection = orderDirection;
        ViewBag.orderField = orderField;
        // Sorting is added only when orderDirection is exactly asc or desc and orderField equals
        // one of the listed column names. The direction is upper-cased into the SQL, and any other
        // field value leaves the query unsorted.
        if (orderDirection == "asc" || orderDirection == "desc")
        {
          if (Request["orderField"] == "基金_關鍵字組合_ID") { query.Append($@"ORDER BY 基金_關鍵字組合_ID {orderDirection.ToUpper()}"); }
          if (Request["orderField"] == "組別_ID") { query.Append($@"ORDER BY 組別_ID {orderDirection.ToUpper()}"); }
          if (Request["orderField"] == "關鍵字_ID") { query.Append($@"ORDER BY 關鍵字_ID {orderDirection.ToUpper()}"); }
          if (Request["orderField"] == "關鍵字詞") { query.Append($@"ORDER BY 關鍵字詞 {orderDirection.ToUpper()}"); }
          if (Request["orderField"] == "權重") { query.Append($@"ORDER BY 權重 {orderDirection.ToUpper()}"); }
          if (Request["orderField"] == "有效碼") { query.Append($@"ORDER BY 有效碼 {orderDirection.ToUpper()}"); }
          if (Request["orderField"] == "最後修改資料帳戶") { query.Append($@"ORDER BY 最後修改資料帳戶 {orderDirection.ToUpper()}"); }
          if (Request["orderField"] == "最後修改資料時間") { query.Append($@"ORDER BY 最後修改資料時間 {orderDirection.ToUpper()}"); }
        }

        var db = CMS.GetInstance();
        // Any pageNum other than -1 is paged. For example, pageNum=3 with numPerPage=20 asks
        // PageAsync for rows 41 to 60 along with the totals copied into PagingThumb.
        if (param_CurrentPage != -1)
        {
          var page = await db.PageAsync<基金_關鍵字組合>(param_CurrentPage, param_ItemsPerPage, query);
          ret.Items = page.Items;
          ret.PagingThumb = new PageInfo()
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
        // ALL for export
        else if (param_CurrentPage == -1)
        {
          // The export path fills only Items, so PagingThumb and TableInfo stay unset for the
          // view.
          ret.Items = await db.FetchAsync<基金_關鍵字組合>(query);
        }
        // Key
        ret.Key = "基金_關鍵字組合_ID";

        // Data
        ViewBag.Table = ret;
      }
      catch (Exception)
      {
        throw;
      }
      // The view reads the rows from ViewBag.Table and the current sort from ViewBag.orderField
      // and ViewBag.orderDirection.
      return View(MVC.Home.Views.基金_關鍵字組合_Table);
    }

    [Route("基金_關鍵字組合_TableSearch")]
    public async virtual Task<ActionResult> 基金_關鍵字組合_TableSearch()
    {
      return View(MVC.Home.Views.基金_關鍵字組合_TableSearch);
    }

    #endregion
  }
}
