/*
 * Declares a controller that adds nothing; all behaviour is inherited from
 * QualeRix.Controllers.CommonController.
 */
using CMSWEB.Models;
using EDU.Model;
using System.Web;
using System.Web.Mvc;
using TN.ComLib;
using TN.ComLib.DateTime;

namespace CMSWEB.Controllers
{
    public class EshopImportItemsController : QualeRix.Controllers.CommonController
    {
    }
}
