// Stand-in for the maker's Gnerx font and shape types, written from how the two programs call them.
using System.Drawing;

namespace Gnerx.Tools.Presentation.Display
{
    /// <summary>A font to draw texts on a surface.</summary>
    public class GFont
    {
        private readonly Font m_font;

        public GFont(Font font)
        {
            m_font = font;
        }

        public Font ToFont()
        {
            return m_font;
        }
    }

    public enum GShapeStyle
    {
        Rectangle,
        Ellipse,
        Diamond,
        Hexagon
    }

    public enum GHatchStyle
    {
        Solid
    }
}
