// Replacement for Bamboo.BSTL.Extension: the string/sequence extension methods the code calls.
using System.Collections.Generic;

namespace Bamboo.BSTL.Extension
{
    public static class StringExtension
    {
        /// <summary>Null for null, empty or blank text; else the text itself.</summary>
        public static string Nullify(this string s)
        {
            return string.IsNullOrWhiteSpace(s) ? null : s;
        }

        public static int ParseInt(this string s, int defaultValue)
        {
            int v;
            return int.TryParse(s, out v) ? v : defaultValue;
        }

        public static bool IsInt32(this string s)
        {
            int v;
            return int.TryParse(s, System.Globalization.NumberStyles.AllowLeadingSign, null, out v);
        }

        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        public static string JoinAsString<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items);
        }
    }
}
