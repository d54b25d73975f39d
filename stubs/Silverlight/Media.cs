// Stand-in for the Silverlight runtime: brushes, transforms and geometry hold their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace System.Windows.Media
{
    public enum SweepDirection { Counterclockwise, Clockwise }

    public enum PenLineJoin { Miter, Bevel, Round }

    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color White
        {
            get { return Color.FromArgb(255, 255, 255, 255); }
        }
    }

    /// <summary>
    /// Silverlight's Brush carries Opacity, Transform and RelativeTransform; this stub's Brush has
    /// an empty body, so none of these can be set.
    /// </summary>
    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class ImageSource
    {
    }

    public class ImageBrush : Brush
    {
        public ImageSource ImageSource { get; set; }
    }

    public class Transform
    {
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }
    }

    public class Geometry
    {
    }

    public class PathGeometry : Geometry
    {
        public PathFigureCollection Figures { get; set; }
    }

    public class PathFigureCollection : List<PathFigure>
    {
    }

    public class PathFigure
    {
        public bool IsClosed { get; set; }
        public Point StartPoint { get; set; }
        public PathSegmentCollection Segments { get; set; }
    }

    public class PathSegment
    {
    }

    public class PathSegmentCollection : List<PathSegment>
    {
    }

    public class LineSegment : PathSegment
    {
        public Point Point { get; set; }
    }

    public class ArcSegment : PathSegment
    {
        public Point Point { get; set; }
        public Size Size { get; set; }
        public SweepDirection SweepDirection { get; set; }
        public bool IsLargeArc { get; set; }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    // Only imported by the application: a placeholder so that the namespace exists.
    internal class Placeholder
    {
    }
}
