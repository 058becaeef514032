// Replacement for RM.Model (QualeRix recruitment module): a job seeker's profile as the printed
// profile page reads it, and its condition object (see CommonHelper).
namespace RM.Model
{
	/// <summary>
	/// A job seeker's profile (table RECRUITMENTDETAIL, one row per RECRUITMENT_ID). MARITAL_STATUS
	/// is "1" single or "2" married, GENDER "1" male or "2" female; BIRTHDAY is a date text
	/// (yyyyMMdd or d/M/yyyy); AVATAR the photo's path under the web root ("/Images/x.png").
	/// </summary>
	public class RECRUITMENTDETAIL
	{
		public string JOB_SEEKER_NAME { get; set; }
		public string TITLE { get; set; }
		public string AVATAR { get; set; }
		public string EMAIL { get; set; }
		public string PHONENUMBER { get; set; }
		public string BIRTHDAY { get; set; }
		public string GENDER { get; set; }
		public string MARITAL_STATUS { get; set; }
		public string ADDRESS { get; set; }
		public string DISTRICT_NAME { get; set; }
		public string PROVINCE_NAME { get; set; }
		public string NATION_NAME { get; set; }
		public string NATIONALITY_NAME { get; set; }
		public string CURENT_LEVEL_NAME { get; set; }
		public int YEAR_OF_EXPERIENCE { get; set; }
		public string SKILLS { get; set; }
		public string HOBBY { get; set; }
		public string CAREER_GOALS { get; set; }
		public string OTHER_LANGUAGE { get; set; }
		public string WORK_EXPERIENCE { get; set; }
		public string EDUCATION_AND_DIPLOMA { get; set; }
		public string ACTIVITY { get; set; }
		public string CERTIFICATE { get; set; }
		public string PRIZE { get; set; }
		public string REFER_FULLNAME { get; set; }
		public string REFER_TITLE { get; set; }
		public string REFER_COMPANY { get; set; }
		public string REFER_EMAIL { get; set; }
		public string REFER_PHONE { get; set; }
		public string DESIRE_WORKPLACE_NAME { get; set; }
		public string DESIRE_JOB_NAME { get; set; }
		public string DESIRE_LEVEL_NAME { get; set; }
		public decimal SALARY { get; set; }
	}

	/// <summary>Conditions on RECRUITMENTDETAIL: the profile's code.</summary>
	public class RECRUITMENTDETAILSEARCHCONDITION
	{
		public string RECRUITMENT_ID { get; set; }
	}
}
