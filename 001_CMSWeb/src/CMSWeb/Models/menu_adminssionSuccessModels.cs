using TN.ComLib;

namespace CMSWEB.Models
{
    /// <summary>
    /// Holds the applicant summary shown after a profile passes verification.
    /// </summary>
    public class menu_adminssionSuccessModels : CommonModel{
        /// <summary>
        /// Dữ liệu của khóa vào session sau khi xác thực hồ sơ thành công
        /// </summary>
        public const string SUCCESS_ADMISSION_KEY = "SUCCESS_ADMISSION_KEY";
        public class DataAdmissionSuccess
        {
            /// <summary>
            /// Họ tên
            /// </summary>
            public string FULNAME { get; set; }
            
            /// <summary>
            /// Ngày sinh
            /// </summary>
            public string BIRTH_DAY { get; set; }

            /// <summary>
            /// Ngành học
            /// </summary>
            public string BRANCH_OF_LEARNING { get; set; }

            /// <summary>
            /// Bậc học
            /// </summary>
            public string METHOD_NAME { get; set; }

            /// <summary>
            /// SĐT
            /// </summary>
            public string PHONENUMBER { get; set; }
        }

        /// <summary>
        /// Dữ liệu khóa vào khi đã xác thực hồ sơ thành công
        /// </summary>
        public DataAdmissionSuccess Data { get; set; }
    }
}
