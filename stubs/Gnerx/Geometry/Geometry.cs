// Stand-in for the maker's Gnerx geometry types, written from how the two programs call them.
using System;

namespace Gnerx.Tools.Geometry
{
    /// <summary>
    /// A point of the graph or of a surface; two public fields so a local can be filled field by field.
    /// </summary>
    public struct GPoint
    {
        public double X;
        public double Y;

        public static GPoint FromValues(double x, double y)
        {
            GPoint point;
            point.X = x;
            point.Y = y;
            return point;
        }

        public static GPoint Middle(GPoint a, GPoint b)
        {
            return FromValues((a.X + b.X) / 2, (a.Y + b.Y) / 2);
        }

        public void Offset(double dx, double dy)
        {
            X += dx;
            Y += dy;
        }

        public static GPoint operator +(GPoint point, GSize size)
        {
            return FromValues(point.X + size.Width, point.Y + size.Height);
        }

        public static GSize operator -(GPoint a, GPoint b)
        {
            return GSize.FromPoints(a, b);
        }
    }

    public struct GSize
    {
        public double Width;
        public double Height;

        public static GSize Empty => new GSize();

        /// <summary>The offset from b to a.</summary>
        public static GSize FromPoints(GPoint a, GPoint b)
        {
            return new GSize { Width = a.X - b.X, Height = a.Y - b.Y };
        }
    }

    public struct GSizeInt
    {
        public int Width;
        public int Height;
    }

    public enum GLineStyle
    {
        Solid,
        Dot,
        Dash
    }

    /// <summary>
    /// A rectangle with value semantics; the areas of a scene hold fractions of the scene in it.
    /// </summary>
    public struct GRectangle
    {
        public double X;
        public double Y;
        public double Width;
        public double Height;

        public GRectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double Right => X + Width;
        public double Bottom => Y + Height;
        public GPoint Middle => GPoint.FromValues(X + Width / 2, Y + Height / 2);
        public GPoint MiddleTop => GPoint.FromValues(X + Width / 2, Y);
        public GPoint MiddleBottom => GPoint.FromValues(X + Width / 2, Bottom);
        public GPoint MiddleLeft => GPoint.FromValues(X, Y + Height / 2);
        public GPoint MiddleRight => GPoint.FromValues(Right, Y + Height / 2);

        public static GRectangle FromLocationSize(GPoint location, GSize size)
        {
            return new GRectangle(location.X, location.Y, size.Width, size.Height);
        }

        /// <summary>Moves each side outwards by d; a negative value shrinks.</summary>
        public void Inflate(double d)
        {
            X -= d;
            Y -= d;
            Width += 2 * d;
            Height += 2 * d;
        }

        public GRectangle GetInflate(double d)
        {
            GRectangle rect = this;
            rect.Inflate(d);
            return rect;
        }

        /// <summary>Scaled about its centre.</summary>
        public GRectangle GetScale(double factor)
        {
            GPoint middle = Middle;
            return new GRectangle(middle.X - Width * factor / 2, middle.Y - Height * factor / 2, Width * factor, Height * factor);
        }

        public void Offset(double dx, double dy)
        {
            X += dx;
            Y += dy;
        }

        public bool Contains(GPoint point)
        {
            return point.X >= X && point.X <= Right && point.Y >= Y && point.Y <= Bottom;
        }

        public bool Contains(GRectangle rect)
        {
            return rect.X >= X && rect.Right <= Right && rect.Y >= Y && rect.Bottom <= Bottom;
        }
    }
}
