using System.Collections.Generic;
using System.Configuration;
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
    }
}
