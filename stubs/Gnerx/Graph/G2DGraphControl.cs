// Stand-in for the maker's Gnerx graph control, written from how the two programs call it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation.Display;
using Gnerx.Tools.Presentation.Display.Abstract;

namespace Gnerx.Tools.Collection.Graph
{
    /// <summary>
    /// Shows a graph on a surface through the selected view, zoomed (in percent) and panned, and lets
    /// the mouse select, drag, rubber-band and target its nodes. Positions are unzoomed graph
    /// coordinates of the nodes' centres; a group's rectangle encloses its children.
    /// </summary>
    public class G2DGraphControl
    {
        private enum DragKind { None, Move, Pan, Band }

        private readonly IG2DGraph m_graph;
        private readonly List<G2DGraphNode> m_order = new List<G2DGraphNode>();
        private readonly Dictionary<G2DGraphNode, GRectangle> m_rects = new Dictionary<G2DGraphNode, GRectangle>();
        private int m_groupCount;
        private G2DGraphSurfaceMode m_mode;
        private double m_zoom;
        private GPoint m_pan;
        private DragKind m_drag;
        private GPoint m_down;
        private GPoint m_last;
        private G2DGraphNode m_downNode;

        public G2DGraphControl(GSurface surface, IG2DGraph graph)
        {
            Surface = surface;
            surface.Control.AccessibleRole = AccessibleRole.Diagram;
            m_graph = graph;
            Selecteds = new G2DGraphSelection(surface);
            InvariantFont = NewFont(8, FontStyle.Regular);
            SetZoom(100);
            surface.OnPaint += Surface_OnPaint;
            surface.Control.MouseDown += Control_MouseDown;
            surface.Control.MouseMove += Control_MouseMove;
            surface.Control.MouseUp += Control_MouseUp;
            surface.Control.MouseLeave += Control_MouseLeave;
        }

        public event HandlerG2DGraphNode OnNodeSelected;
        public event HandlerG2DGraphNode OnNodeTargeted;
        /// <summary>Raised on a double-click on a node.</summary>
        public event HandlerG2DGraphNode OnNodeTriggered;

        public GSurface Surface { get; }
        public List<G2DGraphView> Views { get; } = new List<G2DGraphView>();
        public G2DGraphView View { get; private set; }
        public string LastViewId => Views.Count > 0 ? Views[Views.Count - 1].Id : null;

        /// <summary>True: a left drag on empty space draws a rubber band, false: it pans; Shift or the middle button does the other.</summary>
        public bool LeftButtonSelectionMode { get; set; }

        public G2DGraphSelection Selecteds { get; }
        public List<SelectedStruct> Copieds { get; } = new List<SelectedStruct>();

        /// <summary>The topmost node under the mouse, a group counting inside; kept when the mouse leaves for the context menu.</summary>
        public G2DGraphElement UnderMouse { get; private set; }

        /// <summary>Label fonts, which follow the zoom.</summary>
        public GFont Font { get; private set; }
        public GFont BoldFont { get; private set; }
        public GFont SmallFont { get; private set; }
        public GFont SmallBoldFont { get; private set; }

        /// <summary>A font that keeps its size whatever the zoom.</summary>
        public GFont InvariantFont { get; }

        /// <summary>Shows the view with id, else the one with fallbackId.</summary>
        public void SelectView(string id, string fallbackId)
        {
            View = Views.Find(v => v.Id == id) ?? Views.Find(v => v.Id == fallbackId) ?? View;
            Redraw();
        }

        public void SetMode(G2DGraphSurfaceMode mode)
        {
            m_mode = mode;
            Surface.Control.Cursor = mode == G2DGraphSurfaceMode.TargetNodes ? Cursors.Cross : Cursors.Default;
        }

        public bool IsSelected(G2DGraphNode node)
        {
            return Selecteds.Contains(node);
        }

        /// <summary>An unzoomed length in device pixels.</summary>
        public double ApplyZoom(double unzoomed)
        {
            return unzoomed * m_zoom / 100;
        }

        public void CopySelecteds()
        {
            Copieds.Clear();
            Copieds.AddRange(Selecteds.Nodes.Select(n => new SelectedStruct(n)));
        }

