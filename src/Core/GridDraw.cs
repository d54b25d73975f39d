/*
 * Draws one bar chart onto a WPF Canvas in the constructor, and rebuilds it after each user
 * action. The constructor stores its inputs and computes the bar width and the Y scale from the
 * unselected values. It then calls the drawing methods in a fixed order: scale-break counts,
 * background lines (which set tempForY for the Y axis and the hover check), axes, labels, bars,
 * then buttons. Each click handler changes shared state: selectedValues, the sort tokens, entries
 * in charts, AlternativeList or a granularity string. It then clears the Grid and constructs a new
 * XmlParsing with that state, so nothing already drawn is updated in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;

namespace GraphicChart.Core
{
    /**
     * Class GridDraw
     */
    public class GridDraw
    {
        /// <summary>
        /// Leaves every field unset and draws nothing.
        /// </summary>
        public GridDraw() { }

        /// <summary>
        /// Receives every axis, label, bar canvas and button drawn here.
        /// </summary>
        protected Canvas c;
        /// <summary>
        /// Cleared by every handler before a new XmlParsing is built on it.
        /// </summary>
        protected Grid g;
        protected ChartVariables cv; 
        protected GlobalVariables gv;
        /// <summary>
        /// Holds sort tokens made of a chart ID plus "a" or "d", shared across the rebuilds.
        /// </summary>
        protected List<string> sort;
        /// <summary>
        /// Not read here; only handed on unchanged to each new XmlParsing.
        /// </summary>
        protected List<List<string>> data;
        /// <summary>
        /// dataX holds the bar labels and dataY their values; the two are read by the same index.
        /// </summary>
        protected List<string> dataX;
        protected List<double> dataY;
        /// <summary>
        /// Largest value whose label is not selected, never below 1; it is the divisor of every
        /// bar-height calculation.
        /// </summary>
        protected double maxValueFromDataY;
        /// <summary>
        /// Count of gridline steps as a double; the largest value reaches numberOfYAxis - 1 steps.
        /// </summary>
        protected double numberOfYAxis;
        /// <summary>
        /// Pixels per bar slot; each bar is 10 px narrower than its slot.
        /// </summary>
        protected int segmentWidth;
        /// <summary>
        /// Y of the topmost gridline, left there by the last pass of DrawLineSegments.
        /// </summary>
        protected double tempForY;
        /// <summary>
        /// Labels of bars toggled by a click; these bars are left out of the scale and the break
        /// search.
        /// </summary>
        protected List<string> selectedValues;
        /// <summary>
        /// Settings of every chart; the handlers update the entry with this chart's ID and pass the
        /// list on.
        /// </summary>
        protected IEnumerable<ChartVariables> charts;
        protected Calendar calendarChart;
        /// <summary>
        /// Last mouse position inside the canvas, recorded by ScaleBreakHover and stored as the
        /// break point on click.
        /// </summary>
        protected Point point;
        /// <summary>
        /// Gridline steps in the gap at the break line; a break is drawn and applied only when this
        /// is at least 2.
        /// </summary>
        protected int segDown;
        /// <summary>
        /// Value of the tallest bar below the break line; it stays 20000 when no bar lies below it.
        /// </summary>
        protected double segDownMax;
        /// <summary>
        /// Value of the shortest bar above the break line; it stays 20000 when no bar lies above
        /// it.
        /// </summary>
        protected double segUpMin;
        /// <summary>
        /// Gridline steps from the baseline up to the lowest bar top above the break; the lower
        /// values are stretched to fill these steps.
        /// </summary>
        protected int SegDownAll;

        /// <summary>
        /// Does all drawing at construction time, so a caller only has to create the object.
        /// </summary>
        public GridDraw(List<string> sort1,List<string> selectedValues1, Grid g1, Canvas c1, ChartVariables cv1, List<string> dataX1, List<double> dataY1, List<List<string>> data1, IEnumerable<ChartVariables> charts1)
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

            // Resets the break state so that a chart with no stored click draws at normal scale.
            segDown = 0;
            segDownMax = 20000;
            segUpMin = 20000;
            SegDownAll = 0;
            //MouseEvent for ScaleBreak

            if (cv.ScaleBreaks == true)
            {
                // Adds the hover handler only in break mode; it moves a red guide line that marks
                // where a click would place the break.
                c.MouseMove += new System.Windows.Input.MouseEventHandler(ScaleBreakHover);
            }

            //Calculate segment width and draw more or less segments on the graphic 

            segmentWidth = 0;
            // The count check avoids dividing by zero. Integer division, 90 px being kept for
            // margins: ChartWidth 690 and 12 labels give 600 / 12 = 50 px per slot.
            if (dataX.Count > 0)
                segmentWidth = (cv.ChartWidth - 90) / dataX.Count;

            // The full chart with legends and buttons is drawn only when there is data and each
            // slot meets MinColumnWidth; otherwise just a bare frame is drawn.
            if (dataX.Count > 0 && dataX != null && segmentWidth >= gv.MinColumnWidth)
            {
                maxValueFromDataY = 1; // kvöli výpočtu škály na osi Y

                // Starting from 1 keeps the divisor above zero when every value is zero or
                // negative. Example: values 3, 40, 12 with the label of 40 selected give a maximum
                // of 12.
                for (int i = 0; i < dataY.Count; i++)
                {
                    if (dataY[i] > maxValueFromDataY)
                    {
                        if (!selectedValues.Contains(dataX[i]))
                        {
                            maxValueFromDataY = dataY[i];
                        }

                    }
                }

                // Caps the slot width, so a handful of labels does not produce very wide bars.
                if (segmentWidth > gv.MaxColumnWidth)
                    segmentWidth = gv.MaxColumnWidth;
                if (segmentWidth < gv.MinColumnWidth)
                    segmentWidth = gv.MinColumnWidth;
                //default number of y axis numbers
                numberOfYAxis = (cv.ChartHeight - 100d) / gv.LineDistance; //first and second height

                //Count Segment Down and SegmentUp For ScalBreak
                CountSegDownAndSegUp();

                //Draw a X Axis and Y axis Line
                DrawLineSegments();
                // Order matters here. CountSegDownAndSegUp needs numberOfYAxis: ChartHeight 400
                // and LineDistance 30 give 300 / 30 = 10 steps. DrawLineSegments sets tempForY
                // before DrawYAxis reads it. The legend and bars read the break fields counted
                // just above.
                DrawXAxis();
                DrawYAxis();
                DrawXAxisLegend();
                DrawLineLegend();
                //Draw grafic
                DrawGrafSegments();
                DrawTitle();
                //SortButtons
                DrawSortButtons();
                //ScaleBreaksButton
                DrawScaleBreaksButton();
                // Besides drawing the break strip, this clears the stored click when the gap is
                // under two steps.
                DrawScaleBreak();
                //AlternativeChartButtons
                DrawAlternativeButtons();
                // Granularity buttons appear only for date-time X data whose DateTimeSource
                // converts to a non-negative integer.
                if (cv.IsXDataDateTime && Convert.ToInt32(cv.DateTimeSource) >= 0)
                {
                    //GranularityButtopns
                    DrawGranularityButtons();
                }
            }
            else
            {
                //default number of y axis numbers
                numberOfYAxis = (cv.ChartHeight - 100d) / gv.LineDistance; //first and second height

                //Draw a X Axis and Y axis Line
                DrawLineSegments();
                // Fallback path: draws only gridlines, axes and the title, with no bars, legends
                // or buttons.
                DrawXAxis();
                DrawYAxis();
                DrawTitle();

                // A width of 0 means dataX is empty, so the notice appears only for data too dense
                // to draw. For example, 600 px over 200 labels gives 3 px slots.
                if (segmentWidth < gv.MinColumnWidth && segmentWidth != 0)
                    DrawTooManyData();
            }
        }

        /**
         * For ScalBreak
         */
        public void CountSegDownAndSegUp()
        {
            // segD starts at the 20000 marker and lowers toward the tallest bar top under the
            // break; segU starts at 0 and rises toward the shortest bar top above the break.
            double tempFordY = 0;
            double segD = 20000;
            double segU = 0;
            int count = 0;

            foreach (double d in dataY)
            { 
                // Same pixel formula as DrawGrafSegments. Example: ChartHeight 400, LineDistance
                // 30, 10 steps, max 90 and d = 45 give 355 - 270 / 90 * 45 = 220.
                tempFordY = cv.ChartHeight - 45 - (numberOfYAxis - 1) * gv.LineDistance / maxValueFromDataY * d;
                // Larger Y is lower on screen, so this keeps the smallest Y below the click line,
                // which is the tallest bar under the break. Selected bars are skipped.
                if (tempFordY < segD && tempFordY > cv.ScaleBreaksClick.Y && !selectedValues.Contains(dataX[count]))
                {
                    segD = tempFordY;
                    segDownMax = d;
                }
                // Keeps the largest Y above the click line, which is the shortest bar over the
                // break.
                if (tempFordY > segU && tempFordY < cv.ScaleBreaksClick.Y && !selectedValues.Contains(dataX[count]))
                {
                    segU = tempFordY;
                    segUpMin = d;
                }
                // Kept in step with the foreach so that dataX[count] is the label of d.
                count++; 
            }
 
            // Needs a stored click and at least one bar below it. Example: segD 300 and segU 150
            // with LineDistance 30 give segDown 5 and SegDownAll (400 - 150 - 45) / 30 = 6. With
            // no bar above, segU stays 0 and SegDownAll covers the full height.
            if (cv.ScaleBreaksClick.Y != 0 && segD != 20000)
            {
                segDown = (int)((segD - segU) / gv.LineDistance);
                SegDownAll = (int)((cv.ChartHeight - segU - 45) / gv.LineDistance);
            }
        }

        /**
         * X - Axis
         */
        public void DrawXAxis()
        {
            // Baseline at 45 px above the chart bottom, running from x 45 to 45 px short of the
            // right edge.
            Line xAxis = new Line();
            xAxis.X1 = 45;
            xAxis.Y1 = cv.ChartHeight - 45;
            xAxis.X2 = cv.ChartWidth - 45;
            xAxis.Y2 = cv.ChartHeight - 45;
            xAxis.Stroke = new SolidColorBrush(Color.FromArgb(255, 207, 207, 207));
            xAxis.StrokeThickness = 1;
            // The half-pixel shift puts the 1-pixel stroke on whole device pixels instead of
            // blurring it across two.
            xAxis.RenderTransform = new TranslateTransform { X = 0.5, Y = 0.5 };
            c.Children.Add(xAxis);
        }

        /**
         * Y - Axis
         */
        public void DrawYAxis()
        {
            Line yAxis = new Line();
            yAxis.X1 = 50;
            // Runs from 5 px above the topmost gridline to 5 px below the baseline. If no gridline
            // was drawn, tempForY is still 0.
            yAxis.Y1 = tempForY - 5;
            yAxis.X2 = 50;
            yAxis.Y2 = cv.ChartHeight - 40;
            yAxis.Stroke = new SolidColorBrush(Color.FromArgb(255, 207, 207, 207));
            yAxis.StrokeThickness = 1;
            yAxis.RenderTransform = new TranslateTransform { X = 0.5, Y = 0.5 };
            c.Children.Add(yAxis);
        }

        /**
         * Draw abeces
         */
        public void DrawXAxisLegend()
        {
            bool isRotated = false;
            foreach (string s in dataX)
            {
                // Integer division by the label length estimates pixels per character; if any
                // label gets fewer than 7, every label is rotated so that they all match. An empty
                // label has no characters to fit, so it is skipped.
                if (s.Length > 0 && ((segmentWidth / s.Length) < 7))
                    isRotated = true;
            }

            // Labels start at x 55, the same origin as the bars, one slot apart.
            for (int index = 0; index < dataX.Count; index++)
            {
                TextBlock t = new TextBlock();
                t.Text = dataX[index];
                // 5 px below the baseline.
                Canvas.SetTop(t, cv.ChartHeight - 40);
                Canvas.SetLeft(t, 55 + index * segmentWidth + (segmentWidth - t.ActualWidth) / 2);
                t.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                t.TextAlignment = TextAlignment.Left;
                t.FontSize = 9;

                if (isRotated)
                {
                    Canvas.SetLeft(t, 55 + index * segmentWidth + (segmentWidth - t.ActualWidth) / 2);
                    // RenderTransform turns the text about its top-left corner, so rotated labels
                    // slope down and to the right from their slot.
                    t.RenderTransform = new RotateTransform { Angle = 24 };
                }
                c.Children.Add(t);
            }
        }

        /**
         * Line segments ( the background lines) 
         */
        public void DrawLineSegments()
        {
            // Convert.ToInt32 rounds to the nearest integer, with halves going to even: 10.5 steps
            // give 10 lines, drawn at i × LineDistance above the baseline.
            for (int i = 1; i <= Convert.ToInt32(numberOfYAxis); i++)
            {
                Line lSegment = new Line();
                lSegment.X1 = 45;
                lSegment.Y1 = cv.ChartHeight - 45 - gv.LineDistance * i;
                lSegment.X2 = cv.ChartWidth - 50;
                lSegment.Y2 = cv.ChartHeight - 45 - gv.LineDistance * i;
                lSegment.Stroke = new SolidColorBrush(Color.FromArgb(255, 239, 239, 239));
                lSegment.StrokeThickness = 1;
                lSegment.RenderTransform = new TranslateTransform { X = 0.5, Y = 0.5 };
                c.Children.Add(lSegment);
                // After the loop this holds the top line's Y, which DrawYAxis and ScaleBreakHover
                // use as the chart's upper bound.
                tempForY = lSegment.Y1;
            }
        }

        /**
         * Notes in the line-segments (left side) 
         */
        public void DrawLineLegend()
        {
            // Labels run from 0 at the baseline to the top line. The step is max / (numberOfYAxis
            // - 1), so the label at step numberOfYAxis - 1 equals the largest value, the height of
            // the tallest bar. Example: max 90 and 10 steps give 0, 10, …, 100.
            for (int i = 0; i <= Convert.ToInt32(numberOfYAxis); i++)
            {

                double legend = 0;
                legend = maxValueFromDataY / (numberOfYAxis - 1);

                TextBlock t = new TextBlock();
                t.Text = Convert.ToString(Math.Round(legend * i, 2));
                t.Width = 40;
                // Raised 6 px from its gridline; Width 40 with right alignment makes the numbers
                // end just left of the Y axis.
                Canvas.SetTop(t, cv.ChartHeight - 45 - gv.LineDistance * i - 6);
                Canvas.SetLeft(t, 0);
                // With an active break, labels below SegDownAll switch to the stretched scale,
                // where step SegDownAll - 1 reads segDownMax. Example: segDownMax 20 and
                // SegDownAll 6 give 0, 4, …, 20. Higher labels keep the normal scale.
                if (cv.ScaleBreaks && i < SegDownAll)
                {
                    if (i <= SegDownAll && segDown >= 2)
                    {
                        legend = segDownMax / (SegDownAll - 1);
                        t.Text = Convert.ToString(Math.Round(legend * i, 2));
                    }
                }
                t.TextAlignment = TextAlignment.Right;
                t.FontSize = 8;
                c.Children.Add(t);
            }
        }

        /**
         * Graphic segments
         */

        public void DrawGrafSegments()
        {
            // Bars and value labels are gathered in a child canvas that is added to c after the
            // loop.
            Canvas canvas = new Canvas();
            int count = -1;
            foreach (double d in dataY)
            {
                count++;
                Rectangle r = new Rectangle();
                // The label kept in Tag is what SegmentSelection toggles in selectedValues.
                r.Tag = dataX[count];
                r.Width = segmentWidth - 10;
                // Height is proportional to the value; the largest value spans numberOfYAxis - 1
                // steps. With the numbers above, d = 45 gives 135 px.
                r.Height = (numberOfYAxis - 1) * gv.LineDistance / maxValueFromDataY * d;
                // Colors cycle through the palette by index, so charts with more bars than colors
                // reuse them.
                r.Fill = new SolidColorBrush(gv.chartColor[count % gv.chartColor.Length]);

                // A selected bar is drawn at full scale height with a near-transparent fill. The
                // non-null brush keeps it hit-testable, and a click on it removes its label again
                // in SegmentSelection.
                if (selectedValues.Contains(dataX[count]))
                {
                    r.Height = (numberOfYAxis - 1) * gv.LineDistance / maxValueFromDataY * maxValueFromDataY;
                    r.Fill = new SolidColorBrush(Color.FromArgb(2, 0, 0, 0));
                }

                Canvas.SetTop(r, cv.ChartHeight - 45 - r.Height);
                Canvas.SetLeft(r, 55 + count * segmentWidth);



                // Outside break mode every bar toggles selection and dims on hover. In break mode
                // only unselected bars respond, and a click stores or clears the break point.
                if (cv.ScaleBreaks == false)
                {
                    r.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(SegmentSelection);
                    r.MouseEnter += new System.Windows.Input.MouseEventHandler(SegmentHover);
                    r.MouseLeave += new System.Windows.Input.MouseEventHandler(SegmentLeave);
                    r.Cursor = Cursors.Hand;
                }
                else
                {
                    if (!selectedValues.Contains(dataX[count]))
                    {
                        r.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(ScaleBreakSelection);
                        r.Cursor = Cursors.Hand;
                        // Bars no taller than segDownMax are redrawn on the stretched lower scale,
                        // where segDownMax reaches SegDownAll - 1 steps. Example: SegDownAll 6,
                        // LineDistance 30, segDownMax 20 and d = 10 give 5 × 30 / 20 × 10 = 75 px.
                        if (d <= segDownMax && segDown >= 2)
                        {
                            r.Height = (SegDownAll - 1) * gv.LineDistance / segDownMax * d;
                            // Sets zero directly; if segDownMax were also 0 the formula would give
                            // 0 / 0 × 0, which is NaN.
                            if (d == 0)
                            {
                                r.Height = 0;
                            }
                            Canvas.SetTop(r, cv.ChartHeight - 45 - r.Height);
                        }

                    }
                }




                // Value label placed 12 px above the bar top, since the baseline is 45 px up.
                TextBlock t = new TextBlock();

                t.Text = Convert.ToString(d);
                Canvas.SetTop(t, cv.ChartHeight - r.Height - 57);
                Canvas.SetLeft(t, 55 + count * segmentWidth + (segmentWidth - t.ActualWidth) / 2);
                t.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                t.FontSize = 8;
                t.Foreground = new SolidColorBrush(Color.FromArgb(155, 175, 175, 175));


                canvas.Children.Add(r);
                canvas.Children.Add(t);
                // A selected bar's label moves down to 14 px above the baseline and turns reddish,
                // instead of sitting over its full-height overlay.
                if (selectedValues.Contains(dataX[count]))
                {
                    Canvas.SetTop(t, cv.ChartHeight - 59);
                    t.Foreground = new SolidColorBrush(Color.FromArgb(155, 255, 143, 143));
                }
            }
            c.Children.Add(canvas);

        }

        /**
         * Draw Title
         */
        public void DrawTitle()
        {

            // Heading shown only when ShowDescription is set.
            if (cv.ShowDescription)
            {
                TextBlock t = new TextBlock();
                t.Width = cv.ChartWidth - 100;
                t.Text = cv.ChartHeading;
                Canvas.SetTop(t, 10);
                Canvas.SetLeft(t, 60);
                t.TextAlignment = TextAlignment.Left;
                t.FontSize = 12;
                c.Children.Add(t);
            }
        }

        /**
         * Notice that too many data in graphic 
         */
        public void DrawTooManyData()
        {
            // Shows the gv message at mid height in place of bars.
            TextBlock t = new TextBlock();
            t.Width = cv.ChartWidth - 100;
            t.Text = gv.TooManyData;
            Canvas.SetTop(t, cv.ChartHeight / 2);
            Canvas.SetLeft(t, 60);
            t.TextAlignment = TextAlignment.Left;
            t.FontSize = 12;
            t.TextAlignment = TextAlignment.Left;

            c.Children.Add(t);
        }


        /**
         * Sortting Buttons
         */
        public void DrawSortButtons()
        {
            // Ascending and descending buttons sit side by side at the bottom left. Styles come
            // from application resources by key, and `as` leaves the default style if a key is
            // missing.
            Button buttonA = new Button();
            buttonA.Width = 12;
            buttonA.Height = 12;
            Canvas.SetTop(buttonA, cv.ChartHeight - 35);
            Canvas.SetLeft(buttonA, 15);
            buttonA.Style = Application.Current.Resources["sortAButton"] as Style;
            buttonA.Cursor = Cursors.Hand;
            c.Children.Add(buttonA);
            buttonA.Click += (sender, e) =>
            {
                SortAscending(sender, e);
            };

            Button buttonD = new Button();
            buttonD.Width = 12;
            buttonD.Height = 12;
            Canvas.SetTop(buttonD, cv.ChartHeight - 35);
            Canvas.SetLeft(buttonD, 30);
            buttonD.Style = Application.Current.Resources["sortDButton"] as Style;
            buttonD.Cursor = Cursors.Hand;
            c.Children.Add(buttonD);
            buttonD.Click += (sender, e) =>
            {
                SortDescending(sender, e);
            };
        }

        /**
         * Scale Breaks Button
         */
        public void DrawScaleBreaksButton()
        {
            Button button = new Button();
            button.Width = 12;
            button.Height = 12;
            Canvas.SetTop(button, cv.ChartHeight - 50);
            Canvas.SetLeft(button, cv.ChartWidth - 40);

            // The style mirrors the current break mode, so the button shows the state a click will
            // leave.
            if (cv.ScaleBreaks)
            {
                button.Style = Application.Current.Resources["scaleBreaksOn"] as Style;
            }
            else
            {
                button.Style = Application.Current.Resources["scaleBreaksOff"] as Style;
            }

            button.Cursor = Cursors.Hand;
            c.Children.Add(button);
            button.Click += (sender, e) =>
            {
                ScaleBreaksTurnOnOff(sender, e);
            };
        }

        /**
         * Draw ScaleBreaked
         */
        public void DrawScaleBreak()
        {
            // Draws the strip only when a break point is stored and the gap spans at least two
            // steps.
            if (cv.ScaleBreaksClick != new Point(0, 0) && segDown >= 2)
            {
                /* Horizontal line */
                Rectangle rectangle = new Rectangle();
                rectangle.Width = cv.ChartWidth - 20;
                rectangle.Height = 4;
                // Sits 16 px above the top of the stretched range (step SegDownAll - 1). Example:
                // 400 - 45 - 5 × 30 - 16 = 189.
                Canvas.SetTop(rectangle, cv.ChartHeight - 45 - (SegDownAll - 1) * gv.LineDistance - 16);
                Canvas.SetLeft(rectangle, 10);
                ImageBrush myBrush = new ImageBrush();
                myBrush.ImageSource = new BitmapImage(new Uri("Images/scale-break-bg.png", UriKind.Relative));
                rectangle.Fill = myBrush;
                c.Children.Add(rectangle);
            }

            // A gap under two steps drops the stored click on cv, so no break state is left for a
            // break that was not drawn.
            if (segDown < 2)
                cv.ScaleBreaksClick = new Point(0, 0);
        }

        /**
         * Clear Scale Breaks
         */
        public void ClearScalBreaksPoint()
        {
            // Walks every chart entry, zeroes the break point of the one whose ID matches this
            // chart, and gathers all entries in their original order.
            List<ChartVariables> er = new List<ChartVariables>();
            foreach (ChartVariables cv1 in charts)
            {

                if (cv1.ID == cv.ID)
                {
                    cv1.ScaleBreaksClick = new Point(0, 0);
                }
                er.Add(cv1);
            }
            // charts now holds the list in which this chart's break point is cleared, so the rebuild
            // below starts with no break.
            charts = er;
        }

        /**
         * Draw Alternative Buttons
         */
        public void DrawAlternativeButtons()
        {
            // Each alternative button is drawn only for non-date X data and a non-negative
            // alternative index.
            if (Convert.ToInt32(cv.AlternativeChartFirst) >= 0 && cv.IsXDataDateTime == false)
            {
                Button buttonFirst = new Button();
                buttonFirst.Width = 12;
                buttonFirst.Height = 12;
                Canvas.SetTop(buttonFirst, cv.ChartHeight - 20);
                Canvas.SetLeft(buttonFirst, 15);
                buttonFirst.Style = Application.Current.Resources["alternativeFirstButton"] as Style;
                buttonFirst.Cursor = Cursors.Hand;
                c.Children.Add(buttonFirst);
                buttonFirst.Click += (sender, e) =>
                {
                    AlternativeFirst(sender, e);
                };
            }

            if (Convert.ToInt32(cv.AlternativeChartSecond) >= 0 && cv.IsXDataDateTime == false)
            {
                Button button = new Button();
                button.Width = 12;
                button.Height = 12;
                Canvas.SetTop(button, cv.ChartHeight - 20);
                Canvas.SetLeft(button, 30);
                button.Style = Application.Current.Resources["alternativeSecondButton"] as Style;
                button.Cursor = Cursors.Hand;
                c.Children.Add(button);
                button.Click += (sender, e) =>
                {
                    AlternativeSecond(sender, e);
                };
            }

        }

        /**
        * Draw Granularity Buttons
        */
        public void DrawGranularityButtons()
        {
            // Four buttons in a 2 × 2 block at the right edge. Each sends a fixed granularity
            // string to the rebuild instead of cv.Granularity.
            Button buttonDownFirst = new Button();
            buttonDownFirst.Width = 12;
            buttonDownFirst.Height = 12;
            Canvas.SetTop(buttonDownFirst, cv.ChartHeight - 35);
            Canvas.SetLeft(buttonDownFirst, cv.ChartWidth - 40);
            buttonDownFirst.Style = Application.Current.Resources["granularityMonthButton"] as Style;
            buttonDownFirst.Cursor = Cursors.Hand;
            c.Children.Add(buttonDownFirst);
            buttonDownFirst.Click += (sender, e) =>
            {
                GranularityMonth(sender, e);
            };

            Button buttonDownSecond = new Button();
            buttonDownSecond.Width = 12;
            buttonDownSecond.Height = 12;
            Canvas.SetTop(buttonDownSecond, cv.ChartHeight - 35);
            Canvas.SetLeft(buttonDownSecond, cv.ChartWidth - 25);
            buttonDownSecond.Style = Application.Current.Resources["granularityTermButton"] as Style;
            buttonDownSecond.Cursor = Cursors.Hand;
            c.Children.Add(buttonDownSecond);
            buttonDownSecond.Click += (sender, e) =>
            {
                GranularityTerm(sender, e);
            };

            Button buttonUpFirst = new Button();
            buttonUpFirst.Width = 12;
            buttonUpFirst.Height = 12;
            Canvas.SetTop(buttonUpFirst, cv.ChartHeight - 20);
            Canvas.SetLeft(buttonUpFirst, cv.ChartWidth - 40);
            buttonUpFirst.Style = Application.Current.Resources["granularityHalfYearButton"] as Style;
            buttonUpFirst.Cursor = Cursors.Hand;
            c.Children.Add(buttonUpFirst);
            buttonUpFirst.Click += (sender, e) =>
            {
                GranularityHalfYear(sender, e);
            };
            Button button = new Button();
            button.Width = 12;
            button.Height = 12;
            Canvas.SetTop(button, cv.ChartHeight - 20);
            Canvas.SetLeft(button, cv.ChartWidth - 25);
            button.Style = Application.Current.Resources["granularityYearButton"] as Style;
            button.Cursor = Cursors.Hand;
            c.Children.Add(button);
            button.Click += (sender, e) =>
            {
                 GranularityYear(sender, e);
            };
        }

        /**
         * On Segment click -> filter button data in the graphic
         */
        private void SegmentSelection(object sender, MouseButtonEventArgs e)
        {

            // Tag holds the bar's X label. A label already in the list is removed and any other is
            // added, so each click toggles it.
            Rectangle rect = sender as Rectangle;
            // The grid is emptied first so the rebuild does not stack on the old chart.
            g.Children.Clear();

            if (selectedValues != null && selectedValues.Contains(rect.Tag.ToString()))
            {
                selectedValues.Remove(rect.Tag.ToString());
            }
            else
            {
                selectedValues.Add(rect.Tag.ToString());
            }
            // The new object is not kept; constructing it with the Grid and the updated state is
            // the whole rebuild step.
            new XmlParsing(g, selectedValues, sort, data, charts, cv.Granularity, cv.AlternativeList);
        }

        /**
         * In Scal Breaks Segment Selection
         */
        private void ScaleBreakSelection(object sender, MouseButtonEventArgs e)
        {

            g.Children.Clear();
            List<ChartVariables> er = new List<ChartVariables>();

            foreach (ChartVariables cv1 in charts)
            {

                if (cv1.ID == cv.ID)
                {
                    // With no break stored, the last hover position becomes the break point;
                    // otherwise the break is removed, so each click toggles it.
                    if (cv.ScaleBreaksClick == new Point(0, 0))
                    {
                        cv1.ScaleBreaksClick = point;
                    }
                    else
                    {
                        cv1.ScaleBreaksClick = new Point(0, 0);
                    }
                }
                er.Add(cv1);
            }
            // Passes the rebuilt list er, which holds the updated break point for this chart.
            new XmlParsing(g, selectedValues, sort, data, er, cv.Granularity, cv.AlternativeList);

        }

        /**
         * Hover Scale Breaks line making
         */
        private void ScaleBreakHover(object sender, MouseEventArgs e)
        {
            // Kept in the point field so that a later bar click can store it as the break point.
            point = e.GetPosition(c);
            Line scaleBreak;

            // Active only between the 10 px side margins and vertically from 5 px above the top
            // gridline to 5 px above the baseline.
            if (point.X > 10 && point.X < cv.ChartWidth - 10 && point.Y > tempForY - 5 && point.Y < cv.ChartHeight - 50)
            {
                // The line is created once under the name "scaleBreak"; when it is found by that
                // name, it is moved instead.
                if (c.FindName("scaleBreak") == null)
                {
                    scaleBreak = new Line();
                    scaleBreak.Name = "scaleBreak";
                    scaleBreak.X1 = 10;
                    // The guide is drawn 3 px below the pointer and spans the chart width.
                    scaleBreak.Y1 = point.Y + 3;
                    scaleBreak.X2 = cv.ChartWidth - 10;
                    scaleBreak.Y2 = point.Y + 3;
                    scaleBreak.Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                    scaleBreak.StrokeThickness = 1;
                    c.Children.Add(scaleBreak);
                }
                else
                {
                    scaleBreak = (Line)c.FindName("scaleBreak");
                    scaleBreak.Y1 = point.Y + 3;
                    scaleBreak.Y2 = point.Y + 3;
        
                }
            }
            else
            {
                // Leaving the active area removes the guide line.
                scaleBreak = (Line)c.FindName("scaleBreak");
                c.Children.Remove(scaleBreak);
            }
        }

        /**
         * Segment hover making
         */
        private void SegmentHover(object sender, MouseEventArgs e)
        {
            Rectangle rect = sender as Rectangle;
            // Dims the bar while the pointer is over it; SegmentLeave restores full opacity.
            rect.Opacity = 0.7;
        }

        /**
         * Segment leave making
         */
        private void SegmentLeave(object sender, MouseEventArgs e)
        {
            Rectangle rect = sender as Rectangle;
            rect.Opacity = 1;
        }

        /**
         * Sort Ascanding
         */
        public void SortAscending(object sender, RoutedEventArgs e)
        {
            // Token is the chart ID plus "a". Removing the "d" token first keeps at most one
            // direction per chart. Example: for ID 3, ["3d"] becomes ["3a"], and a second click
            // gives [].
            string sortValue = cv.ID.ToString() + "a";
            sort.Remove(cv.ID.ToString() + "d");
            if (sort.IndexOf(sortValue) >= 0)
            {
                g.Children.Clear();
                sort.Remove(sortValue);
                // Any stored break point for this chart is cleared before the rebuild.
                ClearScalBreaksPoint();
                new XmlParsing(g, selectedValues, sort, data, charts, cv.Granularity, cv.AlternativeList);
            }
            else
            {
                g.Children.Clear();
                sort.Add(sortValue);
                ClearScalBreaksPoint();
                new XmlParsing(g, selectedValues, sort, data, charts, cv.Granularity, cv.AlternativeList);
            }
        }

        /**
         * Sort Descanding
         */
        public void SortDescending(object sender, RoutedEventArgs e)
        {
            // Mirror of SortAscending, with "d" as this chart's token and "a" as the one removed.
            string sortValue = cv.ID.ToString() + "d";
            sort.Remove(cv.ID.ToString() + "a");
            if (sort.IndexOf(sortValue) >= 0)
            {
                g.Children.Clear();
                sort.Remove(sortValue);
                ClearScalBreaksPoint();
                new XmlParsing(g, selectedValues, sort, data, charts, cv.Granularity, cv.AlternativeList);
            }
            else
            {
                g.Children.Clear();
                sort.Add(sortValue);
                ClearScalBreaksPoint();
                new XmlParsing(g, selectedValues, sort, data, charts, cv.Granularity, cv.AlternativeList);
            }
        }

        /**
         * Turn On Off Scale Breaks
         */
        public void ScaleBreaksTurnOnOff(object sender, RoutedEventArgs e)
        {
            g.Children.Clear();
            List<ChartVariables> er = new List<ChartVariables>();
            // Switching off also zeroes the stored click; switching on keeps any point already
            // stored.
            if (cv.ScaleBreaks)
            {
                cv.ScaleBreaks = false;
                cv.ScaleBreaksClick = new Point(0, 0);
            }
            else
            {
                cv.ScaleBreaks = true;
            }

            foreach (ChartVariables cv1 in charts)
            {
                if (cv1.ID == cv.ID)
                {
                    // Copies the new flag to this chart's entry so that the rebuild from er uses
                    // it.
                    cv1.ScaleBreaks = cv.ScaleBreaks;
                }
                er.Add(cv1);
            }

            new XmlParsing(g, selectedValues, sort, data, er, cv.Granularity, cv.AlternativeList);
        }

        /**
         * Alternative First Chart On Off
         */
        public void AlternativeFirst(object sender, RoutedEventArgs e)
        {
            g.Children.Clear();
            // The key joins XData and the alternative index with ":". If XData were "region" and
            // the index 2, the key would be "region:2". It is toggled in AlternativeList.
            string hold = cv.XData + ":" + cv.AlternativeChartFirst;
            // Fresh selection and sort lists replace this object's references, so the rebuild
            // starts unfiltered and unsorted.
            selectedValues = new List<string>();
            sort = new List<string>();
            if (cv.AlternativeList.Contains(hold))
            {
                cv.AlternativeList.Remove(hold);
            }else
            {
                cv.AlternativeList.Add(hold);
            }
            ClearScalBreaksPoint();
            new XmlParsing(g, selectedValues, sort, data, charts, cv.Granularity, cv.AlternativeList);
        }

        /**
         * Alternative Second Chart On Off
         */
        public void AlternativeSecond(object sender, RoutedEventArgs e)
        {
            g.Children.Clear();
            // Same toggle as AlternativeFirst, keyed on AlternativeChartSecond.
            string hold = cv.XData + ":" + cv.AlternativeChartSecond;
            selectedValues = new List<string>();
            sort = new List<string>();
            if (cv.AlternativeList.Contains(hold))
            {
                cv.AlternativeList.Remove(hold);
            }
            else
            {
                cv.AlternativeList.Add(hold);
            }
            ClearScalBreaksPoint();
            new XmlParsing(g, selectedValues, sort, data, charts, cv.Granularity, cv.AlternativeList);
        }

        /**
         * Granularity Month
         */
        public void GranularityMonth(object sender, RoutedEventArgs e)
        {
            // Selection, sort and break point are reset because the new granularity produces a new
            // set of labels.
            g.Children.Clear();
            selectedValues = new List<string>();
            sort = new List<string>();
            ClearScalBreaksPoint();
            new XmlParsing(g, selectedValues, sort, data, charts, "month", cv.AlternativeList);
        }

        /**
         * Granularity Term
         */
        public void GranularityTerm(object sender, RoutedEventArgs e)
        {
            // Same reset as GranularityMonth, rebuilding with "term".
            g.Children.Clear();
            selectedValues = new List<string>();
            sort = new List<string>();
            ClearScalBreaksPoint();
            new XmlParsing(g, selectedValues, sort, data, charts, "term", cv.AlternativeList);
        }

        /**
         * Granularity Half Year
         */
        public void GranularityHalfYear(object sender, RoutedEventArgs e)
        {
            // Same reset, rebuilding with "half-year".
            g.Children.Clear();
            selectedValues = new List<string>();
            sort = new List<string>();
            ClearScalBreaksPoint();
            new XmlParsing(g, selectedValues, sort, data, charts, "half-year", cv.AlternativeList);
        }

        /**
         * Granularity Year
         */
        public void GranularityYear(object sender, RoutedEventArgs e)
        {
            // Same reset, rebuilding with "year".
            g.Children.Clear();
            selectedValues = new List<string>();
            sort = new List<string>();
            ClearScalBreaksPoint();
            new XmlParsing(g, selectedValues, sort, data, charts, "year", cv.AlternativeList);
        }

    }
}
