// Stand-in for the maker's Gnerx themed controls, written from how the editor calls them.
using System;
using System.Drawing;
using System.Reflection;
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
        private static readonly FieldInfo s_listPosition = typeof(CurrencyManager).GetField("listposition", BindingFlags.Instance | BindingFlags.NonPublic);

        private static readonly MethodInfo s_processKeyPreview = typeof(System.Windows.Forms.Control).GetMethod("ProcessKeyPreview", BindingFlags.Instance | BindingFlags.NonPublic);
        private bool m_movedByCode;

        public CtlDataGridView()
        {
            BorderStyle = BorderStyle.None;
            BackgroundColor = Color.White;
            GridColor = Color.Gainsboro;
            EnableHeadersVisualStyles = false;
        }

        /// <summary>An unchanged edit is dropped, not written back, when the current cell moves (Mono would write the stale text over the bound value).</summary>
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            if (IsCurrentCellInEditMode && EditingControl is IDataGridViewEditingControl editing && !editing.EditingControlValueChanged)
                CancelEdit();
            m_movedByCode = !throughMouseClick;
            try
            {
                return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            }
            finally
            {
                m_movedByCode = false;
            }
        }

        /// <summary>
        /// Mono ends an EditOnEnter edit when the focus leaves, and the control clicked then stays
        /// active without the focus (typing goes nowhere): it is given the focus once the grid is left.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)(() =>
                {
                    System.Windows.Forms.Control active = FindForm();
                    while (active is ContainerControl container && container.ActiveControl != null)
                        active = container.ActiveControl;
                    if (active != null && active != this && !active.IsDisposed && !active.Focused)
                        active.Focus();
                }));
        }

        /// <summary>Mono's grid takes keys such as Home from an edit before the form's preview: Ctrl+Alt keys (shortcuts) go to the form first.</summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            if ((ModifierKeys & (Keys.Control | Keys.Alt)) == (Keys.Control | Keys.Alt) && Parent != null)
                return (bool)s_processKeyPreview.Invoke(Parent, new object[] { m });
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>A cell made current by code while the focus is elsewhere is not edited: Mono's EditOnEnter would take the focus from the box being typed in.</summary>
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            e.Cancel |= m_movedByCode && !ContainsFocus;
            base.OnCellBeginEdit(e);
        }

        /// <summary>
        /// Mono keeps the position past the end of a shrunk list, and the rebuilt rows then fail to take it;
        /// it is brought back to the last item (through the field, as the setter would end the edit of the missing item).
        /// </summary>
        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            if (DataSource is ICurrencyManagerProvider provider && provider.CurrencyManager.Position >= provider.CurrencyManager.Count)
                s_listPosition?.SetValue(provider.CurrencyManager, provider.CurrencyManager.Count - 1);
            base.OnRowsRemoved(e);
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
