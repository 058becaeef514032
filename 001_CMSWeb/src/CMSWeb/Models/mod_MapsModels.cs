/*
 * Plain model with a keyword and two ALTER_INTERFACE strings, and no logic.
 */
using EDU.Model;
using System.Web;

namespace CMSWEB.Models
{
    public class mod_MapsModels
    {
        public string KEYWORD { get; set; }
        public string ALTER_INTERFACE { get; set; }
        public string ALTER_INTERFACE_VALUES { get; set; }
    }
}
