// Stand-in for the maker's Gnerx HTML helpers, written from how the editor calls them.
using System.Drawing;
using System.Globalization;

namespace Gnerx.Tools.Text
{
    /// <summary>HTML helpers.</summary>
    public static class GHtmlHelper
    {
        /// <summary>CSS declarations for a font, e.g. "font-family: 'Arial'; font-size: 12pt; font-weight: bold;"; "" for null.</summary>
        public static string GetFontText(Font font)
        {
            if (font == null)
                return string.Empty;
            string text = "font-family: '" + font.FontFamily.Name + "'; font-size: " + font.SizeInPoints.ToString("0.##", CultureInfo.InvariantCulture) + "pt;";
            if (font.Bold)
                text += " font-weight: bold;";
            if (font.Italic)
                text += " font-style: italic;";
            if (font.Underline || font.Strikeout)
                text += " text-decoration:" + (font.Underline ? " underline" : string.Empty) + (font.Strikeout ? " line-through" : string.Empty) + ";";
            return text;
        }
    }
}
