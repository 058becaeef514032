using System.Web.Mvc;

namespace QualeRix.Controllers
{
    /// <summary>
    /// Base of the module controllers: makes a module's model and renders its view.
    /// </summary>
    public class CommonController : Controller
    {
        /// <summary>
        /// A new model for the module. The module's parameters (mnid, modid) are read by
        /// CMSUtil.GetMenuFromParams / GetModuleFromParams where a page needs them.
        /// </summary>
        protected T GetModel<T>(string parameters, string moduleName) where T : new()
        {
            return new T();
        }

        /// <summary>Renders the module's view (Views/{controller}/{view}.cshtml) with the model.</summary>
        protected ActionResult TemplateView(object model, string view)
        {
            return TemplateView(model, view, false);
        }

        /// <summary>Renders the module's view, as a partial (no layout) when partial is set.</summary>
        protected ActionResult TemplateView(object model, string view, bool partial)
        {
            if (partial)
            {
                return PartialView(view, model);
            }
            return View(view, model);
        }
    }
}
