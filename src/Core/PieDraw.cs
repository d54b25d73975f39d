/*
 * Draws a pie chart onto a WPF Canvas. The constructor copies its inputs into the inherited fields
 * and totals dataY into sum, then draws the wedges and the title. Each value becomes one filled
 * wedge: a closed path from the centre (200,200) out to a radius-100 arc. Wedge angles build on
 * one another, so the wedges follow each other round the circle. Fill colours cycle through
 * gv.chartColor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;

namespace GraphicChart.Core
{
    public class PieDraw : GridDraw
    {
        /// <summary>
        /// Total of all dataY values. It must be set before DrawPieSegment runs, because every
        /// wedge angle is a share of it.
        /// </summary>
        protected double sum;

        public PieDraw()
        {
        }

        public PieDraw(List<string> sort1, List<string> selectedValues1, Grid g1, Canvas c1, ChartVariables cv1, List<string> dataX1, List<double> dataY1, List<List<string>> data1, IEnumerable<ChartVariables> charts1)
        {
            g = g1;
            c = c1;
            cv = cv1;
            charts = charts1;
            selectedValues = selectedValues1;
            data = data1;
            dataX = dataX1;
            dataY = dataY1;
            sort = sort1;
            gv = new GlobalVariables();
            calendarChart = new Calendar();

            sum = 0;

            foreach (double x in dataY)
            {
                sum += x;
            }
            DrawPieSegment();
            DrawTitle();
        }

        public void DrawPieSegment()
        {
            double lastAngle = 0;

            int i = 0;
            foreach(double x in dataY)
            {
                // The value's share of 360 degrees, added to the previous end angle. For example,
                // with sum 4 and x 1, the wedge spans 90 degrees.
                double angle = lastAngle + (360 / sum) * x;
                
                Point Arc1 = GetArcEndPoint(angle, 100, 200);
                Point StartPoint = GetArcEndPoint(lastAngle, 100, 200);
                // Without this flag, WPF would take the shorter of the two possible arcs. A wedge
                // wider than 180 degrees would then be drawn as its complement.
                bool IsLargeArc = Math.Abs(angle - lastAngle) > 180;

                PathSegmentCollection psc = new PathSegmentCollection();

                psc.Add(new LineSegment() { Point = StartPoint });
                // A value that holds the whole total spans the full circle, whose arc would start
                // and end at the same point and so draw nothing; it goes first to the far side.
                if (x == sum)
                    psc.Add(new ArcSegment() { Size = new Size(100, 100), Point = GetArcEndPoint(lastAngle + 180, 100, 200), SweepDirection = SweepDirection.Clockwise });
                psc.Add(new ArcSegment() { Size = new Size(100, 100), Point = Arc1, SweepDirection = SweepDirection.Clockwise, IsLargeArc = IsLargeArc });
                psc.Add(new LineSegment() { Point = Arc1 });

                Path p = new Path()
                {
                    StrokeLineJoin = PenLineJoin.Round,
                    Fill = new SolidColorBrush(gv.chartColor[(i++) % gv.chartColor.Length]),
                    Data = new PathGeometry()
                    {
                        Figures = new PathFigureCollection
            {
                new PathFigure
                {   
                    // Closing the figure adds the edge from the arc's end back to the centre.
                    IsClosed = true,
                    StartPoint = new Point(200, 200),
                    Segments = psc                    
                },           
            }
                    }
                };
                // The next wedge starts where this one ended.
                lastAngle = angle;
                c.Children.Add(p);
            }
          }
        /// <summary>
        /// The angle is in degrees, and 0 points right. Because screen y grows downward, 90 gives
        /// (200, 300), the bottom of the circle.
        /// </summary>
        private Point GetArcEndPoint(double angle, double radius, double center)
        {
            // This constant is pi/180, which converts degrees to radians.
            double radian = 0.017453292519943295 * angle;
            double x = center + radius * Math.Cos(radian);
            double y = center + radius * Math.Sin(radian);
            
            return new Point(x, y);
        }

    }
}
