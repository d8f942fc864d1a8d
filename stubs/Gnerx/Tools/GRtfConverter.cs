// Stand-in for the maker's Gnerx RTF helpers, written from how the editor calls them.
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Gnerx.Tools.Text
{
    /// <summary>RTF helpers working through a RichTextBox kept in memory; text that is not RTF is taken as plain text.</summary>
    public static class GRtfConverter
    {
        private static bool IsRtf(string text)
        {
            return text != null && text.TrimStart().StartsWith("{\\rtf");
        }

        private static RichTextBox Load(string text)
        {
            RichTextBox box = new RichTextBox();
            try
            {
                if (IsRtf(text))
                    box.Rtf = text;
                else
                    box.Text = text ?? string.Empty;
            }
            catch (System.ArgumentException)
            {
                box.Text = text;
            }
            return box;
        }

        /// <summary>
        /// The plain text of an RTF document (other text is passed through, null gives "").
        /// removeHtmlTags drops "&lt;...&gt;" tags, for mods that write no custom HTML
        /// (the generator passes !NeedsCustomHtml); htmlEncode escapes the result for HTML.
        /// </summary>
        public static string GetText(string rtf, bool removeHtmlTags, bool htmlEncode)
        {
            if (string.IsNullOrEmpty(rtf))
                return string.Empty;
            string text = rtf;
            if (IsRtf(rtf))
            {
                using (RichTextBox box = Load(rtf))
                    text = box.Text;
            }
            if (removeHtmlTags)
                text = Regex.Replace(text, "<[^<>]*>", string.Empty);
            return htmlEncode ? WebUtility.HtmlEncode(text) : text;
        }

        /// <summary>Appends the second document at the end of the first (which may be null or empty).</summary>
        public static string AppendRtf(string rtf, string rtfToAppend)
        {
            if (string.IsNullOrEmpty(rtf))
                return rtfToAppend ?? string.Empty;
            if (string.IsNullOrEmpty(rtfToAppend))
                return rtf;
            using (RichTextBox box = Load(rtf))
            {
                box.Select(box.TextLength, 0);
                if (IsRtf(rtfToAppend))
                    box.SelectedRtf = rtfToAppend;
                else
                    box.SelectedText = rtfToAppend;
                return box.Rtf;
            }
        }

        /// <summary>
        /// Sets the highlight (back colour) of the whole text; Transparent or Empty removes it by
        /// setting every highlight control word to 0 (none), which SelectionBackColor cannot do.
        /// </summary>
        public static string SetHighlight(string rtf, Color color)
        {
            if (!IsRtf(rtf))
                return rtf ?? string.Empty;
            if (color.IsEmpty || color.A == 0)
                return Regex.Replace(rtf, @"(?<!\\)\\(highlight|chcbpat|cb)\d+", @"\${1}0");
            using (RichTextBox box = Load(rtf))
            {
                box.SelectAll();
                box.SelectionBackColor = color;
                return box.Rtf;
            }
        }

        /// <summary>The font at the start of the text; the default font for null or empty text.</summary>
        public static Font GetFont(string rtf)
        {
            if (string.IsNullOrEmpty(rtf))
                return SystemFonts.DefaultFont;
            using (RichTextBox box = Load(rtf))
            {
                box.Select(0, 0);
                return (Font)(box.SelectionFont ?? box.Font).Clone();
            }
        }
    }
}