        /// <summary>Forgets selected nodes that left the graph, and repaints.</summary>
        public void Refresh()
        {
            Selecteds.Keep(new HashSet<G2DGraphNode>(m_graph.Nodes));
            Redraw();
        }

        public void Redraw()
        {
            Surface.Invalidate();
        }

        /// <summary>Pans so the node is in the middle of the surface; nothing for null.</summary>
        public void Locate(G2DGraphNode node)
        {
            if (node == null)
                return;
            Measure();
            GRectangle rect;
            CenterOn(m_rects.TryGetValue(node, out rect) ? rect.Middle : node.Position);
        }

        /// <summary>Pans so the middle of the graph is in the middle of the surface.</summary>
        public void LocateCenter()
        {
            GRectangle bounds;
            if (GetBounds(out bounds))
                CenterOn(bounds.Middle);
        }

        /// <summary>Zooms and pans so every displayed node shows.</summary>
        public void ZoomFit()
        {
            const int margin = 40;
            GRectangle bounds;
            if (!GetBounds(out bounds))
                return;
            double ratio = Math.Min((Surface.Width - 2 * margin) / bounds.Width, (Surface.Height - 2 * margin) / bounds.Height);
            SetZoom(Math.Max(1, Math.Min(400, ratio * 100)));
            CenterOn(bounds.Middle);
        }

        /// <summary>Zoom 100 % and the middle of the graph in the middle of the surface.</summary>
        public void ZoomAndCenter()
        {
            SetZoom(100);
            LocateCenter();
            Redraw();
        }

        /// <summary>Adds step to the zoom within minZoom and maxZoom, keeping the graph point under the mouse in place.</summary>
        public void ZoomToMouse(int minZoom, int maxZoom, int step)
        {
            GPoint mouse = Surface.GetMouseCoord();
            GPoint point = ToGraph(mouse);
            SetZoom(Math.Max(minZoom, Math.Min(maxZoom, m_zoom + step)));
            m_pan = GPoint.FromValues(mouse.X - ApplyZoom(point.X), mouse.Y - ApplyZoom(point.Y));
            Redraw();
        }

        /// <summary>The topmost node at a point in screen coordinates, a group counting inside.</summary>
        public G2DGraphElement GetElementUnderUnzoomedPointRelative(int x, int y)
        {
            return NodeAt(ToClient(x, y), false);
        }

        /// <summary>The graph point at a point in screen coordinates.</summary>
        public GPoint GetUnZoomedPointRelative(int x, int y)
        {
            return ToGraph(ToClient(x, y));
        }

        private void SetZoom(double zoom)
        {
            m_zoom = zoom;
            Font = NewFont(ApplyZoom(8), FontStyle.Regular);
            BoldFont = NewFont(ApplyZoom(8), FontStyle.Bold);
            SmallFont = NewFont(ApplyZoom(7), FontStyle.Regular);
            SmallBoldFont = NewFont(ApplyZoom(7), FontStyle.Bold);
        }

        private static GFont NewFont(double size, FontStyle style)
        {
            return new GFont(new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily, (float)Math.Max(1, size), style));
        }

        private void CenterOn(GPoint point)
        {
            m_pan = GPoint.FromValues(Surface.Width / 2 - ApplyZoom(point.X), Surface.Height / 2 - ApplyZoom(point.Y));
            Redraw();
        }

        private GPoint ToClient(int x, int y)
        {
            Point point = Surface.Control.PointToClient(new Point(x, y));
            return GPoint.FromValues(point.X, point.Y);
        }

        private GPoint ToGraph(GPoint point)
        {
            return GPoint.FromValues((point.X - m_pan.X) * 100 / m_zoom, (point.Y - m_pan.Y) * 100 / m_zoom);
        }

        private GRectangle ToScreen(GRectangle rect)
        {
            return new GRectangle(ApplyZoom(rect.X) + m_pan.X, ApplyZoom(rect.Y) + m_pan.Y, ApplyZoom(rect.Width), ApplyZoom(rect.Height));
        }

