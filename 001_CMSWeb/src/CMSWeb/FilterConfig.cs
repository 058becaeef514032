/*
 * Registers MVC's HandleErrorAttribute globally so unhandled action exceptions get its error-view
 * handling.
 */
using System.Web;
using System.Web.Mvc;

namespace CMSWeb
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
