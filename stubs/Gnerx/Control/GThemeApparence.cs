// Stand-in for the maker's Gnerx theme, written from how the two programs call it.
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Gnerx.Tools.Presentation.Display;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>The plain look of the programs: white backgrounds and flat tool strips; fonts are left alone.</summary>
    public static class GThemeApparence
    {
        private static readonly FieldInfo s_explicitSize = typeof(ToolStripItem).GetField("explicit_size", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>The colour of frames and markers.</summary>
        public static GColor Border => GColor.FromRgb(0, 112, 192);

        /// <summary>The main colour of the theme.</summary>
        public static GColor Normal => GColor.FromRgb(100, 149, 237);

        /// <summary>
        /// Paints a grid cell the flat way. A button cell is painted whole (background and text) and
        /// true is returned; any other cell gets its row separator on top of what is already drawn,
        /// and false is returned. A selected cell is painted whole too: Mono draws its text in the
        /// selection colour on the normal background, where it cannot be read.
        /// </summary>
        public static bool DrawDataGridViewCell(DataGridView grid, Graphics graphics, Rectangle cellBounds, int row, int column)
        {
            DataGridViewCell cell = grid.Rows[row].Cells[column];
            bool button = grid.Columns[column] is DataGridViewButtonColumn;
            if (!button && !cell.Selected)
            {
                DrawSeparator(grid, graphics, cellBounds);
                return false;
            }
            DataGridViewCellStyle style = cell.InheritedStyle;
            FillCell(graphics, cellBounds, cell.Selected ? style.SelectionBackColor : style.BackColor);
            TextRenderer.DrawText(graphics, cell.FormattedValue as string, style.Font, Rectangle.Inflate(cellBounds, -3, 0), cell.Selected ? style.SelectionForeColor : style.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            DrawSeparator(grid, graphics, cellBounds);
            return button;
        }

        /// <summary>Paints a whole cell: back (Transparent for the normal or selected colour) and the image centred.</summary>
        public static bool DrawDataGridViewCell(DataGridView grid, Graphics graphics, Rectangle cellBounds, int row, int column, Color back, Image image)
        {
            DataGridViewCell cell = grid.Rows[row].Cells[column];
            if (back == Color.Transparent)
                back = cell.Selected ? cell.InheritedStyle.SelectionBackColor : cell.InheritedStyle.BackColor;
            FillCell(graphics, cellBounds, back);
            if (image != null)
                graphics.DrawImage(image, cellBounds.X + (cellBounds.Width - image.Width) / 2, cellBounds.Y + (cellBounds.Height - image.Height) / 2, image.Width, image.Height);
            DrawSeparator(grid, graphics, cellBounds);
            return true;
        }

        private static void FillCell(Graphics graphics, Rectangle bounds, Color color)
        {
            using (var brush = new SolidBrush(color))
                graphics.FillRectangle(brush, bounds);
        }

        private static void DrawSeparator(DataGridView grid, Graphics graphics, Rectangle bounds)
        {
            using (var pen = new Pen(grid.GridColor))
                graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
        }

        /// <summary>Themes a control and all its children; a ContextMenuStrip is themed the same way.</summary>
        public static void ApplyTo(System.Windows.Forms.Control control)
        {
            // Only the default grey is replaced; colours set by the designer stay. Mono's ToolStrip
            // hides Control.BackColor with its own property, so it is set through the ToolStrip type.
            if (control is ToolStrip toolStrip)
            {
                if (toolStrip.BackColor == SystemColors.Control)
                    toolStrip.BackColor = Color.White;
                CtlFlatToolstripRenderer.ApplyTo(toolStrip);
                foreach (ToolStripItem item in toolStrip.Items)
                {
                    if (item is ToolStripDropDownItem dropDownItem && dropDownItem.HasDropDownItems)
                        ApplyTo(dropDownItem.DropDown);
                    // Mono sizes a tool strip text box to its text: its designed width becomes its minimum.
                    if (item is ToolStripTextBox textBox && s_explicitSize?.GetValue(textBox) is Size size)
                        textBox.TextBox.MinimumSize = new Size(size.Width, 0);
                }
                toolStrip.PerformLayout();
            }
            else if (control.BackColor == SystemColors.Control)
                control.BackColor = Color.White;
            foreach (System.Windows.Forms.Control child in control.Controls)
                ApplyTo(child);
        }
    }

    /// <summary>A tool strip renderer that fills backgrounds with the strip's own colour, without gradients.</summary>
    public class CtlFlatToolstripRenderer : ToolStripProfessionalRenderer
    {
        public CtlFlatToolstripRenderer()
        {
            RoundedEdges = false;
        }

        public static void ApplyTo(ToolStrip toolStrip)
        {
            toolStrip.Renderer = new CtlFlatToolstripRenderer();
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (var brush = new SolidBrush(e.ToolStrip.BackColor))
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip is ToolStripDropDown)
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
        }
    }
}
