// Stand-in for the maker's Gnerx borderless form, written from how the two programs call it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>
    /// A form without the system caption: a CtrlTitleBar takes its place, and a few pixels of
    /// padding along the edges let the user resize it with the mouse.
    /// </summary>
    public class FMNoTitleForm : Form
    {
        private const int Grip = 5;
        private int m_edges;
        private Point m_startMouse;
        private Rectangle m_startBounds;

        /// <summary>Every program opens one of these forms first, so the globalized property texts are set up before any PropertyGrid.</summary>
        static FMNoTitleForm()
        {
            Gnerx.Tools.Globalization.GGlobalizedTypeDescriptionProvider.Register();
        }

        public FMNoTitleForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            Padding = new Padding(Grip);
            ResizeRedraw = true;
        }

        /// <summary>Makes the bar the caption of this form: it moves, maximises and closes it.</summary>
        public void SetTitleBar(CtrlTitleBar titleBar)
        {
            titleBar.Attach(this);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            MaximizedBounds = Screen.FromHandle(Handle).WorkingArea;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            Padding = WindowState == FormWindowState.Normal ? new Padding(Grip) : Padding.Empty;
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (WindowState == FormWindowState.Normal)
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        /// <summary>The edges under a point as flags: 1 left, 2 top, 4 right, 8 bottom.</summary>
        private int EdgesAt(Point point)
        {
            if (WindowState != FormWindowState.Normal)
                return 0;
            return (point.X < Grip ? 1 : 0) | (point.Y < Grip ? 2 : 0) | (point.X >= ClientSize.Width - Grip ? 4 : 0) | (point.Y >= ClientSize.Height - Grip ? 8 : 0);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_edges = e.Button == MouseButtons.Left ? EdgesAt(e.Location) : 0;
            m_startMouse = Cursor.Position;
            m_startBounds = Bounds;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_edges == 0)
            {
                int edges = EdgesAt(e.Location);
                Cursor = edges == 0 ? Cursors.Default : (edges == 1 || edges == 4) ? Cursors.SizeWE : (edges == 2 || edges == 8) ? Cursors.SizeNS
                    : (edges == 3 || edges == 12) ? Cursors.SizeNWSE : Cursors.SizeNESW;
                return;
            }
            int dx = Cursor.Position.X - m_startMouse.X, dy = Cursor.Position.Y - m_startMouse.Y;
            int minWidth = Math.Max(MinimumSize.Width, 150), minHeight = Math.Max(MinimumSize.Height, 80);
            Rectangle r = m_startBounds;
            if ((m_edges & 1) != 0)
                r = Rectangle.FromLTRB(Math.Min(r.Left + dx, r.Right - minWidth), r.Top, r.Right, r.Bottom);
            if ((m_edges & 2) != 0)
                r = Rectangle.FromLTRB(r.Left, Math.Min(r.Top + dy, r.Bottom - minHeight), r.Right, r.Bottom);
            if ((m_edges & 4) != 0)
                r.Width = Math.Max(minWidth, r.Width + dx);
            if ((m_edges & 8) != 0)
                r.Height = Math.Max(minHeight, r.Height + dy);
            Bounds = r;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_edges = 0;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (m_edges == 0)
                Cursor = Cursors.Default;
        }
    }
}
