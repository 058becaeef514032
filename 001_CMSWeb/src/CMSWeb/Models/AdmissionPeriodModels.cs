/*
 * View model for admission periods: a paged list, the current page number and one period, which
 * the constructor creates so it is never null on a new instance.
 */
using System.Collections.Generic;
using System.Web;
using EDU.Model;
using TN.ComLib;
namespace CMSWEB.Models
{
    public class AdmissionPeriodModels
    {
        public AdmissionPeriodModels()
        {
            ADMISSION_PERIOD = new ADMISSION_PERIOD(); 
        }
        public List<ADMISSION_PERIOD> LIST_ADMISSION_PERIOD { get; set; }
        public ADMISSION_PERIOD ADMISSION_PERIOD { get; set; }
        public int CURRENT_PAGE { get; set; }
        public Paging Pg { get; set; }
    }
}
