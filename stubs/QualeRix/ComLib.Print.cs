// Replacement for TN.ComLib (QualeRix common library): the members the printed profile page uses,
// a number as text, the site's settings (appSettings of Web.config) and a file name.
using System.Configuration;
using System.Globalization;
using System.IO;

namespace TN.ComLib
{
	public static partial class NumberUtil
	{
		/// <summary>The number in the language's notation with group separators ("vi": 15.000.000,5; "en": 15,000,000.5).</summary>
		public static string ToString(decimal value, string lang)
		{
			CultureInfo culture = lang == "vi" ? new CultureInfo("vi-VN") : CultureInfo.InvariantCulture;
			return value.ToString("#,##0.##", culture);
		}
	}
}

namespace TN.ComLib.Config
{
	public static class ConfigReader
	{
		/// <summary>The appSetting's value, or defaultValue when it is not set.</summary>
		public static string ReadString(string key, string defaultValue)
		{
			return ConfigurationManager.AppSettings[key] ?? defaultValue;
		}
	}
}

namespace TN.ComLib.File
{
	public static class FileUtil
	{
		/// <summary>The path as a name of this file system: '/' and '\' become its directory separator.</summary>
		public static string GetFileName(string path)
		{
			return path == null ? null : path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
		}
	}
}
