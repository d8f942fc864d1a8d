// Stand-in for the maker's Gnerx graph element types, written from how the two programs call them.
using System.Collections.Generic;
using Gnerx.Tools.Geometry;

namespace Gnerx.Tools.Collection.Graph
{
    /// <summary>Anything a graph holds: nodes, edges, or hidden elements.</summary>
    public abstract class G2DGraphElement
    {
    }

    public class G2DGraphNode : G2DGraphElement
    {
        public GPoint Position { get; set; }
        public double X => Position.X;
        public double Y => Position.Y;

        /// <summary>The group that holds this node, or null.</summary>
        public virtual G2DGraphNode ParentNode => null;

        /// <summary>Unzoomed width and height of the node's shape, centred on Position.</summary>
        public virtual double ShapeSize => 12;
    }

    public class G2DGraphEdge : G2DGraphElement
    {
        public G2DGraphEdge(G2DGraphNode source, G2DGraphNode destination, string name)
        {
            Source = source;
            Destination = destination;
            Name = name;
        }

        public G2DGraphNode Source { get; }
        public G2DGraphNode Destination { get; }
        public string Name { get; }
    }

    /// <summary>What a graph control draws: its nodes and the edges between them.</summary>
    public interface IG2DGraph
    {
        IEnumerable<G2DGraphNode> Nodes { get; }
        IEnumerable<G2DGraphEdge> Edges { get; }
    }
}
