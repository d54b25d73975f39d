// The start: does the Silverlight plug-in's part for GraphicChart and no more. It takes the plug-in's
// initParams string (xmlSource=/path/to/data/charts.xml), creates App, raises Startup, runs the
// dispatcher until nothing is pending, then prints what the page shows.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using GraphicChart;

/// <summary>
/// Builds the chart page from the command-line init parameters and prints its element tree as text.
/// After Startup has run, each child of the LayoutRoot grid is taken as a chart canvas. Print walks
/// each canvas recursively, and Angle turns wedge geometry into degrees.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        // Each pair splits at its first '=' only, so "a=b=c" keeps "b=c" as the value.
        var initParams = args[0].Split(',').Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
        var app = new App();
        app.RaiseStartup(initParams);
        var grid = (Grid)((Page)app.RootVisual).FindName("LayoutRoot");
        foreach (Canvas chart in grid.Children)
        {
            Console.WriteLine("chart in row {0}, column {1}, span {2}, size {3}x{4}", chart.GetValue(Grid.RowProperty),
                chart.GetValue(Grid.ColumnProperty), chart.GetValue(Grid.ColumnSpanProperty), chart.Width, chart.Height);
            Print(chart, app);
        }
    }

    static void Print(Panel panel, Application app)
    {
        foreach (UIElement element in panel.Children)
        {
            // An element never placed reads 0,0 from the property default.
            string at = string.Format("at {0:0.#},{1:0.#}", Canvas.GetLeft(element), Canvas.GetTop(element));
            if (element is TextBlock)
            {
                Console.WriteLine("  text \"{0}\" {1}", ((TextBlock)element).Text.Replace("\r\n", " "), at);
            }
            else if (element is Rectangle)
            {
                var bar = (Rectangle)element;
                // "faint" marks a solid fill whose alpha is below 255.
                Console.WriteLine("  bar \"{0}\" {1} size {2:0.#}x{3:0.#}{4}", (bar.Tag ?? "").ToString().Replace("\r\n", " "), at,
                    bar.Width, bar.Height, bar.Fill is SolidColorBrush && ((SolidColorBrush)bar.Fill).Color.A < 255 ? " faint" : "");
            }
            else if (element is Line)
            {
                var line = (Line)element;
                Console.WriteLine("  line {0:0.#},{1:0.#} to {2:0.#},{3:0.#}", line.X1, line.Y1, line.X2, line.Y2);
            }
            else if (element is Path)
            {
                PathFigure wedge = ((PathGeometry)((Path)element).Data).Figures[0];
                // Both angles are measured from the figure's start point: one to the end of its
                // first segment, the other to the end of its last arc.
                Console.WriteLine("  wedge from {0:0.#}° to {1:0.#}°", Angle(wedge, wedge.Segments[0]), Angle(wedge, wedge.Segments.OfType<ArcSegment>().Last()));
            }
            else if (element is Button)
            {
                var button = (Button)element;
                // The style is named by the resource key whose value is that same object; with no
                // match the key is null and prints empty.
                Console.WriteLine("  button \"{0}\" {1} style {2}", button.Content, at, app.Resources.FirstOrDefault(r => r.Value == button.Style).Key);
            }
            else if (element is Panel)
            {
                Print((Panel)element, app);
            }
        }
    }

    static double Angle(PathFigure wedge, PathSegment segment)
    {
        Point end = segment is LineSegment ? ((LineSegment)segment).Point : ((ArcSegment)segment).Point;
        double degrees = Math.Atan2(end.Y - wedge.StartPoint.Y, end.X - wedge.StartPoint.X) * 180 / Math.PI;
        // Screen y grows downward, so an end 10 below the start gives 90°; an end at (-1, -1) from
        // it gives -135°, which is shifted to 225°, so results lie in [0, 360).
        return degrees < 0 ? degrees + 360 : degrees;
    }
}
