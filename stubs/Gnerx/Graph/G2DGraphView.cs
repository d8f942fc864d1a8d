// Stand-in for the maker's Gnerx graph view, written from how the two programs call it.
using Gnerx.Tools.Geometry;

namespace Gnerx.Tools.Collection.Graph
{
    /// <summary>
    /// How a graph control draws and hit-tests its nodes and edges. Rectangles and points are in the
    /// surface's device pixels.
    /// </summary>
    public abstract class G2DGraphView
    {
        public abstract string Name { get; }
        public abstract string Id { get; }

        /// <summary>Unzoomed width of a group's frame around its children.</summary>
        public virtual int GroupBorderSize => 10;

        /// <summary>Called first in each paint pass.</summary>
        public virtual void StartDraw(G2DGraphControl surface)
        {
        }

        /// <summary>Called last in each paint pass, above every node and edge.</summary>
        public virtual void EndDraw(G2DGraphControl surface)
        {
        }

        public abstract void DrawEdge(G2DGraphControl surface, G2DGraphEdge edge, GPoint sourcePoint, GPoint destinationPoint, bool selected);
        public abstract void DrawNodeShape(G2DGraphControl surface, G2DGraphNode node, GRectangle nodeRect);
        public abstract void DrawNodeText(G2DGraphControl surface, G2DGraphNode node, GRectangle nodeRect);

        /// <summary>Draws the rubber band while it is dragged.</summary>
        public virtual void DrawSelection(G2DGraphControl surface, GRectangle rect)
        {
        }

        /// <summary>Nodes not displayed are neither drawn nor hit, nor are their edges.</summary>
        public virtual bool IsDisplayed(G2DGraphNode node)
        {
            return true;
        }

        /// <summary>Rubber-band hit.</summary>
        public virtual bool Contains(G2DGraphControl surface, G2DGraphNode node, GRectangle nodeRect, GRectangle containingRect, bool bordersOnly)
        {
            return containingRect.Contains(nodeRect);
        }

        /// <summary>Point hit; with bordersOnly the inside of a group is left to what lies in it.</summary>
        public virtual bool Contains(G2DGraphControl surface, G2DGraphNode node, GRectangle nodeRect, GPoint point, bool bordersOnly)
        {
            return nodeRect.Contains(point);
        }

        /// <summary>Edge hit; the control hit-tests nodes only.</summary>
        public virtual bool Contains(G2DGraphControl surface, G2DGraphEdge edge, GPoint source, GPoint dest, GPoint point)
        {
            return false;
        }
    }
}
