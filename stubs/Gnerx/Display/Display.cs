// Stand-in for the maker's Gnerx drawing types, written from how the two programs call them.
using System;
using System.Drawing;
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
