/*
 * View model for an admission form that wraps an ADMISSION entity and adds link and captcha text.
 */
using System.Web;
using System.Web.Mvc;
using TN.ComLib;
using EDU.Model;
using EDU.Business;
namespace CMSWEB.Models
{
    public class menu_adminssionModels : CommonModel
    {
        public menu_adminssionModels()
        {
            ADMISSION = new ADMISSION();
        }
        public ADMISSION ADMISSION { get; set; }
        public string LINK { get; set; }
        /// <summary>
        /// EMAIL passes straight through to ADMISSION, so it throws if ADMISSION is set to null.
        /// </summary>
        public string EMAIL { get { return ADMISSION.EMAIL; } set { ADMISSION.EMAIL = value; } }
        public string CAPCHA { get; set; }
    }
}
