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
    /// shape's image in its area. A click in an area proposes the actions attached to it.
    /// </summary>
    public class ImageControl
    {
        private readonly GSurface m_surface;
        private BindingSource m_factMedias;
        private G2DSceneShape[] m_shapes = new G2DSceneShape[0];
        private double m_ratio = 1;

        public ImageControl(GSurface surface)
        {
            m_surface = surface;
            m_surface.OnPaint += Surface_OnPaint;
            m_surface.Control.MouseClick += Control_MouseClick;
        }

        /// <summary>True in the editor: areas are outlined and a click selects one; false proposes authorized actions only.</summary>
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
                var rect = new GRectangle(scene.X + shape.Area.X * scene.Width, scene.Y + shape.Area.Y * scene.Height, shape.Area.Width * scene.Width, shape.Area.Height * scene.Height);
                if (shape.Image != null && transparency < 100)
                    surface.DrawImage(shape.Image, rect, transparency);
                if (IsEditable)
                    surface.DrawRectangle(factMedia != null && factMedia == m_factMedias?.Current ? Color.Red : Color.DarkGray, rect, 1);
            }
        }

        /// <summary>
        /// Finds the topmost area under the click: in the editor it is selected and its actions
        /// proposed; otherwise the topmost area with authorized actions proposes them.
        /// </summary>
        private void Control_MouseClick(object sender, MouseEventArgs e)
        {
            GRectangle scene = Scene;
            if (scene.Width <= 0)
                return;
            GPoint point = GPoint.FromValues((e.X - scene.X) / scene.Width, (e.Y - scene.Y) / scene.Height);
            foreach (G2DSceneShape shape in Enumerable.Reverse(m_shapes))
            {
                var factMedia = shape.Tag as Fact_Media;
                if (factMedia == null || !shape.Area.Contains(point))
                    continue;
                Fact fact = (shape as FactMediaShape)?.Fact ?? factMedia.Fact;
                Action[] actions = fact.InheritedDestinationActions.Where(a => a.FactMedia == factMedia && (IsEditable || a.IsAuthorized)).ToArray();
                if (IsEditable)
                {
                    int index = m_factMedias?.IndexOf(factMedia) ?? -1;
                    if (index >= 0)
                        m_factMedias.Position = index;
                }
                else if (actions.Length == 0)
                {
                    continue;
                }
                OnProposedActions?.Invoke(actions);
                return;
            }
        }
    }
}
