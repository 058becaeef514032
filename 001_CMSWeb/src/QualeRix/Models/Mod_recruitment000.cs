/*
 * Data-only view model for recruitment. It carries a current record and a list for each kind of
 * data: seeker headers and details, profile content entries, employer posts, applications, service
 * packages and orders. It also holds lookup lists, search and paging inputs, flags and counters.
 * The constructor gives most list properties an empty list so they can be enumerated without null
 * checks. The single-record properties and a few lists start null.
 */
using System.Collections.Generic;
using System.Web;
using CMS.Model;
using RM.Model;
using SYS.Model;
using TN.ComLib;

namespace QualeRix.Models
{
    public class mod_recruitment000 : CommonModel
    {
        /// <summary>
        /// The lists left out here, DISTRICTS, PROVINCE and LIST_RECRUITMENTCONTENT, start null. So
        /// do all single-object properties, such as RECRUITMENTHDR, GENERALVALUE and Pg.
        /// </summary>
        public mod_recruitment000()
        {
            LIST_RECRUITMENTHDR = new List<RECRUITMENTHDR>();
            LIST_RECRUITMENTDETAIL = new List<RECRUITMENTDETAIL>();

            LIST_NATIONAL = new List<NATIONAL>();
            LIST_RECRUITMENT_LANGUAGE = new List<RECRUITMENTCONTENT>();
            LIST_RECRUITMENT_WORK_EXPERIENCE = new List<RECRUITMENTCONTENT>();
            LIST_RECRUITMENT_EDUCATION = new List<RECRUITMENTCONTENT>();
            DESIRE_WORKPLACE_ID = new List<string>();
            LIST_JOB = new List<GENERALVALUE>();
            LIST_RECRUITMENT_PRIZE = new List<RECRUITMENTCONTENT>();
            LIST_RECRUITMENT_CERTIFICATE = new List<RECRUITMENTCONTENT>();
            LIST_RECRUITMENT_ACTIVITY = new List<RECRUITMENTCONTENT>();

            LIST_EMPLOYERSHDR = new List<EMPLOYERSHDR>();
            LIST_EMPLOYERSDETAIL = new List<EMPLOYERSDETAIL>();
            LIST_STR_JOB = new List<string>();
            LIST_STR_AREA = new List<string>();
            LIST_LANG = new List<GENERALVALUE>();
            LIST_WELFARE = new List<GENERALVALUE>();
            LIST_COMPANY_SIZE = new List<GENERALVALUE>();
            LIST_STR_WELFARE = new List<string>();
            LIST_BANKS = new List<GENERALVALUE>();
            LIST_SERVICE_PACKAGES = new List<GENERALVALUE>();
            LIST_APPLY_JOB = new List<EMPLOYERSHDR>();
            LIST_USE_SERVICE = new List<USE_SERVICE>();
            LIST_ORDER = new List<SHO.Model.ESHOP_ORDERSHDR>();
            LIST_ORDER_DETAIL = new List<SHO.Model.ESHOP_ORDERSDETAIL>();
            LIST_APPLY_JOB_FULL = new List<APPLY_JOB>();
            LIST_SERVICE_PACKAGE = new List<SERVICE_PACKAGE>();

            LIST_SAME_EMPLOYERSHDR = new List<EMPLOYERSHDR>();
        }
        /// <summary>
        /// Seeker data comes as one current item plus a list, the same pairing used for employers
        /// and content further down.
        /// </summary>
        public RECRUITMENTHDR RECRUITMENTHDR { get; set; }
        public List<RECRUITMENTHDR> LIST_RECRUITMENTHDR { get; set; }
        public RECRUITMENTDETAIL RECRUITMENTDETAIL { get; set; }
        public List<RECRUITMENTDETAIL> LIST_RECRUITMENTDETAIL { get; set; }

        public List<NATIONAL> LIST_NATIONAL { get; set; }
        /// <summary>
        /// These are lists despite their singular names, and they stay null until assigned.
        /// </summary>
        public List<DISTRICTS> DISTRICTS { get; set; }
        public List<PROVINCES> PROVINCE { get; set; }
        /* Begin: Describe Page 1 */

