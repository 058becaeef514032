using System.Collections.Generic;
using System.Web;
using EDU.Model;
using TN.ComLib;
namespace CMSWEB.Models
{
    /// <summary>
    /// View model for the admission management screen: paging state, the search filters and the
    /// tuition figures.
    /// </summary>
    public class AdmissionManageModels
    {
        /// <summary>
        /// Only LIST_CURRENT_ADMISSION starts as an empty list; LIST_ADMISSION and Pg stay null
        /// until assigned.
        /// </summary>
        public AdmissionManageModels(){
            LIST_CURRENT_ADMISSION = new List<ADMISSION>(); 
        }
        public int CURRENT_PAGE { get; set; }
        public List<ADMISSION> LIST_ADMISSION { get; set; }
        public List<ADMISSION> LIST_CURRENT_ADMISSION { get; set; }
        public Paging Pg { get; set; }

        #region Điều kiện tìm kiếm thí sinh
        /// <summary>
        /// Ngành học
        /// </summary>
        public string SEARCH_BRANCH_OF_LEARNING { get; set; }

        /// <summary>
        /// Bậc học
        /// </summary>
        public string SEARCH_TRAINING_LEVEL { get; set; }
       
        /// <summary>
        /// Khối
        /// </summary>
        public string SEARCH_BLOCK { get; set; }

        /// <summary>
        /// Từ ngày
        /// </summary>
        public string SEARCH_FROM { get; set; }

        /// <summary>
        /// Đến ngày
        /// </summary>
        public string SEARCH_TO { get; set; }

        /// <summary>
        /// Trạng thái hồ sơ
        /// </summary>
        public int SEARCH_STATUS { get; set; }

        /// <summary>
        /// Ngày hẹn nhận hồ sơ
        /// </summary>
        public string ADMISSION_DATE { get; set; }

        /// <summary>
        /// Mã hồ sơ xét tuyển
        /// </summary>
        public string SEARCH_PROFILE_ID { get; set; }
        #endregion
        /// <summary>
        /// Tuition values are kept as strings, so any arithmetic needs parsing first.
        /// </summary>
        public string TUITION_ECONOMIC { get; set; }
        public string TUITION_IT { get; set; }
        public string TUITION_TECHNOLOGY { get; set; }
        public string TUITION_NURSING { get; set; }
        public decimal SEARCH_PERIOD { get; set; }
    }
}
