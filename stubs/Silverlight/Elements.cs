// Stand-in for the Silverlight runtime: the element tree and its property values, with the pointer input
// that the plug-in routes to it. No layout, no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    /// <summary>
    /// Imitates Silverlight's element tree with plain objects and reflection. Property values live
    /// in per-object dictionaries that fall back to a default and send no change notification.
    /// Styles copy their setters straight onto CLR properties. Pointer and click handlers run only
    /// when a host calls a Raise method, through Dispatcher.Run.
    /// </summary>
    public enum Visibility { Visible, Collapsed }

    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public enum VerticalAlignment { Top, Center, Bottom, Stretch }

    public enum TextAlignment { Center, Left, Right, Justify }

    public struct Point
    {
        public Point(double x, double y)
            : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public static bool operator ==(Point point1, Point point2)
        {
            return point1.X == point2.X && point1.Y == point2.Y;
        }

        public static bool operator !=(Point point1, Point point2)
        {
            return !(point1 == point2);
        }

        public override bool Equals(object o)
        {
            return o is Point && this == (Point)o;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode();
        }
    }

    public struct Size
    {
        public Size(double width, double height)
            : this()
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }
        public double Height { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class DependencyProperty
    {
        /// <summary>
        /// Built directly with a default value; Silverlight creates these through
        /// DependencyProperty.Register or RegisterAttached.
        /// </summary>
        internal DependencyProperty(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        internal object DefaultValue { get; private set; }
    }

    public class DependencyObject
    {
        readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public void SetValue(DependencyProperty dp, object value)
        {
            values[dp] = value;
        }

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }
    }

    public class UIElement : DependencyObject
    {
        public UIElement()
        {
            Opacity = 1;
        }

        public Transform RenderTransform { get; set; }
        public double Opacity { get; set; }
        public Visibility Visibility { get; set; }

        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseEventHandler MouseMove;
        public event MouseButtonEventHandler MouseLeftButtonDown;

        // What the plug-in does when the pointer acts on this element: the handlers run on the dispatcher.
        public void RaiseMouseEnter(Point position)
        {
            Deployment.Current.Dispatcher.Run(() => MouseEnter?.Invoke(this, new MouseEventArgs(position)));
        }

        public void RaiseMouseLeave(Point position)
        {
            Deployment.Current.Dispatcher.Run(() => MouseLeave?.Invoke(this, new MouseEventArgs(position)));
        }

        public void RaiseMouseMove(Point position)
        {
            Deployment.Current.Dispatcher.Run(() => MouseMove?.Invoke(this, new MouseEventArgs(position)));
        }

        public void RaiseMouseLeftButtonDown(Point position)
        {
            Deployment.Current.Dispatcher.Run(() => MouseLeftButtonDown?.Invoke(this, new MouseButtonEventArgs(position)));
        }
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty VerticalAlignmentProperty = new DependencyProperty(VerticalAlignment.Stretch);

        Style style;

        public FrameworkElement()
        {
            Width = double.NaN;
            Height = double.NaN;
        }

        /// <summary>
        /// The names that XAML loading registered on this element.
        /// </summary>
        internal Dictionary<string, object> NameScope { get; set; }

        public string Name { get; set; }
        public object Tag { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public Cursor Cursor { get; set; }

        /// <summary>
        /// Always 0: the stand-in lays nothing out.
        /// </summary>
        public double ActualWidth
        {
            get { return 0; }
        }

        public Style Style
        {
            get { return style; }
            set
            {
                style = value;
                if (value != null)
                {
                    // Setters are written over the element's properties at once, so a value set
                    // earlier is lost; in Silverlight a local value takes precedence over the
                    // style's.
                    foreach (Setter setter in value.Setters)
                    {
                        PropertyInfo property = GetType().GetProperty(setter.Property);
                        property.SetValue(this, XamlLoader.Convert(setter.Value, property.PropertyType));
                    }
                }
            }
        }

        internal virtual IEnumerable<UIElement> LogicalChildren
        {
            get { return Enumerable.Empty<UIElement>(); }
        }

        /// <summary>
        /// An element named in this element's XAML, or an element below it whose Name is set.
        /// </summary>
        public object FindName(string name)
        {
            object found;
            if (NameScope != null && NameScope.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (FrameworkElement child in LogicalChildren.OfType<FrameworkElement>())
            {
                found = child.Name == name ? child : child.FindName(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Setter
    {
        /// <summary>
        /// Holds a property name here; in Silverlight Setter.Property is a DependencyProperty.
        /// </summary>
        public string Property { get; set; }
        public object Value { get; set; }
    }

    public class Style
    {
        public Style()
        {
            Setters = new List<Setter>();
        }

        public Type TargetType { get; set; }
        public List<Setter> Setters { get; private set; }
    }

    public class ResourceDictionary : IEnumerable<KeyValuePair<object, object>>
    {
        readonly Dictionary<object, object> items = new Dictionary<object, object>();

        /// <summary>
        /// Null for a key that is not there, as in Silverlight.
        /// </summary>
        public object this[object key]
        {
            get
            {
                object value;
                items.TryGetValue(key, out value);
                return value;
            }
        }

        public void Add(object key, object value)
        {
            items.Add(key, value);
        }

        public IEnumerator<KeyValuePair<object, object>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    /// <summary>
    /// Accepts an element that already has a parent; Silverlight throws in that case.
    /// </summary>
    public class UIElementCollection : List<UIElement>
    {
    }

    public class RowDefinition
    {
    }

    public class ColumnDefinition
    {
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection();
        }

        public UIElementCollection Children { get; private set; }
        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return Children; }
        }
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty(0d);
        public static readonly DependencyProperty TopProperty = new DependencyProperty(0d);

        public static void SetLeft(UIElement element, double length)
        {
            element.SetValue(LeftProperty, length);
        }

        public static double GetLeft(UIElement element)
        {
            return (double)element.GetValue(LeftProperty);
        }

        public static void SetTop(UIElement element, double length)
        {
            element.SetValue(TopProperty, length);
        }

        public static double GetTop(UIElement element)
        {
            return (double)element.GetValue(TopProperty);
        }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = new DependencyProperty(0);
        public static readonly DependencyProperty ColumnProperty = new DependencyProperty(0);
        public static readonly DependencyProperty ColumnSpanProperty = new DependencyProperty(1);

        public Grid()
        {
            RowDefinitions = new List<RowDefinition>();
            ColumnDefinitions = new List<ColumnDefinition>();
        }

        public List<RowDefinition> RowDefinitions { get; private set; }
        public List<ColumnDefinition> ColumnDefinitions { get; private set; }
    }

    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return Content is UIElement ? new[] { (UIElement)Content } : Enumerable.Empty<UIElement>(); }
        }
    }

    public class UserControl : ContentControl
    {
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>
        /// What the plug-in does when the button is clicked: Click runs on the dispatcher.
        /// </summary>
        public void RaiseClick()
        {
            Deployment.Current.Dispatcher.Run(() => Click?.Invoke(this, new RoutedEventArgs()));
        }
    }

    public class Calendar : Control
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        public double FontSize { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public Brush Foreground { get; set; }
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public PenLineJoin StrokeLineJoin { get; set; }
    }

    public class Line : Shape
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }

    public class Rectangle : Shape
    {
    }

    public class Path : Shape
    {
        public Geometry Data { get; set; }
    }
}

namespace System.Windows.Input
{
    public class Cursor
    {
    }

    public static class Cursors
    {
        public static readonly Cursor Hand = new Cursor();
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseEventArgs : RoutedEventArgs
    {
        readonly Point position;

        public MouseEventArgs(Point position)
        {
            this.position = position;
        }

        /// <summary>
        /// The position the host gave; with no layout it stands for every element.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            return position;
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public MouseButtonEventArgs(Point position)
            : base(position)
        {
        }
    }
}
