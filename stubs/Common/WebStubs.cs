// Replacements for T4MVCExtensions (T4Extensions.TimestampString), System.Web.Optimization
// (BundleCollection) and Owin (IAppBuilder): the members the web app names.
namespace System.Web.Mvc
{
    public static class T4Extensions
    {
        /// <summary>The file's last write time as a cache-busting query value.</summary>
        public static string TimestampString(string virtualPath)
        {
            var path = HttpContext.Current.Server.MapPath(virtualPath);
            return IO.File.GetLastWriteTime(path).ToString("yyyyMMddHHmmss");
        }
    }
}

namespace System.Web.Optimization
{
    public class BundleCollection
    {
    }

    public static class BundleTable
    {
        public static readonly BundleCollection Bundles = new BundleCollection();
    }
}

namespace Owin
{
    public interface IAppBuilder
    {
    }
}
