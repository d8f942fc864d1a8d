using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PELSAVIA.Editor
{
    /// <summary>
    /// Rich text box that keeps a back colour per character, for the text scanner: Mono's own
    /// box reads back the last colour set whatever the selection, draws none and writes none to
    /// its RTF. The colours follow edits, are drawn over the text, and go with the RTF from Rtf
    /// get to Rtf set (the scanner copies its text to a hidden box that way).
    /// </summary>
    internal class RichTextBox : System.Windows.Forms.RichTextBox
    {
        /// <summary>Text and colours of each RTF handed out, by the string itself.</summary>
        private static readonly ConditionalWeakTable<string, Tuple<string, Color[]>> s_copies = new ConditionalWeakTable<string, Tuple<string, Color[]>>();
        private List<Color> m_colors = new List<Color>();
        private string m_text = string.Empty;

        public new Color SelectionBackColor
        {
            get { return SelectionStart < m_colors.Count ? m_colors[SelectionStart] : Color.Empty; }
            set
            {
                Sync();
                // Mono counts each line break twice in SelectionLength.
                int start = SelectionStart, end = Math.Min(start + SelectedText.Length, m_colors.Count);
                for (int i = start; i < end; i++)
                    m_colors[i] = value;
                Invalidate();
            }
        }

        public new string Rtf
        {
            get
            {
                Sync();
                string rtf = base.Rtf;
                s_copies.Add(rtf, Tuple.Create(m_text, m_colors.ToArray()));
                return rtf;
            }
            set
            {
                base.Rtf = value;
                Tuple<string, Color[]> copy = null;
                bool known = value != null && s_copies.TryGetValue(value, out copy);
                // Mono's RTF adds a line break at the end and mangles characters outside its code page.
                if (known && Text != copy.Item1 && Text != copy.Item1 + "\n")
                    base.Text = copy.Item1;
                Sync();
                if (known)
                    m_colors = copy.Item2.Concat(Enumerable.Repeat(Color.Empty, Math.Max(0, m_text.Length - copy.Item2.Length))).Take(m_text.Length).ToList();
            }
        }

        /// <summary>Keeps the colours of the text that did not change; new characters take the colour before them.</summary>
        private void Sync()
        {
            string text = Text;
            if (text == m_text)
                return;
            int max = Math.Min(text.Length, m_text.Length), prefix = 0, suffix = 0;
            while (prefix < max && text[prefix] == m_text[prefix])
                prefix++;
            while (suffix < max - prefix && text[text.Length - 1 - suffix] == m_text[m_text.Length - 1 - suffix])
                suffix++;
            Color color = prefix > 0 ? m_colors[prefix - 1] : Color.Empty;
            m_colors.RemoveRange(prefix, m_text.Length - prefix - suffix);
            m_colors.InsertRange(prefix, Enumerable.Repeat(color, text.Length - prefix - suffix));
            m_text = text;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Sync();
            base.OnTextChanged(e);
        }

        protected override void OnVScroll(EventArgs e)
        {
            Invalidate();
            base.OnVScroll(e);
        }

        protected override void OnHScroll(EventArgs e)
        {
            Invalidate();
            base.OnHScroll(e);
        }

        /// <summary>After Mono has drawn the text, fills each coloured run of a line and draws its text again over it.</summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != 0x000F || m_colors.Count != TextLength)
                return;
            int last = Math.Min(m_colors.Count, GetCharIndexFromPosition(new Point(ClientSize.Width, ClientSize.Height)) + 1);
            using (Graphics graphics = CreateGraphics())
            {
                for (int start = GetCharIndexFromPosition(Point.Empty), end; start < last; start = end)
                {
                    Point position = GetPositionFromCharIndex(start);
                    end = start + 1;
                    while (end < last && m_colors[end] == m_colors[start] && m_text[end - 1] != '\n' && GetPositionFromCharIndex(end).Y == position.Y)
                        end++;
                    Color color = m_colors[start];
                    if (color.IsEmpty || color.A == 0)
                        continue;
                    string run = m_text.Substring(start, end - start).TrimEnd('\n');
                    int width = run.Length == 0 ? Font.Height / 3 : TextRenderer.MeasureText(graphics, run, Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                    using (SolidBrush brush = new SolidBrush(color))
                        graphics.FillRectangle(brush, position.X, position.Y, width, Font.Height);
                    TextRenderer.DrawText(graphics, run, Font, position, ForeColor, TextFormatFlags.NoPadding);
                }
            }
        }
    }
}
