/*
 * Shows the 素材 add-item view to logged-in users; anyone else gets the retAjaxTimeout text instead
 * of the view.
 */
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {

        [Route("素材_ItemAdd")]
        public virtual async Task<ActionResult> 素材_ItemAdd()
        {
            if (!CMSWeb._Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

            return View(MVC.Home.Views.素材_ItemAdd);
        }
    }
}
