/*
 * Carries the fields of an Ajax response; each starts as an empty string, so unset fields are
 * never null.
 */
namespace CMSWeb._Code.Models
{
    public class AjaxDone
    {
        public string callbackType = "";
        public string confirmMsg = "";
        public string forwardUrl = "";
        public string message = "";
        public string navTabId = "";
        public string rel = "";
        public string statusCode = "";
    }
}
