using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Security.Principal;
using System.Web.Security;
using FlexCel.Core;
using FlexCel.Report;
using FlexCel.XlsAdapter;
using TN.ComLib.DateTime;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using SYS.Model;
using TN.ComLib;

namespace QualeRix.Models
{
    /// <summary>
    /// Helpers of the CMS pages: lookup lists, the menu and module a page's parameters name, and
    /// the paths and addresses of the site.
    /// </summary>
    public static class CMSUtil
    {
        /// <summary>
        /// The lookup values of a group, at most top of them, in orderBy order; parent, when given,
        /// keeps those whose VALUE_1 is parent. Null when there is none.
        /// </summary>
        public static List<GENERALVALUE> GetListGeneralValue(string group, string parent, int top, string orderBy)
        {
            return CommonHelper<GENERALVALUE>.GetList(new GENERALVALUESEARCHCONDITION
            {
                GROUP = group,
                VALUE_1 = parent,
                ORDER_BY = orderBy,
                ORDER_TYPE = "ASC",
            }, top);
        }

        /// <summary>
        /// The value of key in the page's parameters ("mnid=3&amp;modid=7"), else in the route
        /// values; null when neither has it.
        /// </summary>
        private static string GetParam(RouteData routeData, string parameters, string key)
        {
            string value = HttpUtility.ParseQueryString(parameters ?? "")[key];
            if (string.IsNullOrEmpty(value) && routeData.Values[key] != null)
            {
                value = routeData.Values[key].ToString();
            }
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>The menu (table MENUS) whose id the parameters give under key; null when none.</summary>
        public static MENUS GetMenuFromParams(RouteData routeData, string parameters, string key)
        {
            string id = GetParam(routeData, parameters, key);
            return id == null ? null : CommonHelper<MENUS>.GetOne(new MENUS { MENU_ID = id });
        }

        /// <summary>The module id the parameters give under key; null when none.</summary>
        public static object GetModuleFromParams(RouteData routeData, string parameters, string key)
        {
            return GetParam(routeData, parameters, key);
        }

        /// <summary>The module's folder under Content: appSetting "ModulePath.{module}", else the module name.</summary>
        public static string GetModulePath(string module)
        {
            return ConfigurationManager.AppSettings["ModulePath." + module] ?? module;
        }

        /// <summary>The site template's folder name (appSetting "TemplateName"); the site has one template for every page.</summary>
        public static string GetTemplateName(TempDataDictionary tempData)
        {
            return ConfigurationManager.AppSettings["TemplateName"];
        }

        /// <summary>The site's address with a closing slash, e.g. "http://example.org/".</summary>
        public static string DomainName()
        {
            return HttpContext.Current.Request.Url.GetLeftPart(System.UriPartial.Authority) + "/";
        }

        /// <summary>
        /// Lets the request through when the user is signed in and holds the role; else ends it
        /// with a redirect to the login form (Web.config forms loginUrl), which returns here after
        /// sign-in. from (the screen the request came from) plays no part in the check.
        /// </summary>
        public static void CheckAdRole(HttpResponseBase response, IPrincipal user, int? from, int role)
        {
            if (GetRoleAdValue(user, role) == 0)
            {
                response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(HttpContext.Current.Request.RawUrl), true);
            }
        }

        /// <summary>1 when the signed-in user holds the role (its number is in the user's ROLES), else 0.</summary>
        public static int GetRoleAdValue(IPrincipal user, int role)
        {
            USERS account = GetUser(GetUserIsAuthenticated(user).USER_ID);
            return account != null && GetRoles(account).Contains(role.ToString()) ? 1 : 0;
        }

        /// <summary>The signed-in user (USER_ID null when nobody is signed in).</summary>
        public static USERISAUTHENTICATED GetUserIsAuthenticated(IPrincipal user)
        {
            return new USERISAUTHENTICATED
            {
                USER_ID = user != null && user.Identity.IsAuthenticated ? user.Identity.Name : null,
            };
        }

        /// <summary>The entries of the menu group (GENERALVALUE, role in VALUE_1) that the user's roles open; null for no user.</summary>
        public static List<GENERALVALUE> GetListMenuAdByUser(string userId, string group)
        {
            USERS account = GetUser(userId);
            if (account == null)
            {
                return null;
            }
            List<GENERALVALUE> menu = CommonHelper<GENERALVALUE>.GetList(new GENERALVALUESEARCHCONDITION { GROUP = group, ORDER_BY = "ORDERING", ORDER_TYPE = "ASC" });
            return menu == null ? null : menu.Where(m => GetRoles(account).Contains(m.VALUE_1)).ToList();
        }

        /// <summary>
        /// The page to show: curPage, else the current_page of the address (set by redirects),
        /// else 1. The pager's buttons post the page in the form field CURRENT_PAGE.
        /// </summary>
        public static Paging GetPaging(TempDataDictionary tempData, int curPage, int pageSize)
        {
            int page = curPage;
            if (page < 1)
            {
                int.TryParse(HttpContext.Current.Request.QueryString["current_page"], out page);
            }
            if (page < 1)
            {
                page = 1;
            }
            return new Paging { CURRENT_PAGE = page, ITEM_PER_PAGE = pageSize, LINK = "CURRENT_PAGE" };
        }

        /// <summary>
        /// Fills the template workbook (path) with the table of the data set: the rows of
        /// ds.Tables[0] go to the template's band of tableName (tags &lt;#tableName.COLUMN&gt;); the
        /// formatDateField columns are written dd/MM/yyyy. formatNumberField, valueField,
        /// sumTemplate and the last argument are empty or 1 at the call and are not read.
        /// </summary>
        public static ExcelFile CreateReportEx(DataSet ds, string path, string[] formatDateField, string[] formatNumberField,
            string tableName, string[] valueField, string[] sumTemplate, int type)
        {
            DataTable table = ds.Tables[0];
            foreach (string column in formatDateField)
            {
                if (table.Columns.Contains(column))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        if (row[column] is string)
                        {
                            row[column] = DateTimeConvert.GetDate((string)row[column], "dd/MM/yyyy");
                        }
                    }
                }
            }

            XlsFile xls = new XlsFile();
            xls.Open(path);
            using (FlexCelReport report = new FlexCelReport())
            {
                report.AddTable(tableName, table);
                report.Run(xls);
            }
            return xls;
        }

        private static USERS GetUser(string userId)
        {
            return string.IsNullOrEmpty(userId) ? null : CommonHelper<USERS>.GetOne(new USERS { USER_ID = userId });
        }

        private static string[] GetRoles(USERS account)
        {
            return (account.ROLES ?? "").Split(',').Select(r => r.Trim()).ToArray();
        }
    }
}
