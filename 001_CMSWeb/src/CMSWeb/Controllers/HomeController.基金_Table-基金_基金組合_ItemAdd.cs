/*
 * Builds the admin list page for rows of the [基金] table, plus two simpler pages for searching and
 * adding items. 基金_Table first checks the session login. It then starts an AsyncPoco query from
 * rows that are ready and not deleted, narrows it with an AND clause for each filter field present
 * in the request, and may add one ORDER BY from a fixed list of columns. It loads either one page
 * or every matching row into a TableReturn, which it hands to the view through ViewBag. The two
 * other actions only render their views, and only the ItemAdd action checks the login first.
 */
using AsyncPoco;
using CMSWeb.DB.CMS;
using Bamboo.BSTL.Extension;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace CMSWeb.Controllers
{
    public partial class HomeController
    {
        ///<summary>
        ///基金
        ///</summary>
        [Route("基金_Table")]
        public virtual async Task<ActionResult> 基金_Table()
        {
            // The result object starts empty; Items, Key and, for paged reads, PagingThumb and
            // TableInfo are filled in further down before it goes into ViewBag.Table.
            var ret = new TableReturn<基金>();
            // When the session is not logged in, the action returns the retAjaxTimeout content
            // instead of a view and runs no query.
            if (!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                // pageNum and numPerPage come from the request, with 1 and 20 passed as the
                // fallback values to ParseInt. A pageNum of -1 is a special value: further down it
                // skips paging and loads every matching row.
                int param_CurrentPage = Request["pageNum"].ParseInt(1);
                int param_ItemsPerPage = Request["numPerPage"].ParseInt(20);
                // Sql.Builder gives a fresh AsyncPoco Sql object. Each Append adds a fragment, and
                // any values passed with it are bound as parameters instead of being pasted into
                // the SQL text.
                var query = Sql.Builder;
                // The base query keeps only rows with IsReady = 1 and DelRmk = 0. Every filter
                // below adds an AND clause, so it can only narrow this set.
                query.Append(@"
SELECT     *
FROM         [基金]
WHERE     (IsReady = 1) AND (DelRmk = 0)
");
                // A filter is added only when Nullify() on the request value gives back non-null.
                // Absent fields add no clause, so a request with no filters returns every ready,
                // non-deleted row.
                if (Request["FundCode"].Nullify() != null)
                {
                    // FundCode is the only partial match: the value is wrapped in % signs for
                    // LIKE, so "123" becomes "%123%" and matches any code that contains 123. In
                    // AsyncPoco, @0 in each Append refers to that call's own first argument, so
                    // every filter can reuse @0.
                    query.Append((string.Format(" AND [{0}].{1} like @0", "基金", "FundCode")), "%" + Request["FundCode"].ToString() + "%");
                }

                if (Request["ClassInfo_Code"].Nullify() != null)
                {
                    // From here on, each filter is an exact equality match on one column of [基金],
                    // with the raw request string bound as the parameter. The table and column
                    // names come from literals in the code, never from the request.
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "ClassInfo_Code")), Request["ClassInfo_Code"]);
                }

                if (Request["Info_Code"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "Info_Code")), Request["Info_Code"]);
                }

                if (Request["Area"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "Area")), Request["Area"]);
                }

                if (Request["ISIN_CODE"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "ISIN_CODE")), Request["ISIN_CODE"]);
                }

                if (Request["Name"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "Name")), Request["Name"]);
                }

                if (Request["NameEng"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "NameEng")), Request["NameEng"]);
                }

                if (Request["CP_Name"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "CP_Name")), Request["CP_Name"]);
                }

                if (Request["CP_NameEng"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "CP_NameEng")), Request["CP_NameEng"]);
                }

                if (Request["CT_Name"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "CT_Name")), Request["CT_Name"]);
                }

                if (Request["CT_NameEng"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "CT_NameEng")), Request["CT_NameEng"]);
                }

                if (Request["InvestmentStrategy"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "InvestmentStrategy")), Request["InvestmentStrategy"]);
                }

                if (Request["InvestmentStrategyEng"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "InvestmentStrategyEng")), Request["InvestmentStrategyEng"]);
                }

                if (Request["Category_Name"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "Category_Name")), Request["Category_Name"]);
                }

                if (Request["Category_NameEng"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "Category_NameEng")), Request["Category_NameEng"]);
                }

                if (Request["BroadAssetClass_Name"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "BroadAssetClass_Name")), Request["BroadAssetClass_Name"]);
                }

                if (Request["BroadAssetClass_NameEng"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "BroadAssetClass_NameEng")), Request["BroadAssetClass_NameEng"]);
                }

                if (Request["PrimaryBenchMarkIndexNameEng"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "PrimaryBenchMarkIndexNameEng")), Request["PrimaryBenchMarkIndexNameEng"]);
                }

                if (Request["CatePrimaryIndex_Name"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "CatePrimaryIndex_Name")), Request["CatePrimaryIndex_Name"]);
                }

                if (Request["CatePrimaryIndex_NameEng"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "CatePrimaryIndex_NameEng")), Request["CatePrimaryIndex_NameEng"]);
                }

                if (Request["Custodian"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "Custodian")), Request["Custodian"]);
                }

                if (Request["InceptionYmdOn"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "InceptionYmdOn")), Request["InceptionYmdOn"]);
                }

                if (Request["Currency_Code"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "Currency_Code")), Request["Currency_Code"]);
                }

                if (Request["MSPrimaryIndex_Name"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "MSPrimaryIndex_Name")), Request["MSPrimaryIndex_Name"]);
                }

                if (Request["MSPrimaryIndex_NameEng"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "MSPrimaryIndex_NameEng")), Request["MSPrimaryIndex_NameEng"]);
                }

                if (Request["DistnbutionStatus"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "DistnbutionStatus")), Request["DistnbutionStatus"]);
                }

                if (Request["DividendDistributionFrequency"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "DividendDistributionFrequency")), Request["DividendDistributionFrequency"]);
                }

                if (Request["RiskLevel"].Nullify() != null)
                {
                    query.Append((string.Format(" AND [{0}].{1}=@0", "基金", "RiskLevel")), Request["RiskLevel"]);
                }

                // Missing sort parameters become empty strings, so the comparisons below never see
                // null.
                var orderDirection = Request["orderDirection"] ?? "";

                var orderField = Request["orderField"] ?? "";

                // The raw sort values go into ViewBag before any check, so the view gets back
                // exactly what the client sent, including values that did not produce an ORDER BY.
                ViewBag.orderDirection = orderDirection;
                ViewBag.orderField = orderField;

                // Sorting is applied only when the direction is exactly "asc" or "desc" in lower
                // case. For example, "ASC" adds no ORDER BY. The direction is upper-cased only
                // after this check.
                if (orderDirection == "asc" || orderDirection == "desc")
                {
                    // orderField is compared with a fixed list of column names, and only the
                    // matching literal goes into the SQL. At most one branch can match, so at most
                    // one ORDER BY is appended. An unknown field name leaves the query unsorted.
                    if (Request["orderField"] == "FundCode")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "FundCode", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "ClassInfo_Code")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "ClassInfo_Code", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "Info_Code")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "Info_Code", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "Area")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "Area", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "ISIN_CODE")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "ISIN_CODE", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "Name")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "Name", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "NameEng")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "NameEng", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "CP_Name")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "CP_Name", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "CP_NameEng")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "CP_NameEng", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "CT_Name")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "CT_Name", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "CT_NameEng")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "CT_NameEng", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "InvestmentStrategy")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "InvestmentStrategy", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "InvestmentStrategyEng")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "InvestmentStrategyEng", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "Category_Name")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "Category_Name", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "Category_NameEng")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "Category_NameEng", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "BroadAssetClass_Name")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "BroadAssetClass_Name", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "BroadAssetClass_NameEng")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "BroadAssetClass_NameEng", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "PrimaryBenchMarkIndexNameEng")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "PrimaryBenchMarkIndexNameEng", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "CatePrimaryIndex_Name")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "CatePrimaryIndex_Name", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "CatePrimaryIndex_NameEng")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "CatePrimaryIndex_NameEng", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "Custodian")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "Custodian", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "InceptionYmdOn")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "InceptionYmdOn", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "Currency_Code")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "Currency_Code", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "MSPrimaryIndex_Name")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "MSPrimaryIndex_Name", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "MSPrimaryIndex_NameEng")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "MSPrimaryIndex_NameEng", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "DistnbutionStatus")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "DistnbutionStatus", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "DividendDistributionFrequency")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "DividendDistributionFrequency", orderDirection.ToUpper()));
                    }
                    if (Request["orderField"] == "RiskLevel")
                    {
                        query.Append(string.Format("ORDER BY {0} {1}", "RiskLevel", orderDirection.ToUpper()));
                    }
                }
                // The database object comes from CMS.GetInstance(). The same query object serves
                // both the paged read and the full read below.
                CMS db = CMS.GetInstance();
                // Any page number other than -1 (including 0 or negative values from the request)
                // goes to the paged read.
                if (param_CurrentPage != -1)
                {
                    // PageAsync runs the built query for one page and also reports the total row
                    // count and page count. For example, 45 matches with 20 per page gives a
                    // TotalPages of 3.
                    var page = await db.PageAsync<基金>(param_CurrentPage, param_ItemsPerPage, query);
                    ret.Items = page.Items;
                    // PagingThumb copies the page counters that the paged read returns, so the
                    // view can draw its pager from these values rather than the requested ones.
                    ret.PagingThumb = new PageInfo
                    {
                        CurrentPage = page.CurrentPage,
                        ItemsPerPage = page.ItemsPerPage,
                        TotalItems = page.TotalItems,
                        TotalPages = page.TotalPages
                    };
                    // TableInfo records the page number and page size that the paged read actually
                    // returned, alongside PagingThumb.
                    ret.TableInfo = new TableInfo();
                    ret.TableInfo.PageNumber = page.CurrentPage;
                    ret.TableInfo.NumberPerPage = page.ItemsPerPage;
                }
                else if (param_CurrentPage == -1)
                {
                    // With pageNum = -1, FetchAsync returns every matching row in one list.
                    // PagingThumb and TableInfo stay unset in this branch, so the view has no
                    // paging data.
                    ret.Items = await db.FetchAsync<基金>(query);
                }
                // Key names the column that identifies each row of 基金 for the view.
                ret.Key = "基金_ID";
                // The view reads the result from ViewBag.Table rather than from a model argument.
                ViewBag.Table = ret;
            }
            catch (Exception)
            {
                // A bare throw passes any query or database exception on to the caller with its
                // original stack trace. No view is returned in that case.
                throw;
            }

            // The view is chosen through the generated MVC.Home.Views name instead of a literal
            // path.
            return View(MVC.Home.Views.基金_Table);
        }
        ///<summary>
        ///基金_TableSearch
        ///</summary>
        [Route("基金_TableSearch")]
        public virtual async Task<ActionResult> 基金_TableSearch()
        {
            // Only renders the search view. It reads no request data, runs no query and has no
            // login check.
            return View(MVC.Home.Views.基金_TableSearch);
        }
        ///<summary>
        ///基金_基金組合_ItemAdd
        ///</summary>
        [Route("基金_基金組合_ItemAdd")]
        public virtual async Task<ActionResult> 基金_基金組合_ItemAdd()
        {
            // Uses the same session check as 基金_Table. When not logged in, it returns the
            // retAjaxTimeout content instead of the add view.
            if (!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            // Renders the add view without reading request data or touching the database.
            return View(MVC.Home.Views.基金_基金組合_ItemAdd);
        }
    }
}
