/*
 * Starts the app on small generated reports and checks the shapes on each chart canvas: axes,
 * scale lines, labels, bars, pie wedges and grid cells. It then checks how clicks, pointer moves
 * and buttons redraw them. Every test gets a fresh page from Plugin.Start. The Plugin helpers read
 * bars from nested canvases, labels from bar tags and texts from the chart's own TextBlocks. After
 * each action the tests read the charts from the page again instead of keeping the old references.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using GraphicChart.Core;
using Xunit;
using Path = System.Windows.Shapes.Path;

namespace GraphicChart.Tests
{
    public class ChartTests
    {
        /// <summary>
        /// Column 1 is the category, column 2 a group (x or y) and column 3 the value, so chart 1
        /// shows A 10, B 40 and C 20, and chart 2 groups the same rows by x and y.
        /// </summary>
        const string Rows = "A,x,10;B,y,40;C,x,20";

        static Page StartTwoCharts()
        {
            // Both charts read the same rows, so an exclusion made in chart 1 shows in chart 2;
            // chart 1 may add column 2 as its alternative label, and chart 2 sits in the
            // right-hand cell.
            return Plugin.Start(Plugin.Report(Rows, Plugin.Chart(1, "ColumnChart2D", 1, 3, alternativeFirst: 2), Plugin.Chart(2, "ColumnChart2D", 2, 3, column: "right")));
        }

        [Fact]
        public void ColumnChartDrawsAxesLegendBarsLabelsAndTitle()
        {
            Canvas chart = StartTwoCharts().Charts()[0];

            var lines = chart.Children.OfType<Line>().ToList();
            // Eleven lines besides the two axes checked below: the horizontal axis runs from x 45
            // to 555 at y 275, and the vertical one runs at x 50 from y 50 to 280.
            Assert.Equal(11 + 2, lines.Count);
            Assert.Contains(lines, l => l.X1 == 45 && l.Y1 == 275 && l.X2 == 555 && l.Y2 == 275);
            Assert.Contains(lines, l => l.X1 == 50 && l.Y1 == 50 && l.X2 == 50 && l.Y2 == 280);
            var texts = chart.Texts();
            // Texts start with the three category labels and then the scale numbers, so index 3 +
            // 10 is the top mark, which reads the maximum 40.
            Assert.Equal("40", texts[3 + 10]);
            Assert.Equal(new[] { "A", "B", "C" }, chart.Labels());
            // Heights are proportional to the maximum: 40 fills 200 px, so 10 gives 50 and 20
            // gives 100.
            Assert.Equal(new[] { 50.0, 200, 100 }, chart.Bars().Select(b => b.Height));
            Assert.Equal(new[] { "10", "40", "20" }, chart.Values());
            Assert.Equal(new[] { "A", "B", "C" }, texts.Take(3));
            // Three short labels fit side by side, so none of them is turned.
            Assert.All(chart.Children.OfType<TextBlock>().Take(3), t => Assert.Null(t.RenderTransform));
            Assert.Contains("Graf 1", texts);
        }

        [Fact]
        public void CrowdedLabelsTurnAndTooManyBarsShowTheNotice()
        {
            // At width 210 the two long names do not fit next to each other, so both labels turn
            // by 24 degrees.
            Canvas crowded = Plugin.Start(Plugin.Report("Bratislavsky kraj,1;Kosicky kraj,2", Plugin.Chart(1, "ColumnChart2D", 1, 2, width: 210))).Charts()[0];
            Assert.All(crowded.Children.OfType<TextBlock>().Take(2), t => Assert.Equal(24, ((RotateTransform)t.RenderTransform).Angle));

            // A label with no characters is never the one that turns the others.
            Canvas unnamed = Plugin.Start(Plugin.Report("A,1;,2", Plugin.Chart(1, "ColumnChart2D", 1, 2, width: 210))).Charts()[0];
            // Labels are ordered as text, so the empty name comes before A.
            Assert.Equal(new[] { "", "A" }, unnamed.Labels());
            Assert.All(unnamed.Children.OfType<TextBlock>().Take(2), t => Assert.Null(t.RenderTransform));

            // (210 - 90) / 5 gives bars of 24 px, narrower than the 30 px minimum.
            Canvas full = Plugin.Start(Plugin.Report("A,1;B,2;C,3;D,4;E,5", Plugin.Chart(1, "ColumnChart2D", 1, 2, width: 210))).Charts()[0];
            // No bar is drawn at all, and the chart's only texts are its title and the notice.
            Assert.Empty(full.Bars());
            Assert.Equal(new[] { "Graf 1", "Príliš veľa dát na zobrazenie" }, full.Texts());
            // The axes and scale lines are still drawn, as on a chart that fits.
            Assert.Equal(11 + 2, full.Children.OfType<Line>().Count());
        }

        [Fact]
        public void PieWedgesSpanTheirShareInTheChartColours()
        {
            // Values 1 and 3 of a total of 4 give wedges of 90 and 270 degrees around the centre
            // (200, 200), with radius 100.
            Canvas pie = Plugin.Start(Plugin.Report("A,1;B,3", Plugin.Chart(1, "PieChart2D", 1, 2))).Charts()[0];

            var wedges = pie.Children.OfType<Path>().ToList();
            Assert.Equal(2, wedges.Count);
            var first = ((PathGeometry)wedges[0].Data).Figures[0];
            var second = ((PathGeometry)wedges[1].Data).Figures[0];
            Assert.Equal(new Point(200, 200), first.StartPoint);
            // Each wedge starts at the centre and first runs straight to the rim at angle 0, here
            // (300, 200).
            Assert.Equal(new Point(300, 200), ((LineSegment)first.Segments[0]).Point);
            ArcSegment quarter = (ArcSegment)first.Segments[1];
            // With y growing downward, a quarter turn ends at (200, 300); the six-digit precision
            // absorbs sine and cosine rounding.
            Assert.Equal(200, quarter.Point.X, 6);
            Assert.Equal(300, quarter.Point.Y, 6);
            Assert.False(quarter.IsLargeArc);
            // The second wedge covers 270 degrees, more than half, so its arc is large and ends
            // back at x 300, where the first wedge began.
            Assert.True(((ArcSegment)second.Segments[1]).IsLargeArc);
            Assert.Equal(300, ((ArcSegment)second.Segments[1]).Point.X, 6);
            var colours = new GlobalVariables().chartColor;
            // Wedge i takes colour i of GlobalVariables.chartColor.
            Assert.Equal(new[] { colours[0], colours[1] }, wedges.Select(w => ((SolidColorBrush)w.Fill).Color));
            Assert.Contains("Graf 1", pie.Texts());

            // A value holding the whole total goes round through the far side back to its start.
            var whole = ((PathGeometry)Plugin.Start(Plugin.Report("A,4;B,0", Plugin.Chart(1, "PieChart2D", 1, 2))).Charts()[0].Children.OfType<Path>().First().Data).Figures[0];
            // The first arc stops at x 100 (centre 200 minus radius 100), and the second returns
            // to x 300.
            var arcs = whole.Segments.OfType<ArcSegment>().ToList();
            Assert.Equal(2, arcs.Count);
            Assert.Equal(100, arcs[0].Point.X, 6);
            Assert.Equal(300, arcs[1].Point.X, 6);
        }

        [Fact]
        public void PlacementPutsEachChartInItsCell()
        {
            // Chart 1 asks for top centre and chart 4 for bottom centre, while charts 2 and 3 ask
            // for the bottom right and bottom left cells.
            var charts = Plugin.Start(Plugin.Report("A,1", Plugin.Chart(1, "PieChart2D", 1, 2, "top", "center"), Plugin.Chart(2, "PieChart2D", 1, 2, "down", "right"),
                Plugin.Chart(3, "PieChart2D", 1, 2, "down", "left"), Plugin.Chart(4, "PieChart2D", 1, 2, "down", "center"))).Charts();

            var cell = new[] { Grid.RowProperty, Grid.ColumnProperty, Grid.ColumnSpanProperty };
            // The values are read as row, column and column span: the top centre chart spans both
            // columns of row 0, yet chart 4, asked for bottom centre, ends in the left cell with
            // span 1, like chart 3.
            Assert.Equal(new object[] { 0, 0, 2 }, cell.Select(charts[0].GetValue));
            Assert.Equal(new object[] { 1, 1, 1 }, cell.Select(charts[1].GetValue));
            Assert.Equal(new object[] { 1, 0, 1 }, cell.Select(charts[2].GetValue));
            Assert.Equal(new object[] { 1, 0, 1 }, cell.Select(charts[3].GetValue));
        }

        [Fact]
        public void BarClickExcludesItsCategoryAndASecondClickBringsItBack()
        {
            Page page = StartTwoCharts();
            Rectangle bar = page.Charts()[0].Bars()[1];
            // Hovering dims a bar to opacity 0.7, and leaving restores 1.
            bar.RaiseMouseEnter(new Point());
            Assert.Equal(0.7, bar.Opacity);
            bar.RaiseMouseLeave(new Point());
            Assert.Equal(1, bar.Opacity);

            // Clicking bar B excludes category B from every chart of the report.
            bar.RaiseMouseLeftButtonDown(new Point());

            var charts = page.Charts();
            Rectangle excluded = charts[0].Bars()[1];
            // The excluded bar stays in place at alpha 2 with its old height, while the scale now
            // follows the remaining maximum of 20, so C grows from 100 to 200 px.
            Assert.Equal(2, ((SolidColorBrush)excluded.Fill).Color.A);
            Assert.Equal(200, excluded.Height);
            Assert.Equal(200, charts[0].Bars()[2].Height);
            // Row B was the only y row, so chart 2 loses its y bar.
            Assert.Equal(new[] { "x" }, charts[1].Labels());

            // Clicking the faint bar again restores both charts.
            excluded.RaiseMouseLeftButtonDown(new Point());

            charts = page.Charts();
            Assert.Equal(new[] { 50.0, 200, 100 }, charts[0].Bars().Select(b => b.Height));
            Assert.Equal(new[] { "x", "y" }, charts[1].Labels());
        }

        [Fact]
        public void SortButtonsOrderOneChartByValueAndTurnOff()
        {
            Page page = StartTwoCharts();

            // An ascending sort by value gives A 10, C 20, B 40, and chart 2 keeps its order.
            page.Charts()[0].Button("sortAButton").RaiseClick();
            Assert.Equal(new[] { "A", "C", "B" }, page.Charts()[0].Labels());
            Assert.Equal(new[] { "x", "y" }, page.Charts()[1].Labels());

            page.Charts()[0].Button("sortDButton").RaiseClick();
            Assert.Equal(new[] { "B", "C", "A" }, page.Charts()[0].Labels());

            // Pressing the active descending button again turns sorting off and brings back the
            // text order.
            page.Charts()[0].Button("sortDButton").RaiseClick();
            Assert.Equal(new[] { "A", "B", "C" }, page.Charts()[0].Labels());
        }

        [Fact]
        public void ScaleBreakFollowsThePointerAndRescalesTheBarsBelowIt()
        {
            // Values of 1000, 100, 80 and 50 put A far above the rest.
            Page page = Plugin.Start(Plugin.Report("A,1000;B,100;C,80;D,50", Plugin.Chart(1, "ColumnChart2D", 1, 2)));
            // The scaleBreaksOff button switches break mode on and is replaced by scaleBreaksOn.
            page.Charts()[0].Button("scaleBreaksOff").RaiseClick();
            Canvas chart = page.Charts()[0];
            Assert.NotNull(chart.Button("scaleBreaksOn"));

            chart.RaiseMouseMove(new Point(300, 100));
            chart.RaiseMouseMove(new Point(300, 150));
            // A pointer at y 150 draws the break line at y 153; at y 290, below the horizontal
            // axis at 275, the line is removed.
            Assert.Equal(153, chart.Children.OfType<Line>().Single(l => l.Name == "scaleBreak").Y1);
            chart.RaiseMouseMove(new Point(300, 290));
            Assert.DoesNotContain(chart.Children.OfType<Line>(), l => l.Name == "scaleBreak");

            chart.RaiseMouseMove(new Point(300, 150));
            // Clicking a bar while the line is shown fixes the break there.
            chart.Bars()[1].RaiseMouseLeftButtonDown(new Point(300, 150));

            chart = page.Charts()[0];
            // The lowest bar above the line (A, top 75) leaves 10 rows; B fills 9 of them.
            Assert.Equal(new[] { 200.0, 180, 144, 90 }, chart.Bars().Select(b => b.Height));
            // Below the break there are 1.8 px per unit, so C 80 gives 144 and D 50 gives 90;
            // after the four labels, scale mark 9 reads 100 and mark 10 reads 1000.
            Assert.Equal("100", chart.Texts()[4 + 9]);
            Assert.Equal("1000", chart.Texts()[4 + 10]);
            // The break band is the one rectangle placed straight on the chart, which Bars never
            // counts; its top sits at y 79.
            Rectangle band = chart.Children.OfType<Rectangle>().Single();
            Assert.Equal(79, Canvas.GetTop(band));
            Assert.Equal("Images/scale-break-bg.png", ((BitmapImage)((ImageBrush)band.Fill).ImageSource).UriSource.OriginalString);

            chart.RaiseMouseMove(new Point(300, 150));
            chart.Bars()[0].RaiseMouseLeftButtonDown(new Point(300, 150));
            // A second break click, this time on bar A, leaves plain scaling: 1000 fills 200 px,
            // so 100 gives 20 and 50 gives 10, and the band is gone.
            Assert.Equal(new[] { 200.0, 20, 16, 10 }, page.Charts()[0].Bars().Select(b => b.Height));
            Assert.Empty(page.Charts()[0].Children.OfType<Rectangle>());

            // Once break mode is switched off, the toggle shows scaleBreaksOff and a hovered bar
            // dims to 0.7.
            page.Charts()[0].Button("scaleBreaksOn").RaiseClick();
            Assert.NotNull(page.Charts()[0].Button("scaleBreaksOff"));
            Rectangle hovered = page.Charts()[0].Bars()[0];
            hovered.RaiseMouseEnter(new Point());
            Assert.Equal(0.7, hovered.Opacity);
        }

        [Fact]
        public void ScaleBreakNeedsTwoFreeRowsBetweenTheBars()
        {
            Page page = Plugin.Start(Plugin.Report("A,100;B,90", Plugin.Chart(1, "ColumnChart2D", 1, 2)));
            page.Charts()[0].Button("scaleBreaksOff").RaiseClick();
            Canvas chart = page.Charts()[0];

            chart.RaiseMouseMove(new Point(300, 85));
            // At 20 px a row, B takes 9 rows and A 10, leaving one free row, so the break is
            // refused: the heights stay 200 and 180, and no band appears.
            chart.Bars()[1].RaiseMouseLeftButtonDown(new Point(300, 85));

            Assert.Equal(new[] { 200.0, 180 }, page.Charts()[0].Bars().Select(b => b.Height));
            Assert.Empty(page.Charts()[0].Children.OfType<Rectangle>());
        }

        [Fact]
        public void AlternativeButtonAddsAndRemovesTheOtherColumnUnderTheLabels()
        {
            Page page = StartTwoCharts();
            // Chart 1 sets only its first alternative and chart 2 sets none, so neither of these
            // buttons exists.
            Assert.Null(page.Charts()[0].Button("alternativeSecondButton"));
            Assert.Null(page.Charts()[1].Button("alternativeFirstButton"));

            page.Charts()[0].Button("alternativeFirstButton").RaiseClick();
            // The alternative column's value goes in parentheses on a new line under each label.
            Assert.Equal(new[] { "A\r\n(x)", "B\r\n(y)", "C\r\n(x)" }, page.Charts()[0].Labels());

            page.Charts()[0].Button("alternativeFirstButton").RaiseClick();
            Assert.Equal(new[] { "A", "B", "C" }, page.Charts()[0].Labels());

            // A date chart shows no alternative button even when an alternative is set.
            Canvas dates = Plugin.Start(Plugin.Report("2009-01-05,1,x", Plugin.Chart(1, "ColumnChart2D", 1, 2, date: true, alternativeFirst: 3))).Charts()[0];
            Assert.Null(dates.Button("alternativeFirstButton"));
        }

        [Fact]
        public void GranularityButtonsRegroupADateChart()
        {
            Page page = Plugin.Start(Plugin.Report("2008-02-10,2;2008-01-10,1;2008-05-10,4;2008-08-01,8;2009-11-01,16;2008-01-20,32",
                Plugin.Chart(1, "ColumnChart2D", 1, 2, date: true)));
            // Months are summed per M/yyyy in date order: January 2008 holds 1 + 32 = 33.
            Assert.Equal(new[] { "1/2008", "2/2008", "5/2008", "8/2008", "11/2009" }, page.Charts()[0].Labels());

            page.Charts()[0].Button("granularityTermButton").RaiseClick();
            // Quarter 1 of 2008 sums 33 + 2 = 35; May, August and November 2009 each fall alone in
            // their quarters.
            Assert.Equal(new[] { "2008\r\n(1. kvart.)", "2008\r\n(2. kvart.)", "2008\r\n(3. kvart.)", "2009\r\n(4. kvart.)" }, page.Charts()[0].Labels());
            Assert.Equal(new[] { "35", "4", "8", "16" }, page.Charts()[0].Values());

            page.Charts()[0].Button("granularityHalfYearButton").RaiseClick();
            // Half-years give 2008 first half (33 + 2 + 4), 2008 second half (8) and 2009 second
            // half (16).
            Assert.Equal(new[] { "2008\r\n(1. polrok)", "2008\r\n(2. polrok)", "2009\r\n(2. polrok)" }, page.Charts()[0].Labels());

            page.Charts()[0].Button("granularityYearButton").RaiseClick();
            Assert.Equal(new[] { "2008", "2009" }, page.Charts()[0].Labels());

            page.Charts()[0].Button("granularityMonthButton").RaiseClick();
            // Month grouping restores the five monthly bars.
            Assert.Equal(5, page.Charts()[0].Labels().Length);
        }
    }
}