        public RECRUITMENTCONTENT RECRUITMENTCONTENT { get; set; }
        public List<RECRUITMENTCONTENT> LIST_RECRUITMENTCONTENT { get; set; }
        #region DEFINE FORM BUILDER

        /// <summary>
        /// Form-builder inputs for one language entry, held as plain strings. Nothing in this class
        /// copies them into LIST_RECRUITMENT_LANGUAGE.
        /// </summary>
        public string OTHER_LANGUAGE { get; set; }
        public string ORTHER_LANGUAE_LEVEL { get; set; }

        /// <summary>
        /// Work-history fields for a single entry. The from/to values and OLD_JOB_IS_CURRENT are
        /// strings, so any date or flag parsing happens outside this class.
        /// </summary>
        public string OLD_TITLE { get; set; }
        public string OLD_COMPANY { get; set; }
        public string OLD_JOB_FROM { get; set; }
        public string OLD_JOB_TO { get; set; }
        public string OLD_JOB_IS_CURRENT { get; set; }
        public string OLD_JOB_DESCRIBE { get; set; }

        /// <summary>
        /// Education entry fields, carrying both DIPLOMA_ID and DIPLOMA_NAME.
        /// </summary>
        public string SPECIALIZED { get; set; }
        public string SCHOOL { get; set; }
        public string DIPLOMA_ID { get; set; }
        public string DIPLOMA_NAME { get; set; }
        public string SCHOOL_FROM { get; set; }
        public string SCHOOL_TO { get; set; }
        public string ACHIEVEMENT { get; set; }

        /// <summary>
        /// Entries of every section share the type RECRUITMENTCONTENT; only the list an entry sits
        /// in tells its section.
        /// </summary>
        public List<RECRUITMENTCONTENT> LIST_RECRUITMENT_LANGUAGE { get; set; }
        public List<RECRUITMENTCONTENT> LIST_RECRUITMENT_WORK_EXPERIENCE { get; set; }
        public List<RECRUITMENTCONTENT> LIST_RECRUITMENT_EDUCATION { get; set; }
        #endregion
        /* End: Describe Page 1 */

        /* Begin: Describe Page 2 */
        public List<string> DESIRE_WORKPLACE_ID { get; set; }
        /// <summary>
        /// Holds one desired job id, unlike DESIRE_WORKPLACE_ID above, which is a list and can hold
        /// several places.
        /// </summary>
        public string DESIRE_JOB_ID { get; set; }

        public List<GENERALVALUE> LIST_JOB { get; set; }
        public string EXPARATION_TIME { get; set; }
        public string FIND_JOB { get; set; }
        public string FIND_USER_ID { get; set; }
        public string FIND_USER_NAME { get; set; }
        public string LITMIT_TIME { get; set; }
        /// <summary>
        /// Prize, certificate and activity inputs for one entry each; even the years and dates are
        /// strings.
        /// </summary>
        public string PRIZE { get; set; }
        public string PRIZE_YEAR { get; set; }
        public string CERTIFICATE { get; set; }
        public string CERTIFICATE_YEAR { get; set; }
        public string ACTIVE_TITLE { get; set; }
        public string ACTIVE_GROUP { get; set; }
        public string ACTIVE_CONTENT { get; set; }
        public string ACTIVE_FROM { get; set; }
        public string ACTIVE_TO { get; set; }
        public List<RECRUITMENTCONTENT> LIST_RECRUITMENT_PRIZE { get; set; }
        public List<RECRUITMENTCONTENT> LIST_RECRUITMENT_CERTIFICATE { get; set; }
        public List<RECRUITMENTCONTENT> LIST_RECRUITMENT_ACTIVITY { get; set; }

        public string START_RECRUIMENT_INTERFACE { get; set; }
        public string START_RECRUIMENT_INTERFACE_VALUES { get; set; }

        public GENERALVALUE GENERALVALUE { get; set; }
        public string JOB_ID { get; set; }
        public string JOB_ID_TO_USE { get; set; }
        public string NUMBER_TIME_AUTOLOAD { get; set; }

