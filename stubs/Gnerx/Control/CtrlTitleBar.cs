// Stand-in for the maker's Gnerx title bar, written from how the two programs call it.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>
    /// The caption of an FMNoTitleForm: the logo, the program's own items, the title painted
    /// between them, and the minimise, maximise and close buttons at the right.
    /// </summary>
    public class CtrlTitleBar : ToolStrip
    {
        private static readonly Image[] s_glyphs = { Glyph(0), Glyph(1), Glyph(2), Glyph(3) };
        private string m_title;
        private Image m_logo;
        private ToolStripLabel m_logoItem;
        private ToolStripButton m_maximizeItem;
        private Form m_form;
        private bool m_dragging;
        private Point m_dragStart;
        private Point m_formStart;
        private DateTime m_lastDown;

        public bool Icon { get; set; }
        public bool MaximizeButton { get; set; }
        public bool MinimizeButton { get; set; }
        public bool TextCentered { get; set; }

        public Image Logo
        {
            get { return m_logo; }
            set
            {
                m_logo = value;
                if (m_logoItem != null)
                    m_logoItem.Image = value;
            }
        }

        /// <summary>The text painted on the bar; the form's Text follows it.</summary>
        public string Title
        {
            get { return m_title; }
            set
            {
                m_title = value;
                if (m_form != null)
                    m_form.Text = value;
                Invalidate();
            }
        }

        /// <summary>Adds the logo and the window buttons and takes over the form's caption.</summary>
        internal void Attach(Form form)
        {
            m_form = form;
            form.Text = Title;
            SuspendLayout();
            // Right-aligned items are laid out from the right edge in collection order.
            int index = 0;
            Items.Insert(index++, AddButton(3, "Close", (s, e) => form.Close()));
            if (MaximizeButton)
                Items.Insert(index++, m_maximizeItem = AddButton(1, "Maximize", (s, e) => ToggleMaximize()));
            if (MinimizeButton)
                Items.Insert(index, AddButton(0, "Minimize", (s, e) => form.WindowState = FormWindowState.Minimized));
            m_logoItem = new ToolStripLabel { Image = Logo, DisplayStyle = ToolStripItemDisplayStyle.Image, Visible = Icon && Logo != null };
            Items.Insert(0, m_logoItem);
            ResumeLayout();
            form.SizeChanged += (s, e) =>
            {
                if (m_maximizeItem != null)
                    m_maximizeItem.Image = s_glyphs[form.WindowState == FormWindowState.Maximized ? 2 : 1];
            };
        }

        private static ToolStripButton AddButton(int glyph, string text, EventHandler click)
        {
            var button = new ToolStripButton(text, s_glyphs[glyph], click);
            button.Alignment = ToolStripItemAlignment.Right;
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.ImageScaling = ToolStripItemImageScaling.None;
            return button;
        }

        /// <summary>Draws a window button image: 0 minimise, 1 maximise, 2 restore, 3 close.</summary>
        private static Image Glyph(int kind)
        {
            var bitmap = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var pen = new Pen(Color.DimGray))
            {
                switch (kind)
                {
                    case 0:
                        g.DrawLine(pen, 1, 9, 10, 9);
                        g.DrawLine(pen, 1, 10, 10, 10);
                        break;
                    case 1:
                        g.DrawRectangle(pen, 1, 1, 9, 9);
                        g.DrawLine(pen, 1, 2, 10, 2);
                        break;
                    case 2:
                        g.DrawRectangle(pen, 1, 4, 6, 6);
                        g.DrawLines(pen, new[] { new Point(4, 4), new Point(4, 1), new Point(10, 1), new Point(10, 7), new Point(7, 7) });
                        break;
                    default:
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        pen.Width = 1.5f;
                        g.DrawLine(pen, 1, 1, 10, 10);
                        g.DrawLine(pen, 10, 1, 1, 10);
                        break;
                }
            }
            return bitmap;
        }

        private void ToggleMaximize()
        {
            if (m_form != null && MaximizeButton)
                m_form.WindowState = m_form.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        /// <summary>Paints the title in the free space between the left and the right items.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (String.IsNullOrEmpty(Title))
                return;
            int left = 0, right = Width;
            foreach (ToolStripItem item in Items)
            {
                if (item.Available && item.Placement == ToolStripItemPlacement.Main)
                {
                    if (item.Alignment == ToolStripItemAlignment.Left)
                        left = Math.Max(left, item.Bounds.Right);
                    else
                        right = Math.Min(right, item.Bounds.Left);
                }
            }
            left += 8;
            right -= 8;
            int width = TextRenderer.MeasureText(Title, Font).Width;
            int x = TextCentered ? Math.Max(left, Math.Min((Width - width) / 2, right - width)) : left;
            TextRenderer.DrawText(e.Graphics, Title, Font, new Rectangle(x, 0, Math.Max(0, right - x), Height), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        /// <summary>On empty space, a press starts moving the form and a second quick press toggles maximise.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (m_form == null || e.Button != MouseButtons.Left || GetItemAt(e.Location) != null)
                return;
            if ((DateTime.Now - m_lastDown).TotalMilliseconds <= SystemInformation.DoubleClickTime)
            {
                m_lastDown = DateTime.MinValue;
                ToggleMaximize();
                return;
            }
            m_lastDown = DateTime.Now;
            m_dragging = m_form.WindowState == FormWindowState.Normal;
            m_dragStart = Cursor.Position;
            m_formStart = m_form.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_dragging && e.Button == MouseButtons.Left)
                m_form.Location = new Point(m_formStart.X + Cursor.Position.X - m_dragStart.X, m_formStart.Y + Cursor.Position.Y - m_dragStart.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_dragging = false;
        }
    }
}
