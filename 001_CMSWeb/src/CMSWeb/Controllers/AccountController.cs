using System.Web.Mvc;
using System.Web.Security;
using TN.ComLib;

namespace CMSWEB.Controllers
{
    /// <summary>
    /// Sign-in stand-in of the admission admin screens (the host's sign-in is not part of the code):
    /// forms authentication against the users table (USERS) of the admission database.
    /// CMSUtil.CheckAdRole sends an unsigned request here with the address to return to.
    /// </summary>
    public class AccountController : Controller
    {
        public ActionResult Login(string ReturnUrl)
        {
            ViewBag.ReturnUrl = ReturnUrl;
            if (User.Identity.IsAuthenticated && !string.IsNullOrEmpty(ReturnUrl))
            {
                // A signed-in user sent here lacks the role of the screen asked for.
                ViewBag.ERROR = "Tài khoản " + User.Identity.Name + " không có quyền vào trang này.";
            }
            return View();
        }

        [HttpPost]
        public ActionResult Login(string userName, string password, string ReturnUrl)
        {
            SYS.Model.USERS user = null;
            // Empty fields would drop out of the condition, so they never match.
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                user = CommonHelper<SYS.Model.USERS>.GetOne(new SYS.Model.USERS { USER_ID = userName, PASSWORD = password });
            }
            if (user == null)
            {
                ViewBag.ReturnUrl = ReturnUrl;
                ViewBag.UserName = userName;
                ViewBag.ERROR = "Sai tên đăng nhập hoặc mật khẩu.";
                return View();
            }

            FormsAuthentication.SetAuthCookie(user.USER_ID, false);
            if (Url.IsLocalUrl(ReturnUrl))
            {
                return Redirect(ReturnUrl);
            }
            return RedirectToAction("Home", "AdmissionManage");
        }

        public ActionResult Logout()
        {
            FormsAuthentication.SignOut();
            return RedirectToAction("Login");
        }
    }
}
