/*
 * Checks PrepareData's grouping rules directly on rows, and one column chart's scale through the
 * page. Prepare builds a chart of column 0 against column 1 with no alternatives. An empty
 * granularity sets DateTimeSource to -1 instead of 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GraphicChart.Core;
using Xunit;

namespace GraphicChart.Tests
{
    public class RuleTests
    {
        static PrepareData Prepare(string rows, List<string> selected, bool date = false, string granularity = "month")
        {
            var chart = new ChartVariables { ID = 1, XData = "0", YData = "1", DateTimeSource = granularity == "" ? "-1" : "0", IsXDataDateTime = date, Granularity = granularity, AlternativeList = new List<string>() };
            return new PrepareData(rows.Split(';').Select(r => r.Split(',').ToList()).ToList(), selected, chart, new List<string>());
        }

        [Fact]
        public void SelectionDropsRowsHoldingAnExcludedValueButKeepsThatCategory()
        {
            PrepareData other = Prepare("A,1,p;B,2,q;A,4,q;C,8,p", new List<string> { "q" }, granularity: "");
            // Excluding q, a value outside the X column, drops the rows B,2,q and A,4,q whole,
            // leaving A 1 and C 8.
            Assert.Equal(new[] { "A", "C" }, other.ReturnDataX());
            Assert.Equal(new[] { 1.0, 8 }, other.ReturnDataY());

            PrepareData own = Prepare("A,1,p;B,2,q;A,4,q;C,8,p", new List<string> { "A" }, granularity: "");
            // Excluding an X category keeps that category, and A sums 1 + 4 = 5.
            Assert.Equal(new[] { "A", "B", "C" }, own.ReturnDataX());
            Assert.Equal(new[] { 5.0, 2, 8 }, own.ReturnDataY());
        }

        [Fact]
        public void LabelsAreOrderedAsDatesOnADateChartAndAsTextOtherwise()
        {
            // On a date chart 9/2008 comes before 10/2008, while as text 10/2008 sorts first;
            // labels that are not dates come out in text order even on a date chart.
            Assert.Equal(new[] { "9/2008", "10/2008" }, Prepare("10/2008,1;9/2008,2", new List<string>(), true, "").ReturnDataX());
            Assert.Equal(new[] { "10/2008", "9/2008" }, Prepare("9/2008,2;10/2008,1", new List<string>(), false, "").ReturnDataX());
            Assert.Equal(new[] { "a", "b" }, Prepare("b,1;a,2", new List<string>(), true, "").ReturnDataX());
        }

        [Fact]
        public void GranularityPutsEachMonthInItsQuarterAndHalfYear()
        {
            const string rows = "2009-03-31,1;2009-04-01,2;2009-06-30,4;2009-07-01,8;2009-09-30,16;2009-10-01,32";
            // Quarters: March 31 alone gives 1, April 1 + June 30 give 6, July 1 + September 30
            // give 24 and October 1 gives 32; the half-years sum 1 + 2 + 4 = 7 and 8 + 16 + 32 =
            // 56.
            Assert.Equal(new[] { 1.0, 6, 24, 32 }, Prepare(rows, new List<string>(), true, "term").ReturnDataY());
            Assert.Equal(new[] { 7.0, 56 }, Prepare(rows, new List<string>(), true, "half-year").ReturnDataY());
        }

        [Fact]
        public void ColumnScaleStartsAtOneAndBarsAreAtMostMaxColumnWidth()
        {
            Canvas chart = Plugin.Start(Plugin.Report("A,0", Plugin.Chart(1, "ColumnChart2D", 1, 2))).Charts()[0];

            // The single bar is 110 px wide, and a zero maximum still gives a scale whose top,
            // after the one label, reads 1.
            Assert.Equal(110, chart.Bars().Single().Width);
            Assert.Equal("1", chart.Texts()[1 + 10]);
        }
    }
}
