using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;

namespace CMSWeb
{
    /// <summary>
    /// Starts the web app: HomeController's [Route] attributes, the default
    /// {controller}/{action}/{id} route of the other controllers, filters and bundles.
    /// </summary>
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapMvcAttributeRoutes();
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            BundleConfig.RegisterBundles(BundleTable.Bundles);
        }
    }
}
