// Stand-in for the maker's Gnerx editing rich text box, written from how the editor calls it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>
    /// A rich text box for writing: an optional bold/italic/underline tool strip docked above it,
    /// and a protected, greyed prefix (the inherited text) that the user cannot change.
    /// </summary>
    public class CtlEditRichTextBox : RichTextBox
    {
        private readonly ToolStrip m_toolbar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Visible = false };
        private bool m_toolbarVisible;
        private int m_protectedLength;

        public CtlEditRichTextBox()
        {
            AddStyleButton("B", FontStyle.Bold);
            AddStyleButton("I", FontStyle.Italic);
            AddStyleButton("U", FontStyle.Underline);
        }

        public bool DisplayHtml { get; set; }

        /// <summary>Shows the formatting tool strip, which lives in the parent just above the box.</summary>
        public bool ToolbarVisible
        {
            get { return m_toolbarVisible; }
            set
            {
                m_toolbarVisible = value;
                PlaceToolbar();
            }
        }

        /// <summary>Setting the text removes the protection.</summary>
        public new string Rtf
        {
            get { return base.Rtf; }
            set
            {
                m_protectedLength = 0;
                // Mono loses the formatting of a text set before the box has its window.
                if (!IsHandleCreated)
                    CreateHandle();
                SetRtf(this, value);
            }
        }

        /// <summary>Sets the RTF without the line break Mono adds for its closing \par, so a text does not grow at each load.</summary>
        private static void SetRtf(RichTextBox box, string rtf)
        {
            box.Rtf = rtf;
            if (box.Text.EndsWith("\n"))
            {
                box.Select(box.TextLength - 1, 1);
                box.SelectedText = string.Empty;
            }
        }

        /// <summary>The RTF of the text after the protected prefix; the whole text when nothing is protected.</summary>
        public string UnprotectedRtf
        {
            get
            {
                if (m_protectedLength == 0)
                    return base.Rtf;
                using (var box = new RichTextBox())
                {
                    SetRtf(box, base.Rtf);
                    box.SelectAll();
                    box.SelectionProtected = false;
                    box.Select(0, m_protectedLength);
                    box.SelectedText = string.Empty;
                    return box.Rtf;
                }
            }
        }

        /// <summary>Protects and greys the text before start, the part inherited from the parents.</summary>
        public void Protect(int start)
        {
            m_protectedLength = Math.Max(0, Math.Min(start, TextLength));
            SelectAll();
            SelectionProtected = false;
            // The line break closing the prefix is left uncoloured: Mono would colour the next character too.
            int greyed = m_protectedLength > 0 && Text[m_protectedLength - 1] == '\n' ? m_protectedLength - 1 : m_protectedLength;
            if (greyed > 0)
            {
                Select(0, greyed);
                SelectionColor = Color.Gray;
            }
            Select(0, m_protectedLength);
            SelectionProtected = true;
            Select(m_protectedLength, 0);
        }

        /// <summary>True when an edit of the selection (or of the character before it) reaches the protected prefix.</summary>
        private bool TouchesProtected(bool backward)
        {
            return SelectionStart < m_protectedLength || backward && SelectionLength == 0 && SelectionStart == m_protectedLength && m_protectedLength > 0;
        }

        // Mono ignores SelectionProtected, so edits of the prefix are also refused here.
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            bool edit = key == Keys.Delete || e.Control && (key == Keys.X || key == Keys.V) || e.Shift && key == Keys.Insert;
            if (key == Keys.Back && TouchesProtected(true) || edit && TouchesProtected(false))
                e.SuppressKeyPress = e.Handled = true;
            else
                base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (TouchesProtected(false))
                e.Handled = true;
            else
                base.OnKeyPress(e);
        }

        private void AddStyleButton(string text, FontStyle style)
        {
            var button = new ToolStripButton(text) { Font = new Font(m_toolbar.Font, style) };
            button.Click += (s, e) =>
            {
                if (TouchesProtected(false))
                    return;
                Font font = SelectionFont ?? Font;
                SelectionFont = new Font(font, font.Style ^ style);
                Focus();
            };
            m_toolbar.Items.Add(button);
        }

        /// <summary>Puts the tool strip in the parent right before the box in docking order, so it docks just above it.</summary>
        private void PlaceToolbar()
        {
            if (m_toolbar.Parent != Parent)
            {
                m_toolbar.Parent?.Controls.Remove(m_toolbar);
                Parent?.Controls.Add(m_toolbar);
            }
            if (Parent != null)
                Parent.Controls.SetChildIndex(m_toolbar, Parent.Controls.GetChildIndex(this) + 1);
            m_toolbar.Visible = m_toolbarVisible && Visible;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            PlaceToolbar();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            m_toolbar.Visible = m_toolbarVisible && Visible;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_toolbar.Dispose();
            base.Dispose(disposing);
        }
    }
}
