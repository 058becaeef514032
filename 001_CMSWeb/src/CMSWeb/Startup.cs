using Microsoft.Owin;
using Owin;

[assembly: OwinStartupAttribute(typeof(CMSWeb.Startup))]
namespace CMSWeb
{
    public class Startup
    {
        /// <summary>
        /// OWIN finds this method through the assembly attribute; it registers no middleware.
        /// </summary>
        public void Configuration(IAppBuilder app)
        {
        }
    }
}
