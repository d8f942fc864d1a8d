// Stand-in for the maker's Gnerx string helpers, written from how the two programs call them.
using System.Text.RegularExpressions;

namespace Gnerx.Tools.Text
{
    /// <summary>String helpers.</summary>
    public static class GStringHelper
    {
        /// <summary>Whole-text, case-insensitive wildcard match (* and ?); a null or empty filter matches all.</summary>
        public static bool Match(string text, string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return true;
            string pattern = "^" + Regex.Escape(filter).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(text ?? string.Empty, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>
        /// Reads the integer that starts the text, up to the first separator (or the end):
        /// "12_cave" gives true and 12; "cave_12" gives false and leaves number unchanged.
        /// </summary>
        public static bool GetStartNum(string text, ref int number, char separator)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            int end = text.IndexOf(separator);
            string start = end < 0 ? text : text.Substring(0, end);
            if (start.Length == 0 || !Regex.IsMatch(start, "^[0-9]+$") || !int.TryParse(start, out int value))
                return false;
            number = value;
            return true;
        }

        public static string LowercaseFirstChar(string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToLower(text[0]) + text.Substring(1);
        }

        public static string UppercaseFirstChar(string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
        }

        /// <summary>The first max characters of the text (null stays null).</summary>
        public static string Truncate(this string s, int max)
        {
            return s == null || s.Length <= max ? s : s.Substring(0, System.Math.Max(0, max));
        }
    }
}
