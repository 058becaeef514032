using System;
using System.Web.Mvc;

namespace CMSWEB.Controllers
{
    /// <summary>
    /// Stand-in for the site's captcha: draws a random five-digit code, keeps it in
    /// Session["captcha_ADM"] (which the admission form checks) and shows it as plain text.
    /// </summary>
    public class CaptchaController : Controller
    {
        private static readonly Random random = new Random();

        public ActionResult Admission()
        {
            string code;
            lock (random)
            {
                code = random.Next(0, 100000).ToString("00000");
            }
            Session["captcha_ADM"] = code;
            Response.Cache.SetNoStore();
            return Content(code, "text/plain");
        }
    }
}
