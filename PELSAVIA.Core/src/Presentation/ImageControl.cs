using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation;
using Gnerx.Tools.Presentation.Display.Abstract;
using PELSAVIA.Core.Data;
using Action = PELSAVIA.Core.Data.Action;

namespace PELSAVIA.Core.Presentation
{
    /// <summary>
    /// Draws a fact's scene on a surface: the largest rectangle of Ratio that fits, with each
    /// shape's image in its area. A click in an area proposes the actions attached to it; in the
    /// editor it also selects the area, and a drag moves it (or resizes it from its bottom-right corner).
    /// </summary>
    public class ImageControl
    {
        private const int CornerSize = 8;
        private const int DragThreshold = 3;
        private const double MinSize = 0.01;

        private readonly GSurface m_surface;
        private BindingSource m_factMedias;
        private G2DSceneShape[] m_shapes = new G2DSceneShape[0];
        private double m_ratio = 1;
        private Fact_Media m_dragged;
        private GRectangle m_dragArea;
        private Point m_dragStart;
        private bool m_resizing;
        private bool m_moved;

        public ImageControl(GSurface surface)
        {
            m_surface = surface;
            m_surface.OnPaint += Surface_OnPaint;
            m_surface.Control.MouseClick += Control_MouseClick;
            m_surface.Control.MouseDown += Control_MouseDown;
            m_surface.Control.MouseMove += Control_MouseMove;
            m_surface.Control.MouseUp += (sender, e) => m_dragged = null;
        }

        /// <summary>True in the editor: areas are outlined, selected, moved and resized; false proposes authorized actions only.</summary>
        public bool IsEditable { get; set; } = true;

        /// <summary>Width divided by height of the scene.</summary>
        public double Ratio
        {
            get { return m_ratio; }
            set
            {
                m_ratio = value > 0 ? value : 1;
                m_surface.Invalidate();
            }
        }

        /// <summary>The areas of the current fact (a Fact_Media[]); Current is the selected one.</summary>
        public BindingSource FactMedias
        {
            get { return m_factMedias; }
            set
            {
                if (m_factMedias != null)
                {
                    m_factMedias.ListChanged -= FactMedias_ListChanged;
                    m_factMedias.CurrentChanged -= FactMedias_CurrentChanged;
                }
                m_factMedias = value;
                if (m_factMedias != null)
                {
                    m_factMedias.ListChanged += FactMedias_ListChanged;
                    m_factMedias.CurrentChanged += FactMedias_CurrentChanged;
                }
                Refresh();
            }
        }

        public event HandlerGet2DSceneShapes OnGet2DSceneShapes;
        public event HandlerActions OnProposedActions;

        /// <summary>Asks the shapes again and redraws.</summary>
        public void Refresh()
        {
            m_shapes = OnGet2DSceneShapes?.Invoke() ?? new G2DSceneShape[0];
            m_surface.Invalidate();
        }

        /// <summary>Sets the left of the current area, a fraction 0..1 of the scene.</summary>
        public void SetX(double value)
        {
            Change(value, null, null, null);
        }

        public void SetY(double value)
        {
            Change(null, value, null, null);
        }

        public void SetWidth(double value)
        {
            Change(null, null, value, null);
        }

        public void SetHeight(double value)
        {
            Change(null, null, null, value);
        }

        /// <summary>Sets the current area's width so its media image keeps its aspect on the scene.</summary>
        public void SetProportionalWidth()
        {
            GImage image = ImageOf(EditableCurrent);
            if (image != null)
                Change(null, null, EditableCurrent.AreaRect.Height * image.Width / image.Height / m_ratio, null);
        }

        public void SetProportionalHeight()
        {
            GImage image = ImageOf(EditableCurrent);
            if (image != null)
                Change(null, null, null, EditableCurrent.AreaRect.Width * m_ratio * image.Height / image.Width);
        }

        /// <summary>The selected area when it is the scene fact's own (an inherited one is not edited here), or null.</summary>
        private Fact_Media EditableCurrent
        {
            get
            {
                var factMedia = m_factMedias?.Current as Fact_Media;
                return factMedia != null && m_shapes.Any(s => s.Tag == factMedia && IsInherited(s)) ? null : factMedia;
            }
        }

        private static bool IsInherited(G2DSceneShape shape)
        {
            Fact fact = (shape as FactMediaShape)?.Fact;
            return fact != null && fact != (shape.Tag as Fact_Media)?.Fact;
        }

        private GImage ImageOf(Fact_Media factMedia)
        {
            return factMedia == null ? null : m_shapes.FirstOrDefault(s => s.Tag == factMedia && s.Image != null && s.Image.Height > 0 && s.Image.Width > 0)?.Image;
        }

        private void Change(double? x, double? y, double? width, double? height)
        {
            Fact_Media factMedia = EditableCurrent;
            if (factMedia == null)
                return;
            GRectangle area = factMedia.AreaRect;
            area.X = Clamp(x ?? area.X, 0, 1);
            area.Y = Clamp(y ?? area.Y, 0, 1);
            area.Width = Clamp(width ?? area.Width, 0, 1);
            area.Height = Clamp(height ?? area.Height, 0, 1);
            SetArea(factMedia, area);
        }

        /// <summary>Changes an area and tells the binding, whose list then shows the new values.</summary>
        private void SetArea(Fact_Media factMedia, GRectangle area)
        {
            factMedia.AreaRect = area;
            if (m_factMedias != null && m_factMedias.Current == factMedia)
                m_factMedias.ResetCurrentItem();
            m_surface.Invalidate();
        }