        public EMPLOYERSHDR EMPLOYERSHDR { get; set; }
        public List<EMPLOYERSHDR> LIST_EMPLOYERSHDR { get; set; }
        public EMPLOYERSDETAIL EMPLOYERSDETAIL { get; set; }
        public List<EMPLOYERSDETAIL> LIST_EMPLOYERSDETAIL { get; set; }

        /// <summary>
        /// Search and paging inputs. SEARCH_JOB and SEARCH_AREA are single strings, while
        /// LIST_STR_JOB and LIST_STR_AREA carry several values.
        /// </summary>
        public string ORDER_BY { get; set; }
        public Paging Pg { get; set; }
        public string SEARCH_JOB { get; set; }
        public string SEARCH_AREA { get; set; }
        public string SEARCH_TEXT { get; set; }
        public List<string> LIST_STR_JOB { get; set; }
        public List<string> LIST_STR_AREA { get; set; }

        public List<GENERALVALUE> LIST_LANG { get; set; }
        public string TEMPLATE_DETAIL { get; set; }
        public List<GENERALVALUE> LIST_COMPANY_SIZE { get; set; }
        public List<GENERALVALUE> LIST_WELFARE { get; set; }

        public USERS USER { get; set; }

        /// <summary>
        /// Qualified with CMS.Model so the type is taken from that namespace.
        /// </summary>
        public CMS.Model.USERSPROFILE USERS_PROFILE { get; set; }

        public List<string> LIST_STR_WELFARE { get; set; }


        public List<GENERALVALUE> LIST_BANKS { get; set; }
        public int MODAL_STATUS { get; set; }
        public List<GENERALVALUE> LIST_SERVICE_PACKAGES { get; set; }
        public string SERVICES_CHOOSED { get; set; }
        public string SEARCH_STATUS { get; set; }

        public List<EMPLOYERSHDR> LIST_APPLY_JOB { get; set; }

        public SERVICE_PACKAGE SERVICE_PACKAGE { get; set; }
        public List<USE_SERVICE> LIST_USE_SERVICE { get; set; }

        /// <summary>
        /// SHO.Model is not imported, so the order types are written with their namespace.
        /// </summary>
        public List<SHO.Model.ESHOP_ORDERSHDR> LIST_ORDER { get; set; }
        public List<SHO.Model.ESHOP_ORDERSDETAIL> LIST_ORDER_DETAIL { get; set; }
        public List<APPLY_JOB> LIST_APPLY_JOB_FULL { get; set; }
        public List<SERVICE_PACKAGE> LIST_SERVICE_PACKAGE { get; set; }

        /// <summary>
        /// Counters are plain ints and read 0 on a new instance.
        /// </summary>
        public int TOTAL_APPLY { get; set; }
        public int TOTAL_PROCESS { get; set; }
        public int TOTAL_READ { get; set; }
        public int TOTAL_CLOSE { get; set; }

        /// <summary>
        /// The flags are ints, not bools, so they default to 0 and can hold values other than 0 and
        /// 1.
        /// </summary>
        public int IS_URGENTLY { get; set; }
        public int IS_BEST_JOB { get; set; }
        public int IS_SUGGESTION { get; set; }
        /// <summary>
        /// ID and OBJECT_ID are decimal rather than int.
        /// </summary>
        public decimal ID { get; set; }
        public decimal OBJECT_ID { get; set; }
        public int TYPE { get; set; }
        public string CODE { get; set; }

        public string MESSAGE { get; set; }
        public int MODAL_TYPE { get; set; }
        public int ROLE { get; set; }
        public int NUMBER_ITEMS_ONE_SLIDE { get; set; }

        public int IS_FOCUS { get; set; }
        public int IS_HIGHTLIGHT { get; set; }
        public int IS_ATTRACTIVE { get; set; }
        /* End: Describe Page 2 */
        public string JOB_SEARCH_TYPE { get; set; }

        /// <summary>
        /// Starts as an empty list, like the other employer lists.
        /// </summary>
        public List<EMPLOYERSHDR> LIST_SAME_EMPLOYERSHDR { get; set; }
        public string SEARCH_LEVEL { get; set; }

    }
}
