/*
 * Shared keys and numeric codes for the education and try-on features. The string constants hold
 * key names, while the int constants give admission-form ids, profile statuses in steps of ten and
 * a default try-on image width.
 */
using System.Web;
using EDU.Model;
using TN.ComLib;
namespace CMSWEB.Models
{
    public class Constants
    {
        /// <summary>
        /// Explicit values 1, 2 and 3 keep each member's int stable even if members are reordered.
        /// </summary>
        public enum TRY_ON_IMG_DEFAULT_TYPE:int
        {
            USER=1, ADMIN=2, ALL=3
        }
        public const string EDU_TRAINING_FORM = "EDU_TRAINING_FORM";
        public const string EDU_BRANCH_OF_LEARNING = "EDU_BRANCH_OF_LEARNING";
        public const string EDU_AREA = "EDU_AREA";
        public const string EDU_POLICY = "EDU_POLICY";
        public const string EDU_ADMISSION_FORM = "EDU_ADMISSION_FORM";
        public const int EDU_ADMISSION_FORM_2HK_12 = 1;
        public const int EDU_ADMISSION_FORM_2HK_11_HK1_12 = 2;
        public const string EDU_SUBJECT = "EDU_SUBJECT";
        public const string EDU_BLOCK = "EDU_BLOCK";
        public const int EDU_NOT_ADMISSION_YET = 10;
        public const int EDU_PASSED = 20;
        public const int EDU_NOT_PRINT_YET = 30;
        public const int EDU_PRINTED = 40;
        public const string EDU_TRAINING_FORM_COLLEGE = "CĐCQ";
        public const int TRYON_IMAGE_DEFAULT_WIDTH = 550;
    }
}
