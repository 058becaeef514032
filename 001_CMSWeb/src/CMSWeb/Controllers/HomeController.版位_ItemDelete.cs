/*
 * Deletes the 版位 row chosen by the posted 版位_ID and answers an Ajax caller with a JSON status
 * object. A caller who is not logged in gets the timeout content instead. Any failure, such as a
 * missing or non-numeric ID or no matching row, is caught and returned as a 500 status message
 * rather than thrown.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CMSWeb.DB.CMS;
using CMSWeb._Code;
using Bamboo.BSTL.Extension;
using CMSWeb._Code.Models;
using System.Web.Caching;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {

        [HttpPost, ValidateAntiForgeryToken]
        [Route("版位_ItemDeleteDone")]
        public async virtual System.Threading.Tasks.Task<ActionResult> 版位_ItemDelete()
        {
            var ret = new ItemReturn<版位>();
            // The login check sits outside the try, so a timed-out caller gets the timeout content
            // rather than a JSON status.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                var query = AsyncPoco.Sql.Builder;

                // The "1=1" lets the ID condition be appended with a leading AND.
                query.Append(string.Format(@"
SELECT *
    FROM [{0}] 
    WHERE 1=1
", nameof(版位)));

                if (Request["版位_ID"].Nullify() != null)
                {
                    // int.Parse throws on non-numeric input, and the catch below turns that into
                    // the failure response.
                    query.Append(string.Format(@" AND {0}=@0", nameof(版位.版位_ID)), int.Parse(Request["版位_ID"]));
                }
                else
                {
                    throw new InvalidOperationException("版位_ID");
                }

                query.Append(string.Format(@"ORDER BY {0} DESC", nameof(版位.版位_ID)));

                var items = await CMS.GetInstance().FetchAsync<版位>(query);
                if (!items.Any())
                {
                    throw new InvalidOperationException("版位_ID");
                }

                var item = items.First();
                await item.DeleteAsync();
                var ajaxDone = new AjaxDone() { message = "操作成功", statusCode = "200", rel = "版位", navTabId = "版位" };
                ViewBag.AjaxDone = ajaxDone;
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception)
            {
                // The failure response leaves rel and navTabId unset, unlike the success response.
                var ajaxDone = new AjaxDone() { message = "操作失敗", statusCode = "500" };
                return Content(fastJSON.JSON.ToJSON(ajaxDone), "application/json");
            }
        }



    }
}
