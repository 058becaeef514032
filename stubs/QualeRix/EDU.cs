// Replacement for EDU.Model and EDU.Business (QualeRix education module): the admission records,
// their condition objects (see CommonHelper) and the mail made from an application.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using EDU.Model;

namespace EDU.Model
{
	/// <summary>An application (table ADMISSION). The *_STRVAL texts are the scores as typed; they are no columns.</summary>
	public class ADMISSION
	{
		public decimal ID { get; set; }
		public decimal ADMISSION_ID { get; set; }
		public decimal? PERIOD_ID { get; set; }
		public string PERIOD_NAME { get; set; }
		public int STATUS { get; set; }
		public string CREATE_DATE { get; set; }
		public string ADMISSION_DATE { get; set; }
		public string FULL_NAME { get; set; }
		public string FULL_NAME_NOSIGN { get; set; }
		public string DAY_OF_BIRTH { get; set; }
		public string ID_NO { get; set; }
		public string PHONENUMBER { get; set; }
		public string EMAIL { get; set; }
		public string TRAINING_LEVEL_ID { get; set; }
		public string BRANCH_OF_LEARNING_ID { get; set; }
		public string BRANCH_OF_LEARNING { get; set; }
		public string BLOCK_ID { get; set; }
		public string BLOCK_NAME { get; set; }
		public string ADMISSION_FORM_ID { get; set; }
		public string ADMISSION_FORM_NAME { get; set; }
		public string POLICY_ID { get; set; }
		public string AREA_ID { get; set; }
		public decimal PRIORITIZE_SCORE { get; set; }
		public decimal PRIORITIZE_AREA { get; set; }
		public string SUBJECT1_CODE { get; set; }
		public string SUBJECT1_NAME { get; set; }
		public string SUBJECT2_CODE { get; set; }
		public string SUBJECT2_NAME { get; set; }
		public string SUBJECT3_CODE { get; set; }
		public string SUBJECT3_NAME { get; set; }
		public decimal SUBJECT1_SCORE_GRADE11_HK1 { get; set; }
		public decimal SUBJECT1_SCORE_GRADE11_HK2 { get; set; }
		public decimal SUBJECT1_SCORE_GRADE12_HK1 { get; set; }
		public decimal SUBJECT1_SCORE_GRADE12_HK2 { get; set; }
		public decimal SUBJECT2_SCORE_GRADE11_HK1 { get; set; }
		public decimal SUBJECT2_SCORE_GRADE11_HK2 { get; set; }
		public decimal SUBJECT2_SCORE_GRADE12_HK1 { get; set; }
		public decimal SUBJECT2_SCORE_GRADE12_HK2 { get; set; }
		public decimal SUBJECT3_SCORE_GRADE11_HK1 { get; set; }
		public decimal SUBJECT3_SCORE_GRADE11_HK2 { get; set; }
		public decimal SUBJECT3_SCORE_GRADE12_HK1 { get; set; }
		public decimal SUBJECT3_SCORE_GRADE12_HK2 { get; set; }
		public string SUBJECT1_SCORE_GRADE11_HK1_STRVAL { get; set; }
		public string SUBJECT1_SCORE_GRADE11_HK2_STRVAL { get; set; }
		public string SUBJECT1_SCORE_GRADE12_HK1_STRVAL { get; set; }
		public string SUBJECT1_SCORE_GRADE12_HK2_STRVAL { get; set; }
		public string SUBJECT2_SCORE_GRADE11_HK1_STRVAL { get; set; }
		public string SUBJECT2_SCORE_GRADE11_HK2_STRVAL { get; set; }
		public string SUBJECT2_SCORE_GRADE12_HK1_STRVAL { get; set; }
		public string SUBJECT2_SCORE_GRADE12_HK2_STRVAL { get; set; }
		public string SUBJECT3_SCORE_GRADE11_HK1_STRVAL { get; set; }
		public string SUBJECT3_SCORE_GRADE11_HK2_STRVAL { get; set; }
		public string SUBJECT3_SCORE_GRADE12_HK1_STRVAL { get; set; }
		public string SUBJECT3_SCORE_GRADE12_HK2_STRVAL { get; set; }
		public string SUBJECT_EXAM_CODE1 { get; set; }
		public string SUBJECT_EXAM_NAME1 { get; set; }
		public string SUBJECT_EXAM_CODE2 { get; set; }
		public string SUBJECT_EXAM_NAME2 { get; set; }
		public string SUBJECT_EXAM_CODE3 { get; set; }
		public string SUBJECT_EXAM_NAME3 { get; set; }
		public decimal SUBJECT_EXAM1_SCORE { get; set; }
		public decimal SUBJECT_EXAM2_SCORE { get; set; }
		public decimal SUBJECT_EXAM3_SCORE { get; set; }
		public string SUBJECT_EXAM1_SCORE_STRVAL { get; set; }
		public string SUBJECT_EXAM2_SCORE_STRVAL { get; set; }
		public string SUBJECT_EXAM3_SCORE_STRVAL { get; set; }
		public decimal TOTAL_SCORE_METHOD1 { get; set; }
		public decimal TOTAL_SCORE_METHOD2 { get; set; }
		public decimal TOTAL_SCORE_EXAM { get; set; }
		public decimal TUITION_ECONOMIC { get; set; }
		public decimal TUITION_IT { get; set; }
		public decimal TUITION_NURSING { get; set; }
		public decimal TUITION_TECHNOLOGY { get; set; }
	}

