/*
 * Returns the search form view for the 研報_關鍵字組合 table, with no login check and no data loaded.
 */
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {

        [Route("研報_關鍵字組合_TableSearch")]
        public virtual async Task<ActionResult> 研報_關鍵字組合_TableSearch()
        {
            return View(MVC.Home.Views.研報_關鍵字組合_TableSearch);
        }
    }
}
