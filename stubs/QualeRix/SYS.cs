// Replacement for SYS.Model (QualeRix system module): lookup values, their condition object (see
// CommonHelper), the site's configuration, and MENUS (from CMS.Model, kept here so that no
// namespace CMS exists beside the web's class CMSWeb.DB.CMS.CMS).
using System.Configuration;

namespace SYS.Model
{
	/// <summary>A lookup value (table GENERALVALUE): its GROUP, code VALUE, NAME and two extra values.</summary>
	public class GENERALVALUE
	{
		public string GROUP { get; set; }
		public string VALUE { get; set; }
		public string NAME { get; set; }
		public string VALUE_1 { get; set; }
		public string VALUE_2 { get; set; }
	}

	/// <summary>Conditions on GENERALVALUE: its own columns (it is one) and a few more.</summary>
	public class GENERALVALUESEARCHCONDITION : GENERALVALUE
	{
		public string VALUE_IN { get; set; }
		public string ORDER_BY { get; set; }
		public string ORDER_TYPE { get; set; }
	}

	/// <summary>A CMS menu (table MENUS) with its page's meta description and keywords.</summary>
	public class MENUS
	{
		public string MENU_ID { get; set; }
		public string META_DESC { get; set; }
		public string META_KEY { get; set; }
	}

	/// <summary>The signed-in user of the admin screens.</summary>
	public class USERISAUTHENTICATED
	{
		public string USER_ID { get; set; }
	}

	/// <summary>
	/// An admin user (table USERS) of the admission screens: the sign-in name, password, name and
	/// ROLES, the comma list of the role numbers the user holds (QualeRix.Models.ROLE_OR_PERMISSION).
	/// </summary>
	public class USERS
	{
		public string USER_ID { get; set; }
		public string PASSWORD { get; set; }
		public string FULL_NAME { get; set; }
		public string ROLES { get; set; }
	}

	/// <summary>The site's configuration, read from the appSettings (key "SYS.FROM_EMAIL", ...).</summary>
	public class GlobalConfiguration
	{
		public SysConfiguration SYS { get; set; }

		public GlobalConfiguration Load()
		{
			SYS = new SysConfiguration { FROM_EMAIL = ConfigurationManager.AppSettings["SYS.FROM_EMAIL"] };
			return this;
		}
	}

	public class SysConfiguration
	{
		public string FROM_EMAIL { get; set; }
	}
}
