/*
 * Builds report files, starts the app on one of them and reads the drawn page back for the tests.
 * Report writes rows and Chart definitions as XML into a new temp folder. Start raises startup on
 * an 800 by 600 host, passing that path as the xmlSource parameter. The extension methods find
 * charts as canvases in LayoutRoot, bars as rectangles in each chart's child canvases, labels in
 * bar tags and buttons by style. Output captures what the page writes to the console while an
 * action runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using GraphicChart;
using Xunit;

// Application.Current and the dispatcher are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GraphicChart.Tests
{
    /// <summary>
    /// Does the plug-in's part for a test: starts App on a report and reads what the page shows.
    /// </summary>
    static class Plugin
    {
        public static string DataFile
        {
            get
            {
                // Walks up from the test output folder until data/charts.xml is found; past the
                // root, GetDirectoryName returns null and Path.Combine throws.
                string dir = AppContext.BaseDirectory;
                while (!File.Exists(System.IO.Path.Combine(dir, "data", "charts.xml")))
                {
                    dir = System.IO.Path.GetDirectoryName(dir);
                }
                return System.IO.Path.Combine(dir, "data", "charts.xml");
            }
        }

        /// <summary>
        /// Writes a report in a folder of its own and gives its path.
        /// </summary>
        public static string Report(string rows, params string[] charts)
        {
            // A fresh GUID folder gives every report its own path, and the stored-file names are
            // built from that path.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = System.IO.Path.Combine(dir, "charts.xml");
            // Rows are split on ';' and cells on ',', so "A,1;B,2" becomes two row elements of two
            // columns each, and an empty cell gives an empty column.
            string data = string.Concat(rows.Split(';').Select(r => "<row>" + string.Concat(r.Split(',').Select(c => "<column>" + c + "</column>")) + "</row>"));
            File.WriteAllText(path, "<report>" + data + string.Concat(charts) + "</report>");
            return path;
        }

        public static string Chart(int id, string type, int x, int y, string row = "top", string column = "left", int width = 600,
            bool date = false, int alternativeFirst = 0, string height = "320")
        {
            // The date flag prints as True or False, the date source names the x column only on a
            // date chart, and height is a string so that a test can pass text that is not a
            // number.
            return string.Format("<chart><id>{0}</id><charttype>{1}</charttype><xdata>{2}</xdata><ydata>{3}</ydata>" +
                "<alternativechartfirst>{4}</alternativechartfirst><alternativechartsecond>0</alternativechartsecond>" +
                "<isxdatadatetime>{5}</isxdatadatetime><datetimesource>{6}</datetimesource><positionrow>{7}</positionrow>" +
                "<posiitoncolumn>{8}</posiitoncolumn><tittle>Graf {0}</tittle><showtittle>true</showtittle><width>{9}</width>" +
                "<height>{10}</height></chart>", id, type, x, y, alternativeFirst, date, date ? x : 0, row, column, width, height);
        }

        public static Page Start(string source)
        {
            var app = new App();
            // The host is 800 by 600 before startup; the full-screen scale tests depend on this
            // size.
            app.Host.Content.ActualWidth = 800;
            app.Host.Content.ActualHeight = 600;
            app.RaiseStartup(new Dictionary<string, string> { { "xmlSource", source } });
            return (Page)app.RootVisual;
        }

        public static List<Canvas> Charts(this Page page)
        {
            // Every child of LayoutRoot is cast to Canvas, so any other kind of child would throw.
            return ((Grid)page.FindName("LayoutRoot")).Children.Cast<Canvas>().ToList();
        }

        public static List<Rectangle> Bars(this Canvas chart)
        {
            // Only rectangles inside child canvases count, so a rectangle set straight on the
            // chart, such as the scale-break band, is left out.
            return chart.Children.OfType<Canvas>().SelectMany(c => c.Children.OfType<Rectangle>()).ToList();
        }

        public static string[] Labels(this Canvas chart)
        {
            // Each bar's Tag holds its category text.
            return chart.Bars().Select(b => (string)b.Tag).ToArray();
        }

        /// <summary>
        /// The value written above each bar.
        /// </summary>
        public static IEnumerable<string> Values(this Canvas chart)
        {
            // Single throws unless the chart has exactly one child canvas.
            return chart.Children.OfType<Canvas>().Single().Children.OfType<TextBlock>().Select(t => t.Text);
        }

        public static List<string> Texts(this Canvas chart)
        {
            return chart.Children.OfType<TextBlock>().Select(t => t.Text).ToList();
        }

        public static Button Button(this Canvas chart, string style)
        {
            // Matches the button whose style is the very same resource object; gives null when no
            // button uses it and throws when two do.
            return chart.Children.OfType<Button>().SingleOrDefault(b => b.Style == Application.Current.Resources[style]);
        }

        public static void Click(this Page page, string button)
        {
            ((Button)page.FindName(button)).RaiseClick();
        }

        /// <summary>
        /// What the page writes to the output (its message boxes) while the action runs.
        /// </summary>
        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // The console output is restored even when the action throws.
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
