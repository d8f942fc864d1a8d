// Stand-in for the maker's Gnerx themed controls, written from how the editor calls them.
using System.Drawing;
using System.Windows.Forms;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>A flat button, so that the FlatAppearance set by the designers applies.</summary>
    public class CtlButton : Button
    {
        public CtlButton()
        {
            FlatStyle = FlatStyle.Flat;
        }
    }

    /// <summary>A flat grid on white, without borders or system header styles.</summary>
    public class CtlDataGridView : DataGridView
    {
        public CtlDataGridView()
        {
            BorderStyle = BorderStyle.None;
            BackgroundColor = Color.White;
            GridColor = Color.Gainsboro;
            EnableHeadersVisualStyles = false;
        }
    }

    /// <summary>A panel that takes the keyboard focus when clicked, like a drawing surface.</summary>
    public class CtlSelectablePanel : Panel
    {
        public CtlSelectablePanel()
        {
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }
    }

    /// <summary>A tab control whose headers can be hidden; the pages are then switched from code.</summary>
    public class CtlSimpleTabControl : TabControl
    {
        private bool m_simpleMode;

        /// <summary>When true the tab headers are hidden: the selected page covers the whole control.</summary>
        public bool SimpleMode
        {
            get { return m_simpleMode; }
            set
            {
                m_simpleMode = value;
                PerformLayout();
            }
        }

        public override Rectangle DisplayRectangle => m_simpleMode ? new Rectangle(Point.Empty, ClientSize) : base.DisplayRectangle;
    }

    /// <summary>Binding source helpers.</summary>
    public static class GDataBindingHelper
    {
        /// <summary>Makes item the current one when the source holds it.</summary>
        public static void Select(this BindingSource source, object item)
        {
            int index = item == null ? -1 : source.IndexOf(item);
            if (index >= 0)
                source.Position = index;
        }
    }
}
