// Stand-in for the maker's Gnerx drawing types, written from how the two programs call them.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation.Display.Abstract;

namespace Gnerx.Tools.Presentation.Display
{
    using Control = System.Windows.Forms.Control;

    /// <summary>Member names are those of System.Drawing.Imaging.ImageFormat; the first is the default.</summary>
    public enum GImageFormat
    {
        Png,
        Jpeg,
        Bmp,
        Gif,
        Tiff
    }

    /// <summary>Makes the drawing surfaces of the programs' panels.</summary>
    public class GDisplayer
    {
        public GSurface CreateSurface(Control control)
        {
            return new GSurface(control);
        }
    }
}

namespace Gnerx.Tools.Presentation.Display.Abstract
{
    using Control = System.Windows.Forms.Control;

    public delegate void HandlerSurfacePaint(GSurface surface);

    /// <summary>An image as the programs pass it around.</summary>
    public class GImage
    {
        private readonly Image m_image;

        public GImage(Image image)
        {
            m_image = image;
        }

        /// <summary>Reads an image from the bytes of a file; null when they are no image.</summary>
        public static GImage FromBytes(byte[] bytes)
        {
            try
            {
                using (var stream = new MemoryStream(bytes))
                using (var image = Image.FromStream(stream))
                {
                    return new GImage(new Bitmap(image));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public int Width => m_image.Width;
        public int Height => m_image.Height;

        public Image ToImage()
        {
            return m_image;
        }

        public bool SaveToFile(string fileName, Gnerx.Tools.Presentation.Display.GImageFormat format)
        {
            var property = typeof(ImageFormat).GetProperty(format.ToString());
            m_image.Save(fileName, (ImageFormat)property.GetValue(null, null));
            return true;
        }
    }

    /// <summary>
    /// Draws on a WinForms control in its device pixels, double-buffered: OnPaint is raised with the
    /// buffer's Graphics ready.
    /// </summary>
    public class GSurface
    {
        public GSurface(Control control)
        {
            Control = control;
            typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(control, true, null);
            control.Paint += Control_Paint;
            control.Resize += (sender, e) => control.Invalidate();
        }

        public Control Control { get; }
        public Graphics Graphics { get; private set; }
        public int Width => Control.ClientSize.Width;
        public int Height => Control.ClientSize.Height;
        public event HandlerSurfacePaint OnPaint;

        public void Invalidate()
        {
            Control.Invalidate();
        }

        private void Control_Paint(object sender, PaintEventArgs e)
        {
            Graphics = e.Graphics;
            Graphics.Clear(Control.BackColor);
            OnPaint?.Invoke(this);
            Graphics = null;
        }

        public GPoint GetMouseCoord()
        {
            Point point = Control.PointToClient(Cursor.Position);
            return GPoint.FromValues(point.X, point.Y);
        }

        /// <summary>Draws the image stretched over rect; transparency from 0 (solid) to 100 (invisible).</summary>
        public void DrawImage(GImage image, GRectangle rect, int transparency)
        {
            var attributes = new ImageAttributes();
            var matrix = new ColorMatrix { Matrix33 = 1f - transparency / 100f };
            attributes.SetColorMatrix(matrix);
            Image source = image.ToImage();
            Graphics.DrawImage(source, new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
        }

        public void DrawRectangle(Color color, GRectangle rect, int width)
        {
            using (var pen = new Pen(color, width))
            {
                Graphics.DrawRectangle(pen, (float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
            }
        }

        /// <summary>Fills and outlines a shape inscribed in rect; an Empty or Transparent colour is not drawn.</summary>
        public void DrawShape(GShapeStyle shape, GRectangle rect, GColor fillColor, GColor borderColor, int borderSize, GLineStyle borderStyle, GHatchStyle hatchStyle)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            float x = (float)rect.X, y = (float)rect.Y, w = (float)rect.Width, h = (float)rect.Height;
            using (var path = new GraphicsPath())
            {
                if (shape == GShapeStyle.Ellipse)
                    path.AddEllipse(x, y, w, h);
                else if (shape == GShapeStyle.Diamond)
                    path.AddPolygon(new[] { new PointF(x + w / 2, y), new PointF(x + w, y + h / 2), new PointF(x + w / 2, y + h), new PointF(x, y + h / 2) });
                else if (shape == GShapeStyle.Hexagon)
                    path.AddPolygon(new[] { new PointF(x, y + h / 2), new PointF(x + w / 4, y), new PointF(x + w * 3 / 4, y), new PointF(x + w, y + h / 2), new PointF(x + w * 3 / 4, y + h), new PointF(x + w / 4, y + h) });
                else
                    path.AddRectangle(new RectangleF(x, y, w, h));
                if (IsVisible(fillColor))
                {
                    using (Brush brush = fillColor.ToBrush())
                        Graphics.FillPath(brush, path);
                }
                if (IsVisible(borderColor) && borderSize > 0)
                {
                    using (Pen pen = CreatePen(borderColor, borderSize, borderStyle))
                        Graphics.DrawPath(pen, path);
                }
            }
        }

        /// <summary>A line, with an arrowhead at p2 when asked; drawMiddleDash is not drawn.</summary>
        public void DrawLine(GColor color, GPoint p1, GPoint p2, GLineStyle style, int width, bool drawMiddleDash, bool enableArrowLastPoint)
        {
            if (!IsVisible(color))
                return;
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y, length = Math.Sqrt(dx * dx + dy * dy);
            PointF end = new PointF((float)p2.X, (float)p2.Y);
            if (enableArrowLastPoint && length > 0)
            {
                double size = 6 + 2 * width, ux = dx / length, uy = dy / length;
                end = new PointF((float)(p2.X - ux * size), (float)(p2.Y - uy * size));
                PointF[] head =
                {
                    new PointF((float)p2.X, (float)p2.Y),
                    new PointF((float)(end.X - uy * size / 2), (float)(end.Y + ux * size / 2)),
                    new PointF((float)(end.X + uy * size / 2), (float)(end.Y - ux * size / 2))
                };
                using (Brush brush = color.ToBrush())
                    Graphics.FillPolygon(brush, head);
            }
            using (Pen pen = CreatePen(color, width, style))
                Graphics.DrawLine(pen, (float)p1.X, (float)p1.Y, end.X, end.Y);
        }

        /// <summary>Text centred in rect; withOutline rings it in a contrasting colour.</summary>
        public void DrawText(string text, GColor color, GFont font, GRectangle rect, bool withOutline = false)
        {
            var bounds = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (Brush brush = color.ToBrush())
            {
                if (!withOutline)
                {
                    Graphics.DrawString(text, font.ToFont(), brush, bounds, format);
                    return;
                }
                Font f = font.ToFont();
                bool light = color.R * 299 + color.G * 587 + color.B * 114 > 128000;
                using (var path = new GraphicsPath())
                using (var pen = new Pen(light ? Color.Black : Color.White, 2) { LineJoin = LineJoin.Round })
                {
                    path.AddString(text, f.FontFamily, (int)f.Style, Graphics.DpiY * f.SizeInPoints / 72, bounds, format);
                    Graphics.DrawPath(pen, path);
                    Graphics.FillPath(brush, path);
                }
            }
        }

        /// <summary>Text whose top-left corner is at (x, y); line breaks start new lines.</summary>
        public void DrawText(string text, GColor color, GFont font, int x, int y)
        {
            using (Brush brush = color.ToBrush())
                Graphics.DrawString(text, font.ToFont(), brush, x, y);
        }

        /// <summary>
        /// A text in a filled, bordered box at rect's location; with fitToText the box is sized to the
        /// text wrapped at maxWidth and kept inside the surface. b1 to b3 are not used here.
        /// </summary>
        public void DrawLabel(string text, GFont font, GRectangle rect, GColor backColor, GColor borderColor, GColor textColor, bool b1, bool b2, bool b3, bool fitToText, bool round, int borderSize, double maxWidth)
        {
            const int padding = 3;
            if (fitToText)
            {
                SizeF size = Graphics.MeasureString(text, font.ToFont(), (int)maxWidth);
                rect.Width = Math.Ceiling(size.Width) + 2 * padding;
                rect.Height = Math.Ceiling(size.Height) + 2 * padding;
                rect.X = Math.Max(0, Math.Min(rect.X, Width - rect.Width));
                rect.Y = Math.Max(0, Math.Min(rect.Y, Height - rect.Height));
            }
            DrawShape(round ? GShapeStyle.Ellipse : GShapeStyle.Rectangle, rect, backColor, borderColor, borderSize, GLineStyle.Solid, GHatchStyle.Solid);
            using (Brush brush = textColor.ToBrush())
                Graphics.DrawString(text, font.ToFont(), brush, new RectangleF((float)rect.X + padding, (float)rect.Y + padding, (float)rect.Width - padding, (float)rect.Height - padding));
        }

        public GSizeInt MeasureString(string text, GFont font)
        {
            SizeF size = Graphics.MeasureString(text, font.ToFont());
            return new GSizeInt { Width = (int)Math.Ceiling(size.Width), Height = (int)Math.Ceiling(size.Height) };
        }

        private static bool IsVisible(GColor color)
        {
            return !color.IsEmpty && color.A > 0;
        }

        private static Pen CreatePen(GColor color, int width, GLineStyle style)
        {
            var pen = new Pen(color.ToColor(), width);
            if (style == GLineStyle.Dot)
                pen.DashStyle = DashStyle.Dot;
            else if (style == GLineStyle.Dash)
                pen.DashStyle = DashStyle.Dash;
            return pen;
        }
    }
}

namespace Gnerx.Tools.Presentation
{
    /// <summary>One layer of a scene: an image placed on an area given as fractions of the scene.</summary>
    public class G2DSceneShape
    {
        public Gnerx.Tools.Presentation.Display.Abstract.GImage Image { get; set; }
        public GRectangle Area { get; set; }
        public int Transparency { get; set; }
        public int Number { get; set; }
        public object Tag { get; set; }
    }
}
