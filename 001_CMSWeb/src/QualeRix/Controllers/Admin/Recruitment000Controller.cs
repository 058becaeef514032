/*
 * Admin recruitment controller; it declares no members beyond those of CommonController.
 */
using System.Web;
using System.Web.Mvc;
using QualeRix.Models;
using TN.ComLib;
using RM.Model;
using SYS.Model;

namespace QualeRix.Controllers.Admin
{
    public class Recruitment000Controller : CommonController
	{
	}
}