        private GRectangle ScreenRect(G2DGraphNode node)
        {
            return ToScreen(m_rects[node]);
        }

        /// <summary>Unzoomed rectangles of the displayed nodes, and their drawing order: the m_groupCount groups (outer first), then the others.</summary>
        private void Measure()
        {
            m_rects.Clear();
            m_order.Clear();
            if (View == null)
                return;
            List<G2DGraphNode> nodes = m_graph.Nodes.Where(View.IsDisplayed).ToList();
            ILookup<G2DGraphNode, G2DGraphNode> children = nodes.ToLookup(n => n.ParentNode);
            foreach (G2DGraphNode node in nodes)
                Measure(node, children);
            m_order.AddRange(nodes.Where(n => children.Contains(n)).OrderBy(Depth));
            m_groupCount = m_order.Count;
            m_order.AddRange(nodes.Where(n => !children.Contains(n)));
        }

        private GRectangle Measure(G2DGraphNode node, ILookup<G2DGraphNode, G2DGraphNode> children)
        {
            GRectangle rect;
            if (m_rects.TryGetValue(node, out rect))
                return rect;
            double size = node.ShapeSize;
            rect = new GRectangle(node.X - size / 2, node.Y - size / 2, size, size);
            if (children.Contains(node))
            {
                // The ellipse through the corners of the children's box, framed by the border.
                rect = children[node].Select(c => Measure(c, children)).Aggregate(Union).GetScale(Math.Sqrt(2));
                rect.Inflate(View.GroupBorderSize);
            }
            m_rects[node] = rect;
            return rect;
        }

