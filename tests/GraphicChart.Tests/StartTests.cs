/*
 * Starts the app on the sample report, on a zipped copy of it, on a report that breaks startup and
 * on a deleted file. The first test works out from the XML itself how many bars or wedges each
 * chart should have and which grid cell it belongs in. That way it follows changes to the sample
 * data.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Controls;
using Path = System.Windows.Shapes.Path;
using System.Xml.Linq;
using Xunit;

namespace GraphicChart.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartDrawsEveryChartOfTheReportInItsCell()
        {
            XDocument report = XDocument.Load(Plugin.DataFile);
            var charts = Plugin.Start(Plugin.DataFile).Charts();

            var definitions = report.Descendants("chart").ToList();
            Assert.Equal(definitions.Count, charts.Count);
            for (int i = 0; i < charts.Count; i++)
            {
                XElement definition = definitions[i];
                // xdata counts columns from 1, and ElementAt counts from 0.
                int x = (int)definition.Element("xdata") - 1;
                // Categories are the distinct values of the x column over all rows.
                int categories = report.Descendants("row").Select(r => r.Elements("column").ElementAt(x).Value).Distinct().Count();
                // Only down gives row 1, and only right gives column 1.
                Assert.Equal((string)definition.Element("positionrow") == "down" ? 1 : 0, charts[i].GetValue(Grid.RowProperty));
                Assert.Equal((string)definition.Element("posiitoncolumn") == "right" ? 1 : 0, charts[i].GetValue(Grid.ColumnProperty));
                if ((string)definition.Element("charttype") == "PieChart2D")
                {
                    Assert.Equal(categories, charts[i].Children.OfType<Path>().Count());
                }
                else if ((bool)definition.Element("isxdatadatetime"))
                {
                    // A date chart gets one bar per distinct month and year.
                    int months = report.Descendants("row").Select(r => DateTime.Parse(r.Elements("column").ElementAt(x).Value).ToString("M/yyyy")).Distinct().Count();
                    Assert.Equal(months, charts[i].Bars().Count);
                }
                else
                {
                    Assert.Equal(categories, charts[i].Bars().Count);
                }
            }
        }

        [Fact]
        public void ZippedReportDrawsTheSameChartsAsThePlainFile()
        {
            // Report is used here only to get a fresh folder to hold the zip.
            string zip = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Plugin.Report("A,1")), "report.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                archive.CreateEntryFromFile(Plugin.DataFile, "report.xml");
            }

            var plain = Plugin.Start(Plugin.DataFile).Charts();
            var zipped = Plugin.Start(zip).Charts();

            Assert.Equal(plain.Count, zipped.Count);
            for (int i = 0; i < plain.Count; i++)
            {
                // Charts must match bar by bar on label and height, and in their number of
                // children.
                Assert.Equal(plain[i].Bars().Select(b => b.Tag + ":" + b.Height), zipped[i].Bars().Select(b => b.Tag + ":" + b.Height));
                Assert.Equal(plain[i].Children.Count, zipped[i].Children.Count);
            }
        }

        [Fact]
        public void UnhandledExceptionIsReportedToTheBrowserPage()
        {
            // A height holding text and quotes makes startup fail.
            string source = Plugin.Report("A,1", Plugin.Chart(1, "ColumnChart2D", 1, 2, height: "wide \"x\""));
            TextWriter error = Console.Error;
            var browser = new StringWriter();
            Console.SetError(browser);
            try
            {
                Plugin.Start(source);
            }
            finally
            {
                Console.SetError(error);
            }

            // The error reaches the page as one JavaScript throw statement: newlines appear only
            // as \n, and the only two quotes are those around the message.
            string script = browser.ToString().TrimEnd();
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application ", script);
            Assert.EndsWith("\");", script);
            Assert.Contains("\\n", script);
            Assert.DoesNotContain("\n", script);
            Assert.Equal(2, script.Count(c => c == '"'));
        }

        [Fact]
        public void ReportThatCannotBeDownloadedLeavesTheGridAsItWas()
        {
            string source = Plugin.Report("A,1;B,2", Plugin.Chart(1, "ColumnChart2D", 1, 2));
            Page page = Plugin.Start(source);
            // Deleting the source makes the next download fail.
            File.Delete(source);

            string shown = Plugin.Output(() => page.Click("LoadButton"));

            Assert.Equal("Grafy sa nepodarilo načítať", shown.Trim());
            // The failed load leaves the chart drawn before in place, and a new start on the
            // missing file draws no charts.
            Assert.Equal(new[] { "A", "B" }, page.Charts().Single().Labels());
            Assert.Empty(Plugin.Start(source).Charts());
        }
    }
}
