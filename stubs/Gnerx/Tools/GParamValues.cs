// Stand-in for the maker's Gnerx parameter list, written from how the editor calls it.
using System.Collections.Generic;

namespace Gnerx.Tools.Text
{
    /// <summary>Values read from "key=value" lines.</summary>
    public class GParamValues
    {
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();

        /// <summary>Splits the text into lines, each at its first value separator; "\r" is trimmed, null gives no values.</summary>
        public static GParamValues FromText(string text, char lineSeparator, char valueSeparator)
        {
            GParamValues values = new GParamValues();
            foreach (string line in (text ?? string.Empty).Split(lineSeparator))
            {
                int separator = line.IndexOf(valueSeparator);
                if (separator > 0)
                    values.m_values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim('\r');
            }
            return values;
        }

        /// <summary>The value of a key; "" when it is missing.</summary>
        public string Get(string key)
        {
            return key != null && m_values.TryGetValue(key, out string value) ? value : string.Empty;
        }
    }
}
