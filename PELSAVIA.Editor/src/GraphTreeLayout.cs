/*
 * Lays out a model's graph as a left-to-right tree that starts at the model's start fact, then
 * places actions and legacy conditions between the items they link. Execute calls BuildTree to
 * gather the reachable facts into LayoutTreeNode objects and ApplyTree to write fact positions
 * from that tree. Only after that does it compute action positions, because they are midpoints of
 * fact positions that were just set.
 */
using PELSAVIA.Core.Data;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;

using System;
using System.Collections.Generic;
using System.Linq;

using Action = PELSAVIA.Core.Data.Action;

namespace PELSAVIA.Editor
{
	public class GraphTreeLayout
	{
		#region LayoutTreeNode class
		private class LayoutTreeNode
		{
			public G2DGraphNode		Node {get; set;}
			public LayoutTreeNode	Parent {get; set;}
			public List<LayoutTreeNode> Children = new List<LayoutTreeNode>();

			public LayoutTreeNode()
			{
				Node = null;
			}

			public LayoutTreeNode(G2DGraphNode node)
			{
				Node = node;
			}

			public LayoutTreeNode AddNode(G2DGraphNode node)
			{
				if (node == null)
					return null;
				LayoutTreeNode n = new LayoutTreeNode(node);
				Children.Add(n);
				n.Parent = this;
				return n;
			}

			public double Height
			{
				get
				{
					// A node takes 50 units plus its children's heights, so a node with two leaf
					// children reports 50 + 50 + 50 = 150.
					double height = 50;
					foreach (LayoutTreeNode child in Children)
					{
						height += child.Height;
					}
					return height;
				}
			}

		}
		#endregion
		
		public bool Execute(Model model)
		{			
			// The root holds no graph node, so ApplyTree starts its children at (300, 0).
			LayoutTreeNode root = new LayoutTreeNode();
			List<Fact> placedFacts = new List<Fact>();
			BuildTree(root, model.GetStartFact(), placedFacts);
			placedFacts.Clear();
			ApplyTree(root);

			foreach(Action action in model.Actions)
			{
				if (action.DestinationFact != null)
				{
					GPoint middle = GPoint.Middle(action.DestinationFact.Position, action.SourceFact.Position);
					// If the destination is at or to the right of the midpoint, the action takes
					// the destination's row instead of the halfway height.
					if (action.DestinationFact.X >= middle.X)
						middle.Y = action.DestinationFact.Y;
					action.Position = middle;
				}

                if (action.LegacyCondition != null)
                    action.LegacyCondition.Position = GPoint.Middle(action.Position, action.LegacyCondition.SourceFact.Position);
				
			}

			return true;
		}

		void BuildTree(LayoutTreeNode parentNode, G2DGraphNode node, List<Fact> placedFacts)
		{
			if (parentNode == null || node == null)
				return;
            
			if (node is Fact)
			{
                Fact f = node as Fact;
				// Facts with children are left out of the tree. Facts already placed are skipped,
				// so a fact reached by several paths is placed once, under the first parent found
				// depth-first.
				if (f.Children.Count > 0)
					return;
				if (placedFacts.Contains(f))
					return;
				placedFacts.Add(f);
				LayoutTreeNode n = parentNode.AddNode(f);
				foreach (Action a in f.DestinationActions)
				{
					BuildTree(n, a, placedFacts);
				}
			}
			else if (node is Action)
			{
				BuildTree(parentNode, (node as Action).DestinationFact, placedFacts);
			}
		}

		void ApplyTree(LayoutTreeNode treeNode)
		{
			GPoint nextPosition = GPoint.FromValues(300, 0);
			if (treeNode.Node != null)
				nextPosition = GPoint.FromValues(treeNode.Node.X + 300, treeNode.Node.Y);
			foreach (LayoutTreeNode childNode in treeNode.Children)
			{
				childNode.Node.Position = nextPosition;
				nextPosition.Y += childNode.Height;
				ApplyTree(childNode);
			}
		}
	}
}
