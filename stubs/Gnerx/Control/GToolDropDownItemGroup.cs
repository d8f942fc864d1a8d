// Stand-in for the maker's Gnerx drop-down radio group, written from how the editor calls it.
using System.Windows.Forms;

namespace Gnerx.Tools.Control.WinForm
{
    public delegate void HandlerSelectedItemChanged(ToolStripItem previousItem, ToolStripItem newItem);

    /// <summary>
    /// Makes the items of a drop-down a radio group: the clicked item is checked and shown on
    /// the drop-down button, and OnSelectedChanged is raised at once.
    /// </summary>
    public class GToolDropDownItemGroup
    {
        private readonly ToolStripDropDownItem m_owner;
        private ToolStripItem m_selected;

        public event HandlerSelectedItemChanged OnSelectedChanged;

        private GToolDropDownItemGroup(ToolStripDropDownItem owner)
        {
            m_owner = owner;
            foreach (ToolStripItem item in owner.DropDownItems)
                item.Click += (s, e) => Select((ToolStripItem)s);
        }

        public static GToolDropDownItemGroup Create(ToolStripDropDownItem owner)
        {
            return new GToolDropDownItemGroup(owner);
        }

        /// <summary>Selects the first item, as if the user had chosen it.</summary>
        public void SelectDefault()
        {
            if (m_owner.DropDownItems.Count > 0)
                Select(m_owner.DropDownItems[0]);
        }

        /// <summary>Shows the current item again and raises OnSelectedChanged for it, so its state is re-applied.</summary>
        public void Refresh()
        {
            if (m_selected != null)
                Select(m_selected);
        }

        private void Select(ToolStripItem item)
        {
            ToolStripItem previous = m_selected;
            m_selected = item;
            foreach (ToolStripItem other in m_owner.DropDownItems)
            {
                if (other is ToolStripMenuItem menuItem)
                    menuItem.Checked = other == item;
            }
            m_owner.Image = item.Image;
            m_owner.Text = item.Text;
            OnSelectedChanged?.Invoke(previous, item);
        }
    }
}
