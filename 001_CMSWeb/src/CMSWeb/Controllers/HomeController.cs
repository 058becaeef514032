/*
 * Serves the JSON and view endpoints behind a static admin page. The login action checks account
 * and password through LoginLogic and answers with an AjaxDone object serialized to JSON, with
 * status "200" on success and "500" on any failure. The upload action needs a logged-in session
 * and exactly one image file. It saves that file to temporary storage under a new GUID name and
 * sends the client a public record. A fuller record, which includes the temporary path, is kept in
 * Session under the same id. 基金_ItemAdd only returns its view to a logged-in session.
 */
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using CMSWeb.DB.CMS;
using fastJSON;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {

        /// <summary>index
        /// </summary>  
        /// <returns> </returns>
        public virtual ActionResult Index()
        {
            // Index renders no view; it only redirects the browser to the static page.
            return Redirect("/dwz_jui/index.html");
        }



        /// <summary>login done
        /// </summary>  
        /// <returns> </returns>
        [Route("Login_LoginDone")]
        public virtual async Task<ActionResult> Login_LoginDone()
        {
            var ret = new ItemReturn<關鍵字>();
            String param_Account = Request["account"];
            String param_Password = Request["password"];

            try
            {
                // A missing or empty account or password takes the same path as a failed login, so
                // the caller only ever sees the generic 500 reply.
                if (param_Account.IsNullOrEmpty() || param_Password.IsNullOrEmpty())
                    throw new InvalidOperationException();

                // Any result other than Success falls into that same 500 reply, whatever
                // LoginLogic reported.
                LoginLogic.LoginRes res = await LoginLogic.LogMeIn(param_Account, param_Password);
                if (res != LoginLogic.LoginRes.Success)
                    throw new InvalidOperationException();

                // A statusCode of "200" with callbackType "closeCurrent" is the success payload.
                // rel and navTabId are sent empty.
                var ajaxDone = new AjaxDone
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "",
                    navTabId = ""
                };
                ViewBag.AjaxDone = ajaxDone;
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
            catch (Exception exc)
            {

                // Every exception from the try block gets this fixed reply, and the exception's
                // message is not returned.
                var ajaxDone = new AjaxDone
                {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }


        }



        /// <summary>attachment_ upload
        /// </summary>  
        /// <returns> </returns>
        [Route("Attachment_Upload")]
        public virtual async Task<ActionResult> Attachment_Upload()
        {

            return View(MVC.Home.Views.Attachment_Upload);
        }



        /// <summary>attachment_ upload done
        /// </summary>  
        /// <returns> </returns>
        [Route("Attachment_UploadDone")]
        public virtual async Task<ActionResult> Attachment_UploadDone()
        {
            var ret = new ItemReturn<關鍵字>();
            // This check runs before any file is read, so an expired session gets retAjaxTimeout
            // instead of JSON.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            String param_Account = Request["account"];
            String param_Password = Request["password"];

            try
            {

                // Both zero files and more than one file end in the 500 reply.
                if (Request.Files.Count != 1)
                    throw new InvalidOperationException("no file or multiple files");

                // Only the first key is read. Together with the count check, this is the single
                // uploaded file, whatever its form field name.
                var firstFile = Request.Files[Request.Files.Keys[0]];


                // GetFileName strips any directory sent by the client. The extension is
                // lowercased, so ".PNG" matches ".png".
                var fileName = System.IO.Path.GetFileName(firstFile.FileName);
                var extension = System.IO.Path.GetExtension(fileName).ToLower();

                if (extension == ".aspx")
                    throw new InvalidOperationException("security");

                if (extension == ".config")
                    throw new InvalidOperationException("security");

                if (extension == ".php")
                    throw new InvalidOperationException("security");

                if (extension == ".bat")
                    throw new InvalidOperationException("security");

                // Only picture files are kept: the upload fills a material's 圖片path.
                if (Array.IndexOf(new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }, extension) < 0)
                    throw new InvalidOperationException("security");


                // For example, "photo.JPG" is stored as a 32-hex-digit GUID plus ".jpg". The
                // client's file name is never used on disk.
                var filenameToSave = Guid.NewGuid().ToString("N") + extension;
                var tempFilePath = System.IO.Path.Combine(Config.StorageTempRoot, filenameToSave);

                // Only this public record goes back to the client. It carries the GUID name as id
                // and the original name, but not the temporary path.
                AttachmentUploadDone uploadDone = new AttachmentUploadDone
                {
                    id = filenameToSave,
                    filename = firstFile.FileName,
                    attachmentPath = "not used",
                    attachmentSize = "0",
                };

                AttachmentUploadDoneInternal uploadDoneInternal = new AttachmentUploadDoneInternal
                {
                    id = filenameToSave,
                    filename = firstFile.FileName,
                    attachmentPath = "not used",
                    attachmentSize = "0",
                    internal_tempFilePath = tempFilePath
                };


                // The file is written before the Session entry, so if SaveAs throws, no Session
                // entry is created.
                firstFile.SaveAs(tempFilePath);
                // The id returned to the client is the key to this internal record, which maps it
                // to the saved temporary file within this session.
                Session[filenameToSave] = uploadDoneInternal;
                return Content(JSON.ToJSON(uploadDone), "application/json");
            }
            catch (Exception exc)
            {

                var ajaxDone = new AjaxDone
                {
                    message = "操作失敗",
                    statusCode = "500"
                };
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }


        }



        /// <summary>基金_ item add
        /// </summary>  
        /// <returns> </returns>
        [Route("基金_ItemAdd")]
        public virtual async Task<ActionResult> 基金_ItemAdd()
        {
            // This is the same login check as the upload action, made before the view is returned.
            if (!SessionObj.GetInstance().IsLogged())
                return Content(retAjaxTimeout);

            return View(MVC.Home.Views.基金_ItemAdd);
        }


    }
}
