using System;
using System.Globalization;
using System.Text;

namespace CMSWeb._Code
{
    public static class CMSUtils
    {
        /// <summary>
        /// Turns posted text into a value of the property's type t (string, int, int?, bool?,
        /// decimal?, DateTime?, byte[] ...). Empty text gives null, or the default of a
        /// non-nullable value type. The result is dynamic so that callers may compare it with and
        /// assign it to typed properties.
        /// </summary>
        public static dynamic StringToTypedValue(this string value, Type t)
        {
            Type target = Nullable.GetUnderlyingType(t) ?? t;
            if (string.IsNullOrEmpty(value))
                return target == t && t.IsValueType ? Activator.CreateInstance(t) : null;
            if (target == typeof(string))
                return value;
            ulong number;
            if (target == typeof(byte[]) && ulong.TryParse(value.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out number))
            {
                // A number becomes its big-endian bytes, as SQL Server casts a number to binary
                // ("1" -> 0x01, which SQL Server's binary columns then compare equal to 1).
                var bytes = new System.Collections.Generic.List<byte>();
                do { bytes.Insert(0, (byte)number); number >>= 8; } while (number != 0);
                return bytes.ToArray();
            }
            if (target == typeof(byte[]))
                return Encoding.UTF8.GetBytes(value);
            if (target == typeof(bool))
                return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase) || value.Equals("on", StringComparison.OrdinalIgnoreCase);
            return Convert.ChangeType(value.Trim(), target, CultureInfo.InvariantCulture);
        }
    }
}
