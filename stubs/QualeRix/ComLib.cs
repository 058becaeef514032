// Replacement for TN.ComLib (QualeRix common library): the model base class, text and number
// conversions, dates, the log and mail. Mail goes through System.Net.Mail into the pickup folder
// that the configuration's system.net/mailSettings/smtp names (relative to the app's folder).
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;

namespace TN.ComLib
{
	/// <summary>Base class of the module models.</summary>
	public class CommonModel
	{
	}

	public static class ConvertUtil
	{
		/// <summary>The text without Vietnamese accents: "Nguyễn Văn Đức" -> "Nguyen Van Duc".</summary>
		public static string UnicodeToNoSign(string text)
		{
			if (text == null)
				return null;
			string decomposed = text.Replace('đ', 'd').Replace('Đ', 'D').Normalize(NormalizationForm.FormD);
			return new string(decomposed.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray())
				.Normalize(NormalizationForm.FormC);
		}
	}

	public static class NumberUtil
	{
		/// <summary>
		/// The number written in the text, read in the language's notation ("en": 7.5, "vi": 7,5);
		/// 0 when the text is empty or no number.
		/// </summary>
		public static decimal ToNumber(this string text, string lang)
		{
			decimal value;
			CultureInfo culture = lang == "vi" ? new CultureInfo("vi-VN") : CultureInfo.InvariantCulture;
			return decimal.TryParse(text, NumberStyles.Number, culture, out value) ? value : 0;
		}

		/// <summary>
		/// The number written in the language's notation with the given decimals, e.g. 4500000 in
		/// "vi" with 0 decimals is "4.500.000". (The flag is false at every call and is not read.)
		/// </summary>
		public static string ToString(decimal value, string lang, int decimals, bool flag)
		{
			CultureInfo culture = lang == "vi" ? new CultureInfo("vi-VN") : CultureInfo.InvariantCulture;
			return value.ToString("N" + decimals, culture);
		}
	}

	/// <summary>A page of a list screen: its number, size, the totals and the pager's HTML.</summary>
	public class Paging
	{
		public int CURRENT_PAGE { get; set; }
		public int ITEM_PER_PAGE { get; set; }
		public int TOTAL_ITEMS { get; set; }
		public int TOTAL_PAGES { get; set; }
		/// <summary>What the pager's links carry the page in (see CommonHelper.PaginationEx).</summary>
		public string LINK { get; set; }
		public string PAGINATION { get; set; }
	}

	public static class DataParse<T>
	{
		/// <summary>A table with a column per public property of T (nullable ones as their value type) and a row per item.</summary>
		public static System.Data.DataTable ToDataTable(System.Collections.Generic.List<T> items)
		{
			var table = new System.Data.DataTable(typeof(T).Name);
			System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties();
			foreach (System.Reflection.PropertyInfo p in properties)
				table.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
			if (items != null)
			{
				foreach (T item in items)
					table.Rows.Add(properties.Select(p => p.GetValue(item, null) ?? DBNull.Value).ToArray());
			}
			return table;
		}
	}
}

namespace TN.ComLib.DateTime
{
	public static class DateTimeConvert
	{
		static readonly string[] TextFormats = { "d/M/yyyy", "yyyyMMdd", "yyyyMMddHHmmss" };

		/// <summary>The date in the given format.</summary>
		public static string GetDate(System.DateTime date, string format)
		{
			return date.ToString(format, CultureInfo.InvariantCulture);
		}

		/// <summary>A date written d/M/yyyy, yyyyMMdd or yyyyMMddHHmmss, in the given format; "" when it is none of these.</summary>
		public static string GetDate(string date, string format)
		{
			System.DateTime d;
			return System.DateTime.TryParseExact(date, TextFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
				? d.ToString(format, CultureInfo.InvariantCulture) : "";
		}
	}
}

namespace TN.ComLib.File
{
	/// <summary>Writes log lines to the standard error stream (the server's log).</summary>
	public static class Log
	{
		public static void Write(string source, string message)
		{
			Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}", System.DateTime.Now, source, message);
		}

		public static void Write(string source, string errorSource, string message, string stackTrace)
		{
			Write(source, errorSource + ": " + message + Environment.NewLine + stackTrace);
		}
	}
}

namespace TN.ComLib.Mail
{
	public static class MailUtil
	{
		/// <summary>Sends an HTML mail; false (and a log line) when it cannot be sent.</summary>
		public static bool Send(string from, string to, string subject, string body)
		{
			try
			{
				var settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
				using (var client = new SmtpClient())
				using (var message = new MailMessage(from, to, subject, body))
				{
					message.IsBodyHtml = true;
					message.BodyEncoding = message.SubjectEncoding = Encoding.UTF8;
					// Mono's SmtpClient does not read the configuration itself.
					if (settings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
					{
						client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
						client.PickupDirectoryLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.SpecifiedPickupDirectory.PickupDirectoryLocation);
					}
					client.Send(message);
				}
				return true;
			}
			catch (Exception ex)
			{
				File.Log.Write("MailUtil.Send", ex.Message);
				return false;
			}
		}
	}
}

namespace TN.ComLib.Config
{
	/// <summary>Reads the appSettings of the configuration.</summary>
	public static class ConfigReader
	{
		/// <summary>The setting as a number; defaultValue when it is absent or no number.</summary>
		public static int ReadInt(string key, int defaultValue)
		{
			int value;
			return int.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
		}
	}
}
