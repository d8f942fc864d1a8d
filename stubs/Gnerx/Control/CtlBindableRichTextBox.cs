// Stand-in for the maker's Gnerx display rich text box, written from how the player calls it.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Gnerx.Tools.Text;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>
    /// A rich text box for reading: it can refuse focus and selection, hide its caret, and keep
    /// one alignment for the whole text each time the text is replaced.
    /// </summary>
    public class CtlBindableRichTextBox : RichTextBox
    {
        private const int WM_LBUTTONDOWN = 0x0201, WM_MBUTTONDBLCLK = 0x0209, WM_MOUSEWHEEL = 0x020A;
        private static CtlBindableRichTextBox s_hovered;
        private static bool s_filtered;
        private bool m_selectable = true;
        private GTextAlign m_alignment;

        public bool CaretVisible { get; set; } = true;
        public bool DisplayHtml { get; set; }

        /// <summary>When false the mouse wheel does not scroll the text.</summary>
        public bool UserMouse { get; set; } = true;

        /// <summary>When false the box takes no focus and ignores mouse presses, so nothing gets selected.</summary>
        public bool Selectable
        {
            get { return m_selectable; }
            set
            {
                m_selectable = value;
                SetStyle(ControlStyles.Selectable, value);
                TabStop = value;
            }
        }

        /// <summary>The alignment of the whole text, applied again whenever Rtf or Text is set.</summary>
        public new GTextAlign SelectionAlignment
        {
            get { return m_alignment; }
            set
            {
                m_alignment = value;
                ApplyAlignment();
            }
        }

        public new string Rtf
        {
            get { return base.Rtf; }
            set
            {
                base.Rtf = value;
                ApplyAlignment();
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                ApplyAlignment();
            }
        }

        private void ApplyAlignment()
        {
            Select(0, TextLength);
            base.SelectionAlignment = m_alignment == GTextAlign.Center ? HorizontalAlignment.Center : m_alignment == GTextAlign.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            Select(0, 0);
        }

        /// <summary>
        /// Mono sends the wheel to the focused control only; this filter hands it to the box under the
        /// mouse, which may take no focus.
        /// </summary>
        private sealed class WheelFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                CtlBindableRichTextBox box = s_hovered;
                if (m.Msg != WM_MOUSEWHEEL || box == null || box.IsDisposed || !box.UserMouse || m.HWnd == box.Handle)
                    return false;
                Point point = box.PointToClient(Cursor.Position);
                box.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, (short)((long)m.WParam >> 16)));
                return true;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (!s_filtered)
            {
                s_filtered = true;
                Application.AddMessageFilter(new WheelFilter());
            }
            s_hovered = this;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (s_hovered == this)
                s_hovered = null;
        }

        [DllImport("user32.dll")]
        private static extern bool HideCaret(IntPtr hWnd);

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (!CaretVisible && Environment.OSVersion.Platform == PlatformID.Win32NT)
                HideCaret(Handle);
        }

        protected override void WndProc(ref Message m)
        {
            if (!m_selectable && m.Msg >= WM_LBUTTONDOWN && m.Msg <= WM_MBUTTONDBLCLK || !UserMouse && m.Msg == WM_MOUSEWHEEL)
                return;
            base.WndProc(ref m);
        }
    }
}