	public class ADMISSIONSEARCHCONDITION
	{
		public decimal? ADMISSION_ID { get; set; }
		public decimal? PERIOD_ID { get; set; }
		public int? STATUS { get; set; }
		public string STATUS_IN { get; set; }
		public string ID_IN { get; set; }
		public string TRAINING_LEVEL_ID { get; set; }
		public string BRANCH_OF_LEARNING_ID { get; set; }
		public string BLOCK_ID { get; set; }
		public string CREATE_DATE_FR0 { get; set; }
		public string CREATE_DATE_TO0 { get; set; }
		public string ORDER_BY { get; set; }
		public string ORDER_TYPE { get; set; }
	}

	/// <summary>An admission period (table ADMISSION_PERIOD); TIME_FROM and TIME_TO are yyyyMMdd.</summary>
	public class ADMISSION_PERIOD
	{
		public decimal ID { get; set; }
		public decimal PERIOD_ID { get; set; }
		public string PERIOD_NAME { get; set; }
		public string TIME_FROM { get; set; }
		public string TIME_TO { get; set; }
		public int STATUS { get; set; }
		public string CREATE_DATE { get; set; }
		public string UPDATE_DATE { get; set; }
	}

	public class ADMISSION_PERIODCONDITION
	{
		public decimal? ID { get; set; }
		public string TIME_FROM_LESS_EQUAL { get; set; }
		public string TIME_TO_MORE_EQUAL { get; set; }
		public string VALUE_BW0 { get; set; }
		public string VALUE_BW1 { get; set; }
		public string VALUE_BW2 { get; set; }
		public string ORDER_BY { get; set; }
		public string ORDER_TYPE { get; set; }
	}

	/// <summary>A mail made from a template: subject and HTML body.</summary>
	public class ADMISSION_TEMPLATE
	{
		public string SUBJECT { get; set; }
		public string BODY { get; set; }
	}
}

namespace EDU.Business
{
	public static class AdmissionHelper
	{
		/// <summary>
		/// The mail for an application, from the template file: &lt;mail lang=".."&gt; elements holding
		/// &lt;subject&gt; and &lt;body&gt;, where {NAME} stands for the application's property NAME and
		/// {LINK} for the link. Null when the file or the language's mail is missing.
		/// </summary>
		public static ADMISSION_TEMPLATE Admission2MailHtml(ADMISSION admission, string xmlPath, string lang, string link)
		{
			if (!File.Exists(xmlPath))
				return null;
			XElement mail = XDocument.Load(xmlPath).Root.Elements("mail").FirstOrDefault(m => (string)m.Attribute("lang") == lang);
			if (mail == null)
				return null;
			Func<string, string> fill = text => Regex.Replace(text ?? "", @"\{(\w+)\}", m =>
			{
				if (m.Groups[1].Value == "LINK")
					return link;
				PropertyInfo p = typeof(ADMISSION).GetProperty(m.Groups[1].Value);
				return p == null ? m.Value : Convert.ToString(p.GetValue(admission, null), CultureInfo.InvariantCulture);
			});
			return new ADMISSION_TEMPLATE { SUBJECT = fill((string)mail.Element("subject")), BODY = fill((string)mail.Element("body")) };
		}
	}
}
