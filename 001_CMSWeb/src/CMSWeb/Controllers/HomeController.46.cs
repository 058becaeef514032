using System.Web.Mvc;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
    }
}
