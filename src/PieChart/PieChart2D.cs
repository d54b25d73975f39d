/*
 * Builds one pie chart entirely in its constructor. It keeps the shared grid, data, selection and
 * sort lists and chart settings, then takes the x labels and y values from PrepareData. It creates
 * a white top-aligned canvas sized from ChartWidth and ChartHeight, adds it to the grid, and hands
 * everything to PieDraw. No reference to the helper objects it creates is kept.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GraphicChart.Core;

namespace GraphicChart.PieChart
{
    public class PieChart2D
    {
        Grid g;

        List<string> selectedValues;
        List<string> sort;
        Canvas c;
        ChartVariables cv;
        List<List<string>> data;


        List<string> dataX = new List<string>();
        List<double> dataY = new List<double>();
        IEnumerable<ChartVariables> charts;



        public PieChart2D(List<string> sort1, List<string> selectedValues1, Grid g1, ChartVariables cv1, List<List<string>> data1, IEnumerable<ChartVariables> charts1)
        {
            g = g1;
            selectedValues = selectedValues1;
            cv = cv1;
            data = data1;


            sort = sort1;
            charts = charts1;


            PrepareData prepareData = new PrepareData(this.data, selectedValues, cv, sort);

            dataX = prepareData.ReturnDataX();
            dataY = prepareData.ReturnDataY();


                //pridanie canvasu do gridu
            c = new Canvas();
            c.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Top);

            // InsertChartToGrid receives the canvas before the canvas is sized, given a background
            // or added to the grid. The instance itself is discarded.
            new InsertChartToGrid(c, cv);
                c.Width = cv.ChartWidth;
                c.Height = cv.ChartHeight;
                c.Background = new SolidColorBrush(Colors.White);
            g.Children.Add(c);

            
            new PieDraw(sort, selectedValues, g, c, cv, dataX, dataY, this.data, charts);
        }



        


    }
}