        private static double Clamp(double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>A shape's area, read from its Fact_Media so that edits show at once.</summary>
        private static GRectangle AreaOf(G2DSceneShape shape)
        {
            return (shape.Tag as Fact_Media)?.AreaRect ?? shape.Area;
        }

        private static GRectangle ToSurface(GRectangle area, GRectangle scene)
        {
            return new GRectangle(scene.X + area.X * scene.Width, scene.Y + area.Y * scene.Height, area.Width * scene.Width, area.Height * scene.Height);
        }

        /// <summary>The topmost area under a point of the surface, or null.</summary>
        private G2DSceneShape ShapeAt(int x, int y, GRectangle scene)
        {
            GPoint point = GPoint.FromValues(x, y);
            return Enumerable.Reverse(m_shapes).FirstOrDefault(s => s.Tag is Fact_Media && ToSurface(AreaOf(s), scene).Contains(point));
        }

        private static bool IsOnCorner(G2DSceneShape shape, int x, int y, GRectangle scene)
        {
            GRectangle rect = ToSurface(AreaOf(shape), scene);
            return x >= rect.Right - CornerSize && y >= rect.Bottom - CornerSize;
        }

        /// <summary>In the editor, selects the area under the mouse and, when it is its fact's own, starts moving or resizing it.</summary>
        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            m_moved = false;
            m_dragged = null;
            GRectangle scene = Scene;
            G2DSceneShape shape = IsEditable && e.Button == MouseButtons.Left && scene.Width > 0 ? ShapeAt(e.X, e.Y, scene) : null;
            if (shape == null)
                return;
            var factMedia = (Fact_Media)shape.Tag;
            int index = m_factMedias?.IndexOf(factMedia) ?? -1;
            if (index >= 0)
                m_factMedias.Position = index;
            if (IsInherited(shape))
                return;
            m_dragged = factMedia;
            m_dragArea = factMedia.AreaRect;
            m_dragStart = e.Location;
            m_resizing = IsOnCorner(shape, e.X, e.Y, scene);
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            GRectangle scene = Scene;
            if (!IsEditable || scene.Width <= 0)
                return;
            if (m_dragged == null)
            {
                G2DSceneShape shape = ShapeAt(e.X, e.Y, scene);
                m_surface.Control.Cursor = shape != null && !IsInherited(shape) && IsOnCorner(shape, e.X, e.Y, scene) ? Cursors.SizeNWSE : Cursors.Default;
                return;
            }
            if (!m_moved && Math.Abs(e.X - m_dragStart.X) < DragThreshold && Math.Abs(e.Y - m_dragStart.Y) < DragThreshold)
                return;
            m_moved = true;
            double dx = (e.X - m_dragStart.X) / scene.Width, dy = (e.Y - m_dragStart.Y) / scene.Height;
            GRectangle area = m_dragArea;
            if (m_resizing)
            {
                area.Width = Clamp(area.Width + dx, MinSize, 1 - area.X);
                area.Height = Clamp(area.Height + dy, MinSize, 1 - area.Y);
            }
            else
            {
                area.X = Clamp(area.X + dx, 0, 1 - area.Width);
                area.Y = Clamp(area.Y + dy, 0, 1 - area.Height);
            }
            SetArea(m_dragged, area);
        }

        private void FactMedias_ListChanged(object sender, ListChangedEventArgs e)
        {
            Refresh();
        }

        private void FactMedias_CurrentChanged(object sender, System.EventArgs e)
        {
            m_surface.Invalidate();
        }

        private GRectangle Scene
        {
            get
            {
                double width = m_surface.Width, height = m_surface.Height;
                if (width <= 0 || height <= 0)
                    return new GRectangle();
                if (width / height > m_ratio)
                    width = height * m_ratio;
                else
                    height = width / m_ratio;
                return new GRectangle((m_surface.Width - width) / 2, (m_surface.Height - height) / 2, width, height);
            }
        }

        private void Surface_OnPaint(GSurface surface)
        {
            GRectangle scene = Scene;
            if (scene.Width <= 0)
                return;
            if (IsEditable)
                surface.DrawRectangle(Color.Gray, scene, 1);
            foreach (G2DSceneShape shape in m_shapes)
            {
                var factMedia = shape.Tag as Fact_Media;
                int transparency = IsEditable && factMedia != null ? factMedia.EditTransparency : shape.Transparency;
                GRectangle rect = ToSurface(AreaOf(shape), scene);
                if (shape.Image != null && transparency < 100)
                    surface.DrawImage(shape.Image, rect, transparency);
                if (IsEditable)
                    surface.DrawRectangle(factMedia != null && factMedia == m_factMedias?.Current ? Color.Red : Color.DarkGray, rect, 1);
            }
        }

        /// <summary>
        /// In the editor, a click (not a drag) on an area proposes all the scene fact's actions
        /// attached to it, even none; otherwise the topmost area with authorized actions proposes them.
        /// </summary>
        private void Control_MouseClick(object sender, MouseEventArgs e)
        {
            GRectangle scene = Scene;
            if (scene.Width <= 0 || m_moved)
                return;
            GPoint point = GPoint.FromValues(e.X, e.Y);
            foreach (G2DSceneShape shape in Enumerable.Reverse(m_shapes))
            {
                var factMedia = shape.Tag as Fact_Media;
                if (factMedia == null || !ToSurface(AreaOf(shape), scene).Contains(point))
                    continue;
                Fact fact = (shape as FactMediaShape)?.Fact ?? factMedia.Fact;
                Action[] actions = fact.InheritedDestinationActions.Where(a => a.FactMedia == factMedia && (IsEditable || a.IsAuthorized)).ToArray();
                if (!IsEditable && actions.Length == 0)
                    continue;
                OnProposedActions?.Invoke(actions);
                return;
            }
        }
    }
}
