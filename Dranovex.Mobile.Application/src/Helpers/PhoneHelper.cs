/*
 * Validates and formats phone numbers. Formatting strips every non-digit, puts the first three
 * digits in parentheses as an area code, and hyphenates the rest from the right.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Dranovex.Mobile.Application.Helpers
{
    public static class PhoneHelper
    {
        public const string SupportPhoneNumber = "800-555-0199";

        public static bool PhoneIsValid(string phoneNumber)
        {
            // Rejects only null, empty or whitespace input; no digit count or pattern is checked.
            return !string.IsNullOrWhiteSpace(phoneNumber);
        }

        public static string FormatPhoneNumber(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
                return string.Empty;

            var regex = new Regex("[^\\d]");
            var digitsOnly = regex.Replace(phoneNumber, string.Empty);
            // Too short for an area code, so the bare digits come back, e.g. "1a2" gives "12".
            if (digitsOnly.Length < 3)
            {
                return digitsOnly;
            }

            var areaCode = Convert.ToInt64(digitsOnly.Substring(0, 3)).ToString("(###) ");
            if (digitsOnly.Length == 3)
            {
                return areaCode.TrimEnd();
            }

            var telNumber = digitsOnly.Substring(3, digitsOnly.Length - 3);
            var chars = Reverse(telNumber).ToCharArray();
            var builder = new StringBuilder();
            for (var i = 0; i < chars.Length; i++)
            {
                builder.Append(chars[i]);
                if (i == chars.Length - 1)
                    break;
                // This equals i >= 3 && i % 3 == 0. On the reversed digits it puts a hyphen after
                // the last four, then after each further three, so 5550199 becomes 555-0199.
                if (i == 3 || (i > 3 && i % 3 == 0))
                    builder.Append("-");
            }

            return areaCode + Reverse(builder.ToString());
        }

        private static string Reverse(string s)
        {
            var chars = s.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }
    }
}