        private static int Depth(G2DGraphNode node)
        {
            int depth = 0;
            for (G2DGraphNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
                depth++;
            return depth;
        }

        private static GRectangle Union(GRectangle a, GRectangle b)
        {
            double x = Math.Min(a.X, b.X), y = Math.Min(a.Y, b.Y);
            return new GRectangle(x, y, Math.Max(a.Right, b.Right) - x, Math.Max(a.Bottom, b.Bottom) - y);
        }

        private bool GetBounds(out GRectangle bounds)
        {
            Measure();
            bounds = m_rects.Values.DefaultIfEmpty().Aggregate(Union);
            return m_rects.Count > 0;
        }

        /// <summary>Where the line from rect's centre to target leaves the ellipse inscribed in rect.</summary>
        private static GPoint Clip(GRectangle rect, GPoint target)
        {
            GPoint middle = rect.Middle;
            double dx = target.X - middle.X, dy = target.Y - middle.Y;
            double d = Math.Sqrt(Math.Pow(2 * dx / rect.Width, 2) + Math.Pow(2 * dy / rect.Height, 2));
            return d <= 1 ? middle : GPoint.FromValues(middle.X + dx / d, middle.Y + dy / d);
        }

        /// <summary>The topmost displayed node at a surface point.</summary>
        private G2DGraphNode NodeAt(GPoint point, bool bordersOnly)
        {
            Measure();
            for (int i = m_order.Count - 1; i >= 0; i--)
            {
                if (View.Contains(this, m_order[i], ScreenRect(m_order[i]), point, bordersOnly))
                    return m_order[i];
            }
            return null;
        }

        private GRectangle GetBand()
        {
            return new GRectangle(Math.Min(m_down.X, m_last.X), Math.Min(m_down.Y, m_last.Y), Math.Abs(m_last.X - m_down.X), Math.Abs(m_last.Y - m_down.Y));
        }

        private void Surface_OnPaint(GSurface surface)
        {
            if (View == null)
                return;
            Measure();
            surface.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            View.StartDraw(this);
            // Groups are drawn under the edges, so links to the nodes inside them show.
            foreach (G2DGraphNode node in m_order.Take(m_groupCount))
                View.DrawNodeShape(this, node, ScreenRect(node));
            foreach (G2DGraphEdge edge in m_graph.Edges)
            {
                if (edge.Source == null || edge.Destination == null || !m_rects.ContainsKey(edge.Source) || !m_rects.ContainsKey(edge.Destination))
                    continue;
                GRectangle source = ScreenRect(edge.Source), destination = ScreenRect(edge.Destination);
                View.DrawEdge(this, edge, Clip(source, destination.Middle), Clip(destination, source.Middle), false);
            }
            foreach (G2DGraphNode node in m_order.Skip(m_groupCount))
                View.DrawNodeShape(this, node, ScreenRect(node));
            foreach (G2DGraphNode node in m_order)
                View.DrawNodeText(this, node, ScreenRect(node));
            if (m_drag == DragKind.Band)
                View.DrawSelection(this, GetBand());
            View.EndDraw(this);
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            Surface.Control.Focus();
            m_down = m_last = GPoint.FromValues(e.X, e.Y);
            m_downNode = null;
            if (View == null)
                return;
            bool refresh = true;
            bool ctrl = (System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0;
            bool shift = (System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0;
            GPoint point = ToGraph(m_down);
            if (e.Button == MouseButtons.Left && m_mode == G2DGraphSurfaceMode.TargetNodes)
            {
                OnNodeTargeted?.Invoke(NodeAt(m_down, false), point, ref refresh);
            }
            else if (e.Button == MouseButtons.Left && e.Clicks > 1)
            {
                G2DGraphNode node = NodeAt(m_down, true);
                if (node != null)
                    OnNodeTriggered?.Invoke(node, point, ref refresh);
            }
            else if (e.Button != MouseButtons.Middle && (m_downNode = NodeAt(m_down, true)) != null)
            {
                if (ctrl && e.Button == MouseButtons.Left && IsSelected(m_downNode))
                {
                    Selecteds.Remove(m_downNode);
                }
                else
                {
                    if (!ctrl && !IsSelected(m_downNode))
                        Selecteds.Clear();
                    Selecteds.Add(m_downNode);
                    OnNodeSelected?.Invoke(m_downNode, point, ref refresh);
                }
                if (e.Button == MouseButtons.Left)
                    m_drag = DragKind.Move;
            }
            else if (e.Button != MouseButtons.Right)
            {
                m_drag = ((e.Button == MouseButtons.Left) == LeftButtonSelectionMode) != shift ? DragKind.Band : DragKind.Pan;
                if (!ctrl && m_drag == DragKind.Band)
                    Selecteds.Clear();
            }
            if (refresh)
                Redraw();
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            GPoint point = GPoint.FromValues(e.X, e.Y);
            if (e.Button == MouseButtons.None)
                m_drag = DragKind.None;
            if (m_drag == DragKind.Move)
                MoveSelection((point.X - m_last.X) * 100 / m_zoom, (point.Y - m_last.Y) * 100 / m_zoom);
            else if (m_drag == DragKind.Pan)
                m_pan.Offset(point.X - m_last.X, point.Y - m_last.Y);
            m_last = point;
            UnderMouse = NodeAt(point, false);
            Redraw();
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            m_last = GPoint.FromValues(e.X, e.Y);
            bool click = m_last.X == m_down.X && m_last.Y == m_down.Y && (System.Windows.Forms.Control.ModifierKeys & Keys.Control) == 0;
            if (m_drag == DragKind.Band)
            {
                GRectangle band = GetBand();
                Measure();
                foreach (G2DGraphNode node in m_order)
                {
                    if (View.Contains(this, node, ScreenRect(node), band, true))
                        Selecteds.Add(node);
                }
            }
            else if (click && (m_drag == DragKind.Move || m_drag == DragKind.Pan && e.Button == MouseButtons.Left))
            {
                Selecteds.SetUnique(m_downNode);
            }
            m_drag = DragKind.None;
            Redraw();
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            if (Surface.Control.ContextMenuStrip?.Visible == true)
                return;
            UnderMouse = null;
            Redraw();
        }

        /// <summary>Moves the selected nodes and everything inside them.</summary>
        private void MoveSelection(double dx, double dy)
        {
            foreach (G2DGraphNode node in m_graph.Nodes.ToList())
            {
                for (G2DGraphNode n = node; n != null; n = n.ParentNode)
                {
                    if (IsSelected(n))
                    {
                        GPoint position = node.Position;
                        position.Offset(dx, dy);
                        node.Position = position;
                        break;
                    }
                }
            }
        }
    }
}
