// Stand-in for the maker's Gnerx theme, written from how the two programs call it.
using System.Drawing;
using System.Windows.Forms;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>The plain look of the programs: white backgrounds and flat tool strips; fonts are left alone.</summary>
    public static class GThemeApparence
    {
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
                }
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
