using System.Drawing;
using System.Windows.Forms;

namespace PELSAVIA.Editor
{
    /// <summary>
    /// Link column whose link settings can be set before it belongs to a grid: Mono's own column
    /// walks its grid's rows on each set and fails while it has none. The settings go to the cell
    /// template, as the base does before walking the rows.
    /// </summary>
    internal class DataGridViewLinkColumn : System.Windows.Forms.DataGridViewLinkColumn
    {
        private DataGridViewLinkCell Template => (DataGridViewLinkCell)CellTemplate;

        public new Color ActiveLinkColor { get { return Template.ActiveLinkColor; } set { Template.ActiveLinkColor = value; } }
        public new Color LinkColor { get { return Template.LinkColor; } set { Template.LinkColor = value; } }
        public new Color VisitedLinkColor { get { return Template.VisitedLinkColor; } set { Template.VisitedLinkColor = value; } }
        public new LinkBehavior LinkBehavior { get { return Template.LinkBehavior; } set { Template.LinkBehavior = value; } }
        public new bool TrackVisitedState { get { return Template.TrackVisitedState; } set { Template.TrackVisitedState = value; } }
    }
}
