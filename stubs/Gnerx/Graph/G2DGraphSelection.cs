// Stand-in for the maker's Gnerx graph selection types, written from how the two programs call them.
using System.Collections.Generic;
using System.Linq;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation.Display.Abstract;

namespace Gnerx.Tools.Collection.Graph
{
    /// <summary>Raised by a graph control for a node (null for none) at an unzoomed point.</summary>
    public delegate void HandlerG2DGraphNode(G2DGraphNode node, GPoint position, ref bool refreshNeeded);

    public enum G2DGraphSurfaceMode
    {
        /// <summary>Clicks select, drags move or rubber-band.</summary>
        ManipulateSelections,
        /// <summary>A click raises OnNodeTargeted.</summary>
        TargetNodes
    }

    /// <summary>A selected or copied node and its position when it was selected or copied.</summary>
    public class SelectedStruct
    {
        public SelectedStruct(G2DGraphNode node)
        {
            Node = node;
            Origin = node.Position;
        }

        public G2DGraphNode Node { get; }
        public GPoint Origin { get; }
    }

    /// <summary>The selected nodes of a graph control, in selection order.</summary>
    public class G2DGraphSelection
    {
        private readonly List<SelectedStruct> m_items = new List<SelectedStruct>();
        private readonly GSurface m_surface;

        internal G2DGraphSelection(GSurface surface)
        {
            m_surface = surface;
        }

        public G2DGraphNode[] Nodes => m_items.Select(i => i.Node).ToArray();
        public G2DGraphElement[] Elements => m_items.Select(i => (G2DGraphElement)i.Node).ToArray();
        public GPoint FirstNodeOrigin => m_items.Count > 0 ? m_items[0].Origin : default(GPoint);
        public IEnumerable<SelectedStruct> NodeStructs => m_items.ToArray();

        /// <summary>Selects only node (none for null) without raising any event.</summary>
        public void SetUnique(G2DGraphNode node)
        {
            m_items.Clear();
            Add(node);
            m_surface.Invalidate();
        }

        internal bool Contains(G2DGraphNode node)
        {
            return m_items.Any(i => i.Node == node);
        }

        internal void Add(G2DGraphNode node)
        {
            if (node != null && !Contains(node))
                m_items.Add(new SelectedStruct(node));
        }

        internal void Remove(G2DGraphNode node)
        {
            m_items.RemoveAll(i => i.Node == node);
        }

        internal void Keep(ICollection<G2DGraphNode> nodes)
        {
            m_items.RemoveAll(i => !nodes.Contains(i.Node));
        }

        internal void Clear()
        {
            m_items.Clear();
        }
    }
}
