// Stand-in for the maker's Gnerx colour type, written from how the two programs call it.
using System.Drawing;

namespace Gnerx.Tools.Presentation.Display
{
    /// <summary>A colour with value semantics; default(GColor) is Empty, which is not drawn.</summary>
    public struct GColor
    {
        public byte A;
        public byte R;
        public byte G;
        public byte B;
        private bool m_isSet;

        public bool IsEmpty => !m_isSet;

        public static GColor FromArgb(int a, int r, int g, int b)
        {
            return new GColor { A = (byte)a, R = (byte)r, G = (byte)g, B = (byte)b, m_isSet = true };
        }

        public static GColor FromRgb(int r, int g, int b)
        {
            return FromArgb(255, r, g, b);
        }

        private static GColor From(Color color)
        {
            return FromArgb(color.A, color.R, color.G, color.B);
        }

        public static GColor Empty => new GColor();
        public static GColor Transparent => From(Color.Transparent);
        public static GColor Black => From(Color.Black);
        public static GColor White => From(Color.White);
        public static GColor CornflowerBlue => From(Color.CornflowerBlue);
        public static GColor DarkGoldenrod => From(Color.DarkGoldenrod);
        public static GColor DarkGray => From(Color.DarkGray);
        public static GColor DarkGreen => From(Color.DarkGreen);
        public static GColor DimGray => From(Color.DimGray);
        public static GColor Gray => From(Color.Gray);
        public static GColor LightSalmon => From(Color.LightSalmon);
        public static GColor LightSkyBlue => From(Color.LightSkyBlue);
        public static GColor Orange => From(Color.Orange);
        public static GColor Red => From(Color.Red);
        public static GColor Salmon => From(Color.Salmon);
        public static GColor Silver => From(Color.Silver);
        public static GColor Violet => From(Color.Violet);

        public Color ToColor()
        {
            return Color.FromArgb(A, R, G, B);
        }

        public Brush ToBrush()
        {
            return new SolidBrush(ToColor());
        }

        public Pen ToPen()
        {
            return new Pen(ToColor());
        }
    }
}
